/*
 * Holds the working state of a lifecycle definition editor: an original snapshot that mirrors what
 * has reached the server, and an editable changed copy. Each side has three ACL dictionaries keyed
 * by state id, for state-based, item-file and folder-file security. An Init method fills both
 * sides for a new, copied or existing definition. Edit methods change only the changed side, and
 * new states and transitions get negative temporary ids. NewDefinitionAndStates or
 * UpdateDefinitionAndStates then send the differences through DocumentPSRequestWrappers, fold each
 * server result into the original side, and finally rebuild the changed side from it; comment
 * edits instead go to the server at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Common;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using Ace = Connectivity.Request.Foundation.Currency.Ace;
using LifecycleDefinition = Connectivity.Request.Foundation.Currency.LifecycleDefinition;
using LifecycleState = Connectivity.Request.Foundation.Currency.LifecycleState;
using LifecycleTransition = Connectivity.Request.Foundation.Currency.LifecycleTransition;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    /// <summary>
    /// An Init method has to run before any other member, because OriginalDefinition and
    /// ChangedDefinition stay null until then and nearly every method dereferences them.
    /// </summary>
    public class EditLifecycleDefinition
    {
        #region Public Properties

        /// <summary>
        /// Mirrors the server. The save methods update it after each server call succeeds, so after
        /// a partial failure it still matches what was actually stored.
        /// </summary>
        public LifecycleDefinition OriginalDefinition { get; set; }
        /// <summary>
        /// The copy the edit methods change. Validation reads it, and the save methods compare it
        /// with OriginalDefinition to decide which server calls to make.
        /// </summary>
        public LifecycleDefinition ChangedDefinition { get; set; }

        #endregion

        /// <summary>
        /// Every collection starts empty so the Init and edit methods can call Add, AddRange and
        /// Clear without null checks; the two definitions are only created by an Init method.
        /// </summary>
        public EditLifecycleDefinition()
        {
            OriginalStateBasedACLs = new Dictionary<long, List<Ace>>();
            ChangedStateBasedACLs = new Dictionary<long, List<Ace>>();
            OriginalAssignedCategories = new List<EntityCategory>();
            ChangedAssignedCategories = new List<EntityCategory>();
            AllAddedStates = new List<LifecycleState>();
            AllRemovedStates = new List<LifecycleState>();
            StateDeleteRestrictionDict = new Dictionary<string, string>();
            OriginalItemFileSecurityStatesACLs = new Dictionary<long, List<Ace>>();
            ChangedItemFileSecurityStatesACLs = new Dictionary<long, List<Ace>>();
            OriginalFolderFileSecurityStatesACLs = new Dictionary<long, List<Ace>>();
            ChangedFolderFileSecurityStatesACLs = new Dictionary<long, List<Ace>>();
        }

        /// <summary>
        /// Keys are state ids, which are negative temporary ids for states made by AddState. Each
        /// value is the state-based ACL; the Original dictionary holds what was last sent to the
        /// server.
        /// </summary>
        public Dictionary<long, List<Ace>> OriginalStateBasedACLs { get; set; }
        public Dictionary<long, List<Ace>> ChangedStateBasedACLs { get; set; }

        /// <summary>
        /// Init methods append to OriginalAssignedCategories without clearing it.
        /// ChangedAssignedCategories is filled from outside this class, and
        /// AssignCategoriesToLifecycleDefinition sends both lists.
        /// </summary>
        public List<EntityCategory> OriginalAssignedCategories { get; set; }
        public List<EntityCategory> ChangedAssignedCategories { get; set; }

        /// <summary>
        /// AllAddedStates receives states made by AddState, or every cloned state when copying.
        /// AllRemovedStates is only read here, by UpdateDefinitionAndStates, to choose states to
        /// delete. Both are cleared at the end of each save.
        /// </summary>
        public List<LifecycleState> AllAddedStates { get; set; }
        public List<LifecycleState> AllRemovedStates { get; set; }

        /// <summary>
        /// Filled by UpdateDefinitionAndStates. It maps the display name of each state the server
        /// refused to delete with restriction code 5004 to a message resource, and it is cleared at
        /// the start of every update.
        /// </summary>
        public Dictionary<string, string> StateDeleteRestrictionDict { get; set; }

        /// <summary>
        /// Keyed by state id like the state-based dictionaries. Their lists are sent to the server
        /// only when the state's ItemFileSecurity or FolderFileSecurity is Use; otherwise an empty
        /// list is sent.
        /// </summary>
        public Dictionary<long, List<Ace>> OriginalItemFileSecurityStatesACLs { get; set; }
        public Dictionary<long, List<Ace>> ChangedItemFileSecurityStatesACLs { get; set; }
        public Dictionary<long, List<Ace>> OriginalFolderFileSecurityStatesACLs { get; set; }
        public Dictionary<long, List<Ace>> ChangedFolderFileSecurityStatesACLs { get; set; }

        #region Validation Methods

        /// <summary>
        /// False for null or empty names and for names containing any IllegalChars character, such
        /// as "Draft/Review". There is no trim here, so a whitespace-only name passes, unlike in
        /// AreStateNamesValid.
        /// </summary>
        public bool IsDefinitionNameValid(string defName)
        {
            return (!string.IsNullOrEmpty(defName) && (defName.IndexOfAny(IllegalChars.ToCharArray()) < 0));
        }
        /// <summary>
        /// An empty or null state list counts as valid. A state fails when its display name is
        /// blank after trimming or contains any IllegalChars character, and the first failing state
        /// ends the check.
        /// </summary>
        public bool AreStateNamesValid()
        {
            var states = ChangedDefinition.States;
            if (states == null || states.Count == 0) return true;
            foreach (var state in states)
            {
                if (string.IsNullOrEmpty(state.DisplayName.Trim()) || (state.DisplayName.IndexOfAny(IllegalChars.ToCharArray()) >= 0)) return false;
            }
            return true;
        }

        /// <summary>
        /// Fetches every definition from the server on each call and compares names
        /// case-insensitively. The definition with this editor's own Id is skipped, so keeping the
        /// current name is not reported as a duplicate.
        /// </summary>
        public bool IsDefinitionNameDuplicate(string definitionName)
        {
            long defId = ChangedDefinition.Id;
            var lcDefList = DocumentPSRequestWrappers.GetAllLifecycleDefinitionsRequestWrapper();
            foreach (LifecycleDefinition lcDef in lcDefList)
            {
                if (lcDef.Id != defId && lcDef.DisplayName.ToLower().Equals(definitionName.ToLower())) return true;
            }

            return false;
        }

        /// <summary>
        /// Names are trimmed and lowercased before comparing, so "Draft" followed by " draft " is a
        /// duplicate. The out value is the second name, trimmed but in its own case ("draft"), and
        /// only the first repeat is reported.
        /// </summary>
        public bool HasDuplicateStateNames(out string duplicateStateName)
        {
            duplicateStateName = null;
            var states = ChangedDefinition.States;
            if (states == null || states.Count == 0) return false;

            var processedStates = new List<string>();
            foreach (var state in states)
            {
                var stateName = state.DisplayName.Trim();
                if (processedStates.Contains(stateName.ToLower()))
                {
                    duplicateStateName = stateName;
                    return true;
                }
                processedStates.Add(stateName.ToLower());
            }
            return false;
        }

        // No permission ACE is not valid when a state is state base secured
        public bool AreStateACLsValid(out LifecycleState invalidState)
        {
            // States without state-based security are skipped. A secured state is invalid when its
            // changed ACL is empty or when every ACE in it has an empty AccessPermissions list;
            // the first such state is returned.
            invalidState = null;
            var states = ChangedDefinition.States;
            var changedACLs = ChangedStateBasedACLs;

            if (states == null || states.Count == 0) return true;

            foreach (var state in states)
            {
                if (!state.UseStateBasedSecurity || changedACLs[state.Id] == null) continue;
                if (changedACLs[state.Id].Count == 0)
                {
                    invalidState = state;
                    return false;
                }
                // The ACL is copied before filtering so that RemoveNonPermissionACE does not
                // delete entries from ChangedStateBasedACLs during a read-only check.
                var noPermissionAceList = new List<Ace>();
                noPermissionAceList.AddRange(changedACLs[state.Id]);
                RemoveNonPermissionACE(noPermissionAceList);
                if (noPermissionAceList.Count == 0)
                {
                    invalidState = state;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false when there are no states and true as soon as any state is marked default.
        /// AddState and SetStateAsDefault are what set IsDefault within this class.
        /// </summary>
        public bool IsStateConfigurationCorrect()
        {
            // Cannot be no default state
            if (ChangedDefinition.States.Count == 0) return false;
            foreach (LifecycleState state in ChangedDefinition.States)
            {
                if (state.IsDefault) 
                    return true;
            }
            return false;
        }

        #endregion

        #region State Management

        /// <summary>
        /// Builds a unique new-state name. With m_newStateIndex at 0 the resource gets a null
        /// argument, and with 1 it gets "(1)". When the result matches an existing display name,
        /// ignoring case, the counter goes up and the method calls itself until no state matches.
        /// The counter persists, so later calls start from the last suffix used.
        /// </summary>
        public string BuildNewStateName()
        {
            string newName = string.Empty;
            string index = null;

            if (m_newStateIndex > 0)
            {
                index = string.Format("({0})", m_newStateIndex);
            }

            // Trim removes any trailing space left in the resource text when no index is supplied.
            newName = string.Format(Resource.NewStateTempName, index).Trim();

            bool nameExists = false;
            foreach (LifecycleState ext in ChangedDefinition.States)
            {
                if (string.Compare(ext.DisplayName, newName, true) == 0)
                {
                    nameExists = true;
                    m_newStateIndex++;
                    break;
                }
            }

            if (nameExists)
            {
                return BuildNewStateName();
            }

            return newName;
        }

        /// <summary>
        /// Drops the state from the changed copy and from AllAddedStates, along with every
        /// transition that starts or ends at it, so no transition refers to a missing state. The
        /// ACL dictionaries and AllRemovedStates are not changed here.
        /// </summary>
        public void RemoveState(LifecycleState stateToRemove)
        {
            AllAddedStates.Remove(stateToRemove);
            ChangedDefinition.States.Remove(stateToRemove);
            ChangedDefinition.Transitions.RemoveAll(delegate(LifecycleTransition transition)
            {
                return transition.FromStateId == stateToRemove.Id || transition.ToStateId == stateToRemove.Id;
            });
        }
        /// <summary>
        /// New states take ids from the static m_tempId, so every temporary id is negative and
        /// different from every other one in the process. On save this is how states and
        /// transitions not yet on the server are recognised.
        /// </summary>
        public LifecycleState AddState(string name, string description, Color color)
        {
            var id = m_tempId--;
            // Starting at -1 gives the first state order 0. Otherwise the new order is one past
            // the highest existing one; for orders 0, 1 and 4 the new state gets 5.
            var displayOrder = -1;
            foreach (var existingState in ChangedDefinition.States)
            {
                displayOrder = Math.Max(displayOrder, existingState.DisplayOrder);
            }
            displayOrder++;
            LifecycleState state = new LifecycleState(id, name, name, description, color, false, id, false, false, false, displayOrder,
                                                      RestrictPurgeOption.IncludeNone, null, ItemFileSecurityType.NotSet,
                                                      FolderFileSecurityType.NotSet, false);
            ChangedDefinition.States.Add(state);

            // Empty ACL lists are created for all three security kinds so later lookups by state
            // id always find an entry for a new state.
            ChangedStateBasedACLs.Add(state.Id, new List<Ace>());
            ChangedItemFileSecurityStatesACLs.Add(state.Id, new List<Ace>());
            ChangedFolderFileSecurityStatesACLs.Add(state.Id, new List<Ace>());

            // Runs after the state has joined ChangedDefinition.States, because AddStateTransition
            // links it to every other state in that list.
            AddStateTransition(state);

            AllAddedStates.Add(state);
            // The first state of a definition becomes its default, which is what
            // IsStateConfigurationCorrect needs.
            if (ChangedDefinition.States.Count == 1)
            {
                state.IsDefault = true;
            }

            // Advanced so the next BuildNewStateName call proposes the next suffix instead of the
            // name just used.
            m_newStateIndex++;
            return state;
        }

        #endregion

        #region Init Methods

        /// <summary>
        /// A new definition is a copy of nothing: the changed definition starts with no states or
        /// transitions and gets a generated name.
        /// </summary>
        public void InitForNewDefinition(List<EntityCategory> initAssignedCategories)
        {
            InitForCopyDefinition(null, initAssignedCategories);
        }

        /// <summary>
        /// OriginalDefinition becomes an empty placeholder with id 0, so on save every state in the
        /// changed copy counts as new. When copying, the source's states, transitions, description,
        /// ACL behaviour and the copied ACL dictionaries go into the changed copy, and every cloned
        /// state is recorded in AllAddedStates.
        /// </summary>
        public void InitForCopyDefinition(LCDefinitionInfoWrapper copiedDefinitionInfo, List<EntityCategory> initAssignedCategories)
        {
            //init original defintion
            OriginalDefinition = new LifecycleDefinition(0, string.Empty, string.Empty, string.Empty, new List<LifecycleState>(), new List<LifecycleTransition>(), SysAclBeh.NONE);
            OriginalStateBasedACLs.Clear();
            ChangedStateBasedACLs.Clear();
            ChangedItemFileSecurityStatesACLs.Clear();
            ChangedFolderFileSecurityStatesACLs.Clear();

            // The existing definitions are fetched once and passed to the name generators, so new
            // names are checked against everything currently on the server.
            var lcDefs = DocumentPSRequestWrappers.GetAllLifecycleDefinitionsRequestWrapper();

            //init changed definition
            if (copiedDefinitionInfo == null)
            {
                ChangedDefinition = new LifecycleDefinition(0, string.Empty, CreateNewLCDefName(lcDefs), string.Empty, new List<LifecycleState>(), new List<LifecycleTransition>(), SysAclBeh.NONE);
            }
            else
            {
                //when copying the definition, we in fact clone the states of the selected definition
                ChangedDefinition = new LifecycleDefinition(0, string.Empty, CreateCopyLCDefName(copiedDefinitionInfo.LCDef.DisplayName, lcDefs),
                                          copiedDefinitionInfo.LCDef.Description, copiedDefinitionInfo.LCDef.States, copiedDefinitionInfo.LCDef.Transitions, copiedDefinitionInfo.LCDef.SystemAclBehavior);
                // CopyStatesACLs gives the changed copy its own dictionaries and lists, so edits
                // here do not change the lists held by the copied definition's wrapper.
                ChangedStateBasedACLs = CopyStatesACLs(copiedDefinitionInfo.StateIdToStateBasedACL);
                ChangedItemFileSecurityStatesACLs = CopyStatesACLs(copiedDefinitionInfo.StateIdToItemFileSecurityACL);
                ChangedFolderFileSecurityStatesACLs = CopyStatesACLs(copiedDefinitionInfo.StateIdToFolderFileSecurityACL);
                AllAddedStates.AddRange(ChangedDefinition.States);
            }

            // Appends to the list; the list is not cleared first.
            OriginalAssignedCategories.AddRange(initAssignedCategories);
        }

        /// <summary>
        /// Tries the plain resource name first, then DefinitionNameFormat filled with the trimmed
        /// base name and 2, then 3, and so on, until CheckNameExistence finds no definition with
        /// that name.
        /// </summary>
        private string CreateNewLCDefName(List<LifecycleDefinition> allDefs)
        {
            string baseDefName = Resource.NewLifecycleDefinitionName;
            int cnt = 2;
            string newDefName = baseDefName;

            while(CheckNameExistence(newDefName, allDefs))
            {
                newDefName = string.Format(Resource.DefinitionNameFormat, baseDefName.Trim(), cnt);
                cnt++;
            }
            return newDefName;
        }

        /// <summary>
        /// Same search as CreateNewLCDefName, but for copies: first CopyNamePrefix with the source
        /// name, then CopyNamePrefixIfNameExists with a counter starting at 2 and the source name.
        /// </summary>
        private string CreateCopyLCDefName(string originalName, List<LifecycleDefinition> allDefs)
        {
            string copyName = string.Format(Resource.CopyNamePrefix, originalName);
            int cnt = 2;
            while(CheckNameExistence(copyName, allDefs))
            {
                copyName = string.Format(Resource.CopyNamePrefixIfNameExists, cnt, originalName);
                cnt++;
            }
            return copyName;
        }

        /// <summary>
        /// Exact, case-sensitive comparison of display names, unlike the case-insensitive check in
        /// IsDefinitionNameDuplicate.
        /// </summary>
        private bool CheckNameExistence(string name, List<LifecycleDefinition> allDefs)
        {
            return allDefs.Exists(def => def.DisplayName == name);
        }

        /// <summary>
        /// The original side takes the wrapper's definition and ACL dictionaries as they are. The
        /// changed ACL dictionaries are made by CopyStatesACLs so that edits do not reach the
        /// original lists before a save.
        /// </summary>
        public void InitForEditDefinition(LCDefinitionInfoWrapper defInfo, List<EntityCategory> originalAssignedCategories)
        {
            OriginalDefinition = defInfo.LCDef;
            OriginalStateBasedACLs = defInfo.StateIdToStateBasedACL;
            OriginalItemFileSecurityStatesACLs = defInfo.StateIdToItemFileSecurityACL;
            OriginalFolderFileSecurityStatesACLs = defInfo.StateIdToFolderFileSecurityACL;

            OriginalAssignedCategories.AddRange(originalAssignedCategories);

            // A separate definition object carrying the same id, name and content, which the edit
            // methods then change.
            ChangedDefinition = new LifecycleDefinition(OriginalDefinition.Id, OriginalDefinition.Name, OriginalDefinition.DisplayName, OriginalDefinition.Description,
                                                        OriginalDefinition.States, OriginalDefinition.Transitions, OriginalDefinition.SystemAclBehavior);
            ChangedStateBasedACLs = CopyStatesACLs(OriginalStateBasedACLs);
            ChangedItemFileSecurityStatesACLs = CopyStatesACLs(OriginalItemFileSecurityStatesACLs);
            ChangedFolderFileSecurityStatesACLs = CopyStatesACLs(OriginalFolderFileSecurityStatesACLs);
        }

        #endregion

        #region Edit Methods

        /// <summary>
        /// Creates the definition first so the server assigns its id. Each state is then added with
        /// its filtered ACLs, and the temporary state id is mapped to the server's state so
        /// transitions can be added with real endpoints. The ACL dictionaries built here use the
        /// server ids.
        /// </summary>
        public void NewDefinitionAndStates()
        {
            LifecycleDefinition lifecycleDefinition = null;

            Dictionary<long, List<Ace>> stateBasedACLDictionary = new Dictionary<long, List<Ace>>();
            Dictionary<long, List<Ace>> itemFileSecurityStateBasedACLDictionary = new Dictionary<long, List<Ace>>();
            Dictionary<long, List<Ace>> folderFileSecurityStateBasedACLDictionary = new Dictionary<long, List<Ace>>();
            try
            {
                //add the LCD first
                lifecycleDefinition = DocumentPSRequestWrappers.AddFileLifecycleDefinition(ChangedDefinition.DisplayName, ChangedDefinition.Description, ChangedDefinition.SystemAclBehavior);

                //add all states
                Dictionary<long, LifecycleState> tempIdToStateMapping = new Dictionary<long, LifecycleState>();
                for (int stateIndex = 0; stateIndex < ChangedDefinition.States.Count; stateIndex++)
                {
                    var state = ChangedDefinition.States[stateIndex];
                    var tempStateId = ChangedDefinition.States[stateIndex].Id;
                    var stateACL = new List<Ace>();
                    // The ACL is sent only when the matching security is switched on; otherwise an
                    // empty list goes to the server. RemoveNonPermissionACE filters the changed
                    // list itself, so ACEs without permissions are dropped from
                    // ChangedStateBasedACLs as well.
                    if (state.UseStateBasedSecurity && ChangedStateBasedACLs.ContainsKey(tempStateId))
                    {
                        stateACL = ChangedStateBasedACLs[tempStateId];
                        RemoveNonPermissionACE(stateACL);
                    }

                    var itemFileAcl = new List<Ace>();
                    if (state.ItemFileSecurity == ItemFileSecurityType.Use && ChangedItemFileSecurityStatesACLs.ContainsKey(tempStateId))
                    {
                        itemFileAcl = ChangedItemFileSecurityStatesACLs[tempStateId];
                        RemoveNonPermissionACE(itemFileAcl);
                    }

                    var folderFileAcl = new List<Ace>();
                    if (state.FolderFileSecurity == FolderFileSecurityType.Use && ChangedFolderFileSecurityStatesACLs.ContainsKey(tempStateId))
                    {
                        folderFileAcl = ChangedFolderFileSecurityStatesACLs[tempStateId];
                        RemoveNonPermissionACE(folderFileAcl);
                    }

                    LifecycleState newState = DocumentPSRequestWrappers.AddFileLifecycleState(lifecycleDefinition, state, stateACL, itemFileAcl, folderFileAcl);

                    lifecycleDefinition.States.Add(newState);

                    stateBasedACLDictionary.Add(newState.Id, stateACL);
                    itemFileSecurityStateBasedACLDictionary.Add(newState.Id, itemFileAcl);
                    folderFileSecurityStateBasedACLDictionary.Add(newState.Id, folderFileAcl);

                    tempIdToStateMapping.Add(tempStateId, newState);
                }

                //add all transitions
                foreach (var transition in ChangedDefinition.Transitions)
                {
                    // Every transition endpoint must be a state added in the loop above.
                    // RemoveState keeps that true by deleting transitions together with their
                    // state.
                    LifecycleState fromState = tempIdToStateMapping[transition.FromStateId];
                    LifecycleState toState = tempIdToStateMapping[transition.ToStateId];

                    LifecycleTransition newTransition = DocumentPSRequestWrappers.AddFileLifecycleStateTransition(fromState, toState, transition);
                    lifecycleDefinition.Transitions.Add(newTransition);
                }
            }
            finally
            {
                // Runs whether or not a server call threw. When the definition was created, both
                // sides are rebuilt from what the server returned so far, so states and
                // transitions added before a failure are kept.
                if (lifecycleDefinition != null)
                {
                    OriginalDefinition = new LifecycleDefinition(lifecycleDefinition.Id, lifecycleDefinition.Name,
                                                                 lifecycleDefinition.DisplayName, lifecycleDefinition.Description,
                                                                 lifecycleDefinition.States, lifecycleDefinition.Transitions,
                                                                 lifecycleDefinition.SystemAclBehavior);
                    ChangedDefinition = new LifecycleDefinition(lifecycleDefinition.Id, lifecycleDefinition.Name,
                                                                 lifecycleDefinition.DisplayName, lifecycleDefinition.Description,
                                                                 lifecycleDefinition.States, lifecycleDefinition.Transitions,
                                                                 lifecycleDefinition.SystemAclBehavior);

                    OriginalStateBasedACLs = stateBasedACLDictionary;
                    OriginalItemFileSecurityStatesACLs = itemFileSecurityStateBasedACLDictionary;
                    OriginalFolderFileSecurityStatesACLs = folderFileSecurityStateBasedACLDictionary;
                }

                //if update failed in the middle, add/delete actions will not be saved. We need to update the origin values
                CopyOriginalDefToChangedDef();
                // The added and removed lists describe pending work, which has now either been
                // saved or been dropped by the resync above.
                AllRemovedStates.Clear();
                AllAddedStates.Clear();
            }
        }

        /// <summary>
        /// Unlike other edits, a comment is sent to the server at once. The original state and its
        /// saved ACLs are used so that unsaved security edits are not sent with it, and the comment
        /// is then mirrored into the changed copy. Nothing happens for a state missing from either
        /// side, such as an unsaved new state.
        /// </summary>
        public void AddComment(long stateId, string addedComment)
        {
            var originalState = GetStateByStateId(stateId, OriginalDefinition);
            var changedState = GetStateByStateId(stateId, ChangedDefinition);

            if (originalState == null || changedState == null) return;

            InitCommentsIfEmpty(originalState);
            InitCommentsIfEmpty(changedState);

            // Each helper returns the stored original list when that security kind is on, and an
            // empty list when it is off, matching what the save methods send.
            var originalStateBasedACL = GetStateBasedACL(stateId, originalState);
            var originalItemACL = GetOriginalItemFileSecurityACL(stateId, originalState);
            var originalFolderACL = GetOriginalFolderFileSecurityACL(stateId, originalState);

            originalState.Comments.Add(addedComment);
            DocumentPSRequestWrappers.UpdateFileLifecycleState(originalState, originalStateBasedACL, originalItemACL, originalFolderACL);

            changedState.Comments.Add(addedComment);
        }

        /// <summary>
        /// Same flow as AddComment. UpdateCommentList replaces the old text first in the original
        /// state, which is sent to the server, and then in the changed copy.
        /// </summary>
        public void UpdateComment(long stateId, string oldComment, string newComment, bool isDefault)
        {
            var originalState = GetStateByStateId(stateId, OriginalDefinition);
            var changedState = GetStateByStateId(stateId, ChangedDefinition);

            if (originalState == null || changedState == null) return;

            InitCommentsIfEmpty(originalState);
            InitCommentsIfEmpty(changedState);

            var originalStateBasedACL = GetStateBasedACL(stateId, originalState);
            var originalItemACL = GetOriginalItemFileSecurityACL(stateId, originalState);
            var originalFolderACL = GetOriginalFolderFileSecurityACL(stateId, originalState);

            UpdateCommentList(originalState.Comments, oldComment, newComment, isDefault);
            DocumentPSRequestWrappers.UpdateFileLifecycleState(originalState, originalStateBasedACL, originalItemACL, originalFolderACL);

            UpdateCommentList(changedState.Comments, oldComment, newComment, isDefault);
        }

        /// <summary>
        /// Changes only the changed copy and replaces its whole comment list. No server call is
        /// made here; the list reaches the server when the state is next saved.
        /// </summary>
        public void RemoveOrChangeDefaultComment(long stateId, List<string> newCommentsList)
        {
            var changedState = ChangedDefinition.States.Find((state) => state.Id == stateId);
            if (changedState != null)
            {
                if (changedState.Comments == null)
                {
                    changedState.Comments = new List<string>();
                }
                else
                {
                    changedState.Comments.Clear();
                }

                changedState.Comments.AddRange(newCommentsList);
            }
        }

        /// <summary>
        /// When isDefault is false the search starts at index 1, which skips entry 0. For
        /// ["A","B","A"] with old comment "A" and isDefault false, index 2 is replaced; with
        /// isDefault true, index 0 is replaced.
        /// </summary>
        private void UpdateCommentList(List<string> commentList, string oldComment, string newComment, bool isDefault)
        {
            var indexToStart = isDefault ? 0 : 1;
            var commentIndex = commentList.IndexOf(oldComment, indexToStart);

            commentList[commentIndex] = newComment;
        }

        /// <summary>
        /// Returns null when the definition, its state list or a matching id is missing, and
        /// callers use that to stop quietly.
        /// </summary>
        private LifecycleState GetStateByStateId(long stateId, LifecycleDefinition definition)
        {
            if (definition == null || definition.States == null) return null;
            return definition.States.Find(state => state.Id == stateId);
        }

        /// <summary>
        /// Returns the dictionary's own list, not a copy, when state-based security is used.
        /// </summary>
        private List<Ace> GetStateBasedACL(long stateId, LifecycleState originalState)
        {
            return originalState.UseStateBasedSecurity ? OriginalStateBasedACLs[stateId] : new List<Ace>();
        }

        private List<Ace> GetOriginalItemFileSecurityACL(long stateId, LifecycleState originalState)
        {
            return originalState.ItemFileSecurity == ItemFileSecurityType.Use ? OriginalItemFileSecurityStatesACLs[stateId] : new List<Ace>();
        }

        private List<Ace> GetOriginalFolderFileSecurityACL(long stateId, LifecycleState originalState)
        {
            return originalState.FolderFileSecurity == FolderFileSecurityType.Use ? OriginalFolderFileSecurityStatesACLs[stateId] : new List<Ace>();
        }

        /// <summary>
        /// Returns a new list holding the state's comments, so changing the result does not change
        /// the state.
        /// </summary>
        private List<string> GetCommentList(LifecycleState state)
        {
            var commentList = new List<string>();
            commentList.AddRange(state.Comments);

            return commentList;
        }

        /// <summary>
        /// Gives a state with no comment list an empty one so Add and IndexOf can be used on it.
        /// </summary>
        private void InitCommentsIfEmpty(LifecycleState state)
        {
            if (state.Comments == null) state.Comments = new List<string>();
        }

        /// <summary>
        /// Runs the save in this order: definition fields, state deletions, updates of existing
        /// states, applying purge options, new states, then new transitions. Each step is mirrored
        /// into the original side right after its server call succeeds. The outer finally then
        /// rebuilds the changed copy from the original, so only what reached the server remains.
        /// </summary>
        public void UpdateDefinitionAndStates()
        {
            try
            {
                //update the name of life cycle definition
                if (ChangedDefinition.DisplayName != OriginalDefinition.DisplayName ||
                    ChangedDefinition.Description != OriginalDefinition.Description ||
                    ChangedDefinition.SystemAclBehavior != OriginalDefinition.SystemAclBehavior)
                {
                    // Sent only when the display name, description or system ACL behaviour
                    // differs; the original side is then updated to match.
                    DocumentPSRequestWrappers.UpdateFileLifecycleDefinition(ChangedDefinition);
                    ChangedDefinition.OriginalDisplayName = ChangedDefinition.DisplayName;

                    OriginalDefinition.DisplayName = ChangedDefinition.DisplayName;
                    OriginalDefinition.OriginalDisplayName = ChangedDefinition.DisplayName;
                    OriginalDefinition.Description = ChangedDefinition.Description;
                    OriginalDefinition.SystemAclBehavior = ChangedDefinition.SystemAclBehavior;
                }

                // Keyed by server id. It tells existing states from new ones and gives access to
                // the original objects that the update step changes in place.
                Dictionary<long, LifecycleState> originalStateIdToStateMapping = new Dictionary<long, LifecycleState>();
                foreach (var state in OriginalDefinition.States)
                {
                    originalStateIdToStateMapping.Add(state.Id, state);
                }

                // Taken before anything changes. Later, a transition is new when its id is
                // negative and not in this list.
                List<long> oldTransitionIdList = OriginalDefinition.Transitions.Select(tran => tran.Id).ToList();

                StateDeleteRestrictionDict.Clear();
                // Holds the states whose deletion is treated as done, keyed by id. The update and
                // transition steps skip those states.
                Dictionary<long, LifecycleState> addSuccessDic = new Dictionary<long, LifecycleState>();
                //remove the states that has been removed, the corresponding transitions are automatically deleted
                if(AllRemovedStates.Count > 0)
                {
                    Dictionary<long, LifecycleState> allRemovedDic = new Dictionary<long, LifecycleState>();
                    foreach(var state in AllRemovedStates)
                    {
                        allRemovedDic.Add(state.Id, state);
                    }

                    try
                    {
                        // All removed states are sent in a single call.
                        DocumentPSRequestWrappers.DeleteFileLifecycleStates(allRemovedDic.Values.ToList());
                        addSuccessDic = allRemovedDic;
                    }
                    catch (Exception ex)
                    {
                        // On failure every removed state is first assumed deleted. Then each
                        // restriction with code 5004 takes its state (its first parameter parsed
                        // as an id) out of the set and records a message. For removed states 10
                        // and 11 and one 5004 restriction naming 11, only 10 counts as deleted. An
                        // exception without such a restriction is rethrown.
                        addSuccessDic = allRemovedDic;
                        var restrictions = ExceptionParser.GetRestrictions(ex);
                        var hasRefusal = false;
                        foreach (var restriction in restrictions)
                        {
                            if(restriction.RestrictionCode == 5004)
                            {
                                long idInEx = Int64.Parse(restriction.Params[0]);
                                StateDeleteRestrictionDict.Add(allRemovedDic[idInEx].DisplayName, Resource.DeleteStateRestriction5004);
                                addSuccessDic.Remove(idInEx);
                                hasRefusal = true;
                            }
                        }
                        if (!hasRefusal) throw;
                    }
                }

                //remove the corresponding transitions from the changedDefinition in cache, this does not impact DB data
                if(addSuccessDic.Count > 0)
                {
                    // Mirrors the deletions on the original side: each deleted state and its three
                    // ACL entries are dropped.
                    foreach (var deletedState in addSuccessDic.Values)
                    {
                        if (originalStateIdToStateMapping.ContainsKey(deletedState.Id))
                        {
                            OriginalDefinition.States.Remove(originalStateIdToStateMapping[deletedState.Id]);
                            OriginalStateBasedACLs.Remove(deletedState.Id);
                            OriginalItemFileSecurityStatesACLs.Remove(deletedState.Id);
                            OriginalFolderFileSecurityStatesACLs.Remove(deletedState.Id);
                        }
                    }

                    // Matching transitions are collected first and removed afterwards, because
                    // removing from a list while a foreach runs over it throws.
                    List<LifecycleTransition> toRemoveTransition = new List<LifecycleTransition>();

                    foreach (var transition in OriginalDefinition.Transitions)
                    {
                        if (addSuccessDic.ContainsKey(transition.FromStateId) || addSuccessDic.ContainsKey(transition.ToStateId))
                        {
                            toRemoveTransition.Add(transition);
                        }
                    }

                    foreach (var transition in toRemoveTransition)
                    {
                        OriginalDefinition.Transitions.Remove(transition);
                    }
                }

                // Maps each temporary id of a newly added state to the state the server returned,
                // so new transitions can be given real endpoints.
                Dictionary<long, LifecycleState> newTempStateIdToRealStateMapping = new Dictionary<long, LifecycleState>();

                List<LifecycleState> toAddStates = new List<LifecycleState>();
                List<LifecycleState> toUpdateStates = new List<LifecycleState>();

                //the states to add and update
                foreach (var state in ChangedDefinition.States)
                {
                    // A changed state whose id is already on the original side is an update. Any
                    // other id, whether a negative temporary id or an id kept from a copied
                    // definition, is added as new.
                    if (originalStateIdToStateMapping.ContainsKey(state.Id))
                        toUpdateStates.Add(state);
                    else
                        toAddStates.Add(state);
                }

                List<LifecycleState> successUpdatedStates = new List<LifecycleState>();
                foreach (var state in toUpdateStates)
                {
                    if (!addSuccessDic.ContainsKey(state.Id))
                    {
                        LifecycleState originalState = originalStateIdToStateMapping[state.Id];
                        // The indexers need every existing state id to be present in all six ACL
                        // dictionaries; Init and the resync after each save keep them aligned.
                        var originalStateBasedACL = OriginalStateBasedACLs[state.Id];
                        var changedStateBasedACL = ChangedStateBasedACLs[state.Id];
                        var originalItemFileSecurityACL = OriginalItemFileSecurityStatesACLs[state.Id];
                        var changedItemFileSecurityACL = ChangedItemFileSecurityStatesACLs[state.Id];
                        var originalFolderFileSecurityACL = OriginalFolderFileSecurityStatesACLs[state.Id];
                        var changedFolderFileSecurityACL = ChangedFolderFileSecurityStatesACLs[state.Id];
                        // A state is sent only when it differs from its original according to
                        // LifecycleState.Equals, or when any of its three ACLs differs according
                        // to Ace.CompareTwoAceList.
                        if (!originalState.Equals(state) ||
                            !Ace.CompareTwoAceList(originalStateBasedACL, changedStateBasedACL) ||
                            !Ace.CompareTwoAceList(originalItemFileSecurityACL, changedItemFileSecurityACL) ||
                            !Ace.CompareTwoAceList(originalFolderFileSecurityACL, changedFolderFileSecurityACL))
                        {
                            // A security kind that is switched off sends an empty list, and that
                            // empty list is also stored as the original ACL below.
                            var stateBasedACL = state.UseStateBasedSecurity ? changedStateBasedACL : new List<Ace>();
                            RemoveNonPermissionACE(stateBasedACL);
                            var itemFileSecurityACL = state.ItemFileSecurity == ItemFileSecurityType.Use ? changedItemFileSecurityACL : new List<Ace>();
                            RemoveNonPermissionACE(itemFileSecurityACL);
                            var folderFileSecurityACL = state.FolderFileSecurity == FolderFileSecurityType.Use ? changedFolderFileSecurityACL : new List<Ace>();
                            RemoveNonPermissionACE(folderFileSecurityACL);
                            DocumentPSRequestWrappers.UpdateFileLifecycleState(state, stateBasedACL, itemFileSecurityACL, folderFileSecurityACL);

                            //after update API, update the data stored in viewModel
                            state.OriginalDisplayName = state.DisplayName;
                            // The original object is changed field by field instead of being
                            // replaced, so the same object stays in OriginalDefinition.States and
                            // in the id mapping.
                            originalState.DisplayName = state.DisplayName;
                            originalState.OriginalDisplayName = state.DisplayName;
                            originalState.Description = state.Description;
                            originalState.Color = state.Color;
                            originalState.IsDefault = state.IsDefault;
                            originalState.UseStateBasedSecurity = state.UseStateBasedSecurity;
                            originalState.ReleasedState = state.ReleasedState;
                            originalState.ObsoleteState = state.ObsoleteState;
                            originalState.DisplayOrder = state.DisplayOrder;
                            originalState.RestrictPurgeOption = state.RestrictPurgeOption;
                            originalState.Comments.Clear();
                            originalState.Comments.AddRange(state.Comments);
                            originalState.IsRollback = state.IsRollback;
                            originalState.ItemFileSecurity = state.ItemFileSecurity;
                            originalState.FolderFileSecurity = state.FolderFileSecurity;
                            originalState.IsIncludeExistingFileVer = state.IsIncludeExistingFileVer;
                            // The original side stores the exact lists that were sent, after
                            // filtering.
                            OriginalStateBasedACLs[state.Id] = stateBasedACL;
                            OriginalItemFileSecurityStatesACLs[state.Id] = itemFileSecurityACL;
                            OriginalFolderFileSecurityStatesACLs[state.Id] = folderFileSecurityACL;

                            successUpdatedStates.Add(state);
                        }
                    }
                }

                // Only updated states with IsIncludeExistingFileVer set get the purge option
                // applied to existing history. The Any check also means
                // ApplyPurgeRestrictOption_DoWork never divides by a zero count.
                successUpdatedStates = successUpdatedStates.Where(s => s.IsIncludeExistingFileVer).ToList();
                if (successUpdatedStates.Any())
                {
                    ApplyPurgeRestrictOption(successUpdatedStates);
                }

                // The inner finally means the new-transition loop runs even when adding a state
                // throws; that exception continues once the loop ends.
                try
                {
                    //add new states
                    foreach (var state in toAddStates)
                    {
                        var stateBasedACL = state.UseStateBasedSecurity ? ChangedStateBasedACLs[state.Id] : new List<Ace>();
                        RemoveNonPermissionACE(stateBasedACL);
                        var itemFileSecurityACL = state.ItemFileSecurity == ItemFileSecurityType.Use ? ChangedItemFileSecurityStatesACLs[state.Id] : new List<Ace>();
                        RemoveNonPermissionACE(itemFileSecurityACL);
                        var folderFileSecurityACL = state.FolderFileSecurity == FolderFileSecurityType.Use ? ChangedFolderFileSecurityStatesACLs[state.Id] : new List<Ace>();
                        RemoveNonPermissionACE(folderFileSecurityACL);
                        // The changed definition is passed as the parent; it has the same id as
                        // the original.
                        var newState = DocumentPSRequestWrappers.AddFileLifecycleState(ChangedDefinition, state, stateBasedACL, itemFileSecurityACL, folderFileSecurityACL);

                        OriginalDefinition.States.Add(newState);

                        OriginalStateBasedACLs.Add(newState.Id, stateBasedACL);
                        OriginalItemFileSecurityStatesACLs.Add(newState.Id, itemFileSecurityACL);
                        OriginalFolderFileSecurityStatesACLs.Add(newState.Id, folderFileSecurityACL);

                        // Lets transitions created against the temporary id find the server's
                        // state.
                        newTempStateIdToRealStateMapping.Add(state.Id, newState);
                    }
                }
                finally
                {
                    for (int i = 0; i < ChangedDefinition.Transitions.Count; i++)
                    {
                        var tran = ChangedDefinition.Transitions[i];
                        // A transition counts as new when its id is negative and was not there
                        // before the save. An endpoint that is a newly added state is looked up in
                        // the mapping; any other endpoint is found in the changed copy, where
                        // existing states keep their server ids.
                        if (!oldTransitionIdList.Contains(tran.Id) && tran.Id < 0)
                        {
                            if (!newTempStateIdToRealStateMapping.TryGetValue(tran.FromStateId, out LifecycleState fromState))
                            {
                                fromState = ChangedDefinition.States.Find(state => state.Id == tran.FromStateId);
                            }

                            if (!newTempStateIdToRealStateMapping.TryGetValue(tran.ToStateId, out LifecycleState toState))
                            {
                                toState = ChangedDefinition.States.Find(state => state.Id == tran.ToStateId);
                            }

                            // Transitions that touch a state just deleted are skipped.
                            if (!addSuccessDic.ContainsKey(fromState.Id) && !addSuccessDic.ContainsKey(toState.Id))
                            {
                                LifecycleTransition newTransition = DocumentPSRequestWrappers.AddFileLifecycleStateTransition(fromState, toState, tran);
                                OriginalDefinition.Transitions.Add(newTransition);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Always rebuilds the changed copy from the original side, so unsaved or failed
                // edits are dropped and the two sides match again.
                CopyOriginalDefToChangedDef();
                AllRemovedStates.Clear();
                AllAddedStates.Clear();
            }
        }

        /// <summary>
        /// Works only on the state-based ACL and does nothing when the state has no entry. Added
        /// ACEs are appended even if their user or group is already listed. Each removal deletes
        /// only the first ACE with the same GroupUserId, and the break is needed because the list
        /// changes while it is being enumerated.
        /// </summary>
        public void AddOrRemoveUserForState(long stateId, List<Ace> addStateACEs, List<Ace> removeStateACEs)
        {
            if (!ChangedStateBasedACLs.ContainsKey(stateId)) return;

            var stateAceList = ChangedStateBasedACLs[stateId];
            if (stateAceList == null) return;

            if (addStateACEs != null)
                stateAceList.AddRange(addStateACEs);

            if (removeStateACEs != null)
            {
                foreach (var removeAce in removeStateACEs)
                {
                    foreach (var stateAce in stateAceList)
                    {
                        if (removeAce.GroupUserId == stateAce.GroupUserId)
                        {
                            stateAceList.Remove(stateAce);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes only the changed copy; UpdateDefinitionAndStates sends it when it differs from
        /// the original.
        /// </summary>
        public void ChangeDefinitionDisplayName(string defDisplayName)
        {
            ChangedDefinition.DisplayName = defDisplayName;
        }

        public void ChangeDefinitionDescription(string defDescription)
        {
            ChangedDefinition.Description = defDescription;
        }

        /// <summary>
        /// A null name or description keeps the current value, but the color is always overwritten.
        /// Unknown state ids are ignored.
        /// </summary>
        public void ChangeStateInformation(long stateId, string stateName, string stateDescription, Color stateColor)
        {
            var state = ChangedDefinition.States.Find((x) => x.Id == stateId);
            if (state != null)
            {
                if (stateName != null)
                    state.DisplayName = stateName;
                if (stateDescription != null)
                    state.Description = stateDescription;
                state.Color = stateColor;
            }
        }

        /// <summary>
        /// Updates only ACEs already in the state's changed list, matched by GroupUserId; entries
        /// for users or groups not in the list are ignored. The matching ACE object is changed in
        /// place.
        /// </summary>
        public void ChangeUserPermission(long stateId, List<Ace> lifecycleAcl)
        {
            if (!ChangedStateBasedACLs.ContainsKey(stateId)) return;

            var stateAceList = ChangedStateBasedACLs[stateId];

            if (stateAceList != null)
            {
                foreach (Ace editAce in lifecycleAcl)
                {
                    Ace foundAce = stateAceList.Find(ace => editAce.GroupUserId == ace.GroupUserId);
                    if (foundAce != null)
                    {
                        foundAce.AccessPermissions = editAce.AccessPermissions;
                    }
                }
            }
        }

        /// <summary>
        /// Only the flag is changed; the ACL list is left as it is, so switching the flag off and
        /// on again keeps its entries.
        /// </summary>
        public void ChangeUserStateBasedSecurity(long stateId, bool useStateBasedSecurity)
        {
            var state = ChangedDefinition.States.Find((x) => x.Id == stateId);
            if (state != null)
            {
                state.UseStateBasedSecurity = useStateBasedSecurity;
            }
        }

        /// <summary>
        /// The flag and the list are both replaced, and the caller's list is stored as it is,
        /// without a copy. The same holds for ChangeFolderFileSecurity.
        /// </summary>
        public void ChangeItemFileSecurity(long stateId, ItemFileSecurityType itemFilesecurity, List<Ace> acl)
        {
            var state = ChangedDefinition.States.Find((x) => x.Id == stateId);
            if (state != null)
            {
                state.ItemFileSecurity = itemFilesecurity;
                ChangedItemFileSecurityStatesACLs[stateId] = acl;
            }
        }

        public void ChangeFolderFileSecurity(long stateId, FolderFileSecurityType folderFilesecurity, List<Ace> acl)
        {
            var state = ChangedDefinition.States.Find((x) => x.Id == stateId);
            if (state != null)
            {
                state.FolderFileSecurity = folderFilesecurity;
                ChangedFolderFileSecurityStatesACLs[stateId] = acl;
            }
        }

        /// <summary>
        /// IsIncludeExistingFileVer set here decides whether UpdateDefinitionAndStates applies the
        /// purge option to existing history after the state is saved.
        /// </summary>
        public void ChangePurgeOption(long stateId, bool isReleasedState, bool isObsoleteState, RestrictPurgeOption restrictPurgeOption, bool isIncludeExFV)
        {
            var state = ChangedDefinition.States.Find((x) => x.Id == stateId);
            if (state != null)
            {
                state.ReleasedState = isReleasedState;
                state.ObsoleteState = isObsoleteState;
                state.RestrictPurgeOption = restrictPurgeOption;
                state.IsIncludeExistingFileVer = isIncludeExFV;
            }
        }

        /// <summary>
        /// Sets one specific state as default state. All others states are set to non-default.
        /// </summary>
        /// <param name="defaultStateId">Id of a state which will set as default.</param>
        public void SetStateAsDefault(long defaultStateId)
        {
            foreach (var state in ChangedDefinition.States)
            {
                state.IsDefault = state.Id == defaultStateId;
            }
        }

        /// <summary>
        /// Finds both positions in one pass, then swaps the list entries and their DisplayOrder
        /// values so position and order stay in line. With A (order 0) first and B (order 1)
        /// second, the result is B first with order 0 and A second with order 1. If either id is
        /// missing, or both ids are the same, nothing changes.
        /// </summary>
        public void SwapOrder(long stateIdToSwap, long idToSwapOrderWith)
        {
            int? indexToSwap = null;
            int? indexToSwapWith = null;
            //look for specified states
            for (int i = 0; i < ChangedDefinition.States.Count; i++)
            {
                var state = ChangedDefinition.States[i];
                if (!indexToSwap.HasValue && state.Id == stateIdToSwap)
                {
                    indexToSwap = i;
                }
                else if (!indexToSwapWith.HasValue && state.Id == idToSwapOrderWith)
                {
                    indexToSwapWith = i;
                }
                //if we have both required indexes, break the loop
                if(indexToSwap.HasValue && indexToSwapWith.HasValue)
                {
                    //swap the elements in the list
                    var temp = ChangedDefinition.States[indexToSwap.Value];
                    ChangedDefinition.States[indexToSwap.Value] = ChangedDefinition.States[indexToSwapWith.Value];
                    ChangedDefinition.States[indexToSwapWith.Value] = temp;

                    //swap the display orders
                    var tempOrder = ChangedDefinition.States[indexToSwap.Value].DisplayOrder;
                    ChangedDefinition.States[indexToSwap.Value].DisplayOrder = ChangedDefinition.States[indexToSwapWith.Value].DisplayOrder;
                    ChangedDefinition.States[indexToSwapWith.Value].DisplayOrder = tempOrder;
                    
                    break;
                }
            }
        }
        #endregion

        #region Category Assignment

        /// <summary>
        /// The server call gets both the previous and the new category lists. The previous list is
        /// then set equal to the new one, so a second call compares against what was just sent.
        /// </summary>
        public void AssignCategoriesToLifecycleDefinition()
        {
            DocumentPSRequestWrappers.AssignLifecycleDefinitionToCategories(ChangedDefinition, OriginalAssignedCategories, ChangedAssignedCategories);

            OriginalAssignedCategories.Clear();
            OriginalAssignedCategories.AddRange(ChangedAssignedCategories);
        }

        public IEnumerable<IGrouping<EntityClass, EntityCategory>> GetAllCategoriesSupportingLifecylesGroupedByEntityClass()
        {
            return GetAllCategoriesSupportingLifecyles().GroupBy(c => c.AssociatedEntityClass);
        }

        /// <summary>
        /// Requests the available categories with a null first argument and true as the second. A
        /// null result becomes an empty sequence, and only categories whose entity class supports
        /// lifecycles are kept.
        /// </summary>
        public IEnumerable<EntityCategory> GetAllCategoriesSupportingLifecyles()
        {
            var allCategories = FoundationRequestWrapper.GetAvailableCategories(null, true);
            return allCategories == null ? Enumerable.Empty<EntityCategory>() : allCategories.Where(c => c.AssociatedEntityClass.SupportsLifecycle);
        }
        
        /// <summary>
        /// Returns only the DefaultAssociatedCategories part of the server's answer for this
        /// definition.
        /// </summary>
        public List<EntityCategory> GetAssignedAsDefaultCategories(LifecycleDefinition lifecycleDefinition)
        {
            return DocumentPSRequestWrappers.GetCategoriesAssociatedWithLifecycle(lifecycleDefinition).DefaultAssociatedCategories;            
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Clears the one-shot "include existing file versions" flag on both sides so it does not
        /// trigger the purge step on a later save.
        /// </summary>
        internal void ClearUnsavedStatesProps()
        {
            ChangedDefinition.States.ForEach(x => x.IsIncludeExistingFileVer = false);
            OriginalDefinition.States.ForEach(x => x.IsIncludeExistingFileVer = false);
        }

        /// <summary>
        /// Filters the given list in place, removing every ACE whose AccessPermissions list is
        /// empty.
        /// </summary>
        private void RemoveNonPermissionACE(List<Ace> stateACL)
        {
            stateACL.RemoveAll(new Predicate<Ace>(NonPermissionAcePredicate));
        }

        private bool NonPermissionAcePredicate(Ace ace)
        {
            return ace.AccessPermissions.Count == 0;
        }

        /// <summary>
        /// Connects the new state both ways with every other state, so adding the n-th state adds 2
        /// × (n - 1) transitions; the third state adds four. Each transition takes a negative id
        /// from m_tempId, so the save treats it as new. Permission type is All and the rule set is
        /// empty.
        /// </summary>
        private void AddStateTransition(LifecycleState addedState)
        {
            if (addedState == null || ChangedDefinition.States.Count <= 1) return;
            foreach(var existingState in ChangedDefinition.States)
            {
                if (existingState.Id != addedState.Id)
                {
                        ChangedDefinition.Transitions.Add(new LifecycleTransition(m_tempId--, addedState.Id, existingState.Id, BumpRevisionEnum.NONE, 1, false, false, false,
                                                   false, false, false, false, false, 1, false, false, (int)TransitionPermissionType.All, false,
                                                   new RuleSet(null, string.Empty, string.Empty), new List<RuleSet>()));
                        ChangedDefinition.Transitions.Add(new LifecycleTransition(m_tempId--, existingState.Id, addedState.Id, BumpRevisionEnum.NONE, 1, false, false, false,
                                                   false, false, false, false, false, 1, false, false, (int)TransitionPermissionType.All, false,
                                                   new RuleSet(null, string.Empty, string.Empty), new List<RuleSet>()));
                }
            }
        }

        /// <summary>
        /// Builds a new dictionary with a new list per state, filled from
        /// ACLExtensionMethods.DeepCopy, so changes to the result's lists do not change the
        /// source's lists.
        /// </summary>
        private Dictionary<long, List<Ace>> CopyStatesACLs(Dictionary<long, List<Ace>> sourceStateACL)
        {
            Dictionary<long, List<Ace>> result = new Dictionary<long, List<Ace>>();
            foreach (var item in sourceStateACL)
            {
                result.Add(item.Key, new List<Ace>(ACLExtensionMethods.DeepCopy(item.Value)));
            }
            return result;
        }

        /// <summary>
        /// Runs the purge work through a progress dialog that cannot be cancelled, passing the
        /// states in its Argument. Errors are stored as the work's result and shown by the
        /// completion handler, not thrown to UpdateDefinitionAndStates, which then goes on to add
        /// new states.
        /// </summary>
        private void ApplyPurgeRestrictOption(List<LifecycleState> statesToUpdate)
        {
            using (CommonProgressDlg progressForm = new CommonProgressDlg(Resource.ApplyPurgeDialogTitle,
                                                                          string.Empty, Resource.ApplyPurgeSeveralMinutes, string.Empty, false))
            {
                LifecycleStatePurgeData data = new LifecycleStatePurgeData()
                {
                    ProgressReporter = progressForm,
                    States = statesToUpdate
                };
                progressForm.DoWork += new System.ComponentModel.DoWorkEventHandler(ApplyPurgeRestrictOption_DoWork);
                progressForm.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(ApplyPurgeRestrictOption_RunWorkerCompleted);
                progressForm.Argument = data;
                progressForm.AllowCancel = false;
                progressForm.ShowDialog();
            }
        }

        /// <summary>
        /// Each state gets an equal integer share of 100, so with three states progress is reported
        /// as 33, 66 and 99. The first exception stops the loop and becomes the result.
        /// </summary>
        private void ApplyPurgeRestrictOption_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var data = e.Argument as LifecycleStatePurgeData;
            if (data == null) return;

            var statesCount = data.States.Count;
            var additionalPercents = 100 / statesCount;

            try
            {
                for (int i = 0; i < statesCount; i++)
                {
                    DocumentPSRequestWrappers.ApplyPurgeRestrictOptionToHistory(data.States[i]);
                    //report progress
                    data.ProgressReporter.ReportProgress(additionalPercents * (i + 1), data.States[i].DisplayName, null, null, null);
                }
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// A null result means every state was processed; any exception stored by DoWork is shown
        /// in an error dialog.
        /// </summary>
        private void ApplyPurgeRestrictOption_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Result == null) return;

            var exception = e.Result as Exception;
            if (exception != null)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(exception, null);
            }
        }

        /// <summary>
        /// Copies the edited settings into the transition with the same id on the original side
        /// only. There is no server call, and the changed copy is not touched.
        /// </summary>
        public void UpdateEditedTransition(LifecycleTransition lifecycleTransition)
        {
            foreach (var t in OriginalDefinition.Transitions)
            {
                if (t.Id == lifecycleTransition.Id)
                {
                    t.BumpRevision = lifecycleTransition.BumpRevision;
                    t.SyncPropJobOption = lifecycleTransition.SyncPropJobOption;
                    t.CheckDepChildFilesReleased = lifecycleTransition.CheckDepChildFilesReleased;
                    t.CheckDepChildFoldersReleased = lifecycleTransition.CheckDepChildFoldersReleased;
                    t.CheckContainedFilesReleased = lifecycleTransition.CheckContainedFilesReleased;
                    t.CheckLinkedFilesReleased = lifecycleTransition.CheckLinkedFilesReleased;
                    t.CheckLinkedFoldersReleased = lifecycleTransition.CheckLinkedFoldersReleased;

                    t.CheckLinkedCustomEntitiesReleased = lifecycleTransition.CheckLinkedCustomEntitiesReleased;

                    t.CheckLinkedItemsReleased = lifecycleTransition.CheckLinkedItemsReleased;
                    t.ItemFileLinksAreUpToDate = lifecycleTransition.ItemFileLinksAreUpToDate;

                    t.CheckChildrenNotObsolete = lifecycleTransition.CheckChildrenNotObsolete;
                    t.CheckChildItemsAreReleased = lifecycleTransition.CheckChildItemsAreReleased;
                    t.CheckChildItemsHaveBeenReleased = lifecycleTransition.CheckChildItemsHaveBeenReleased;
                    t.ItemFileLinksAreReleased = lifecycleTransition.ItemFileLinksAreReleased;


                    t.UseTransitionBasedSecurity = lifecycleTransition.UseTransitionBasedSecurity;

                    List<Condition> perRuleConditions = new List<Condition>();
                    if (lifecycleTransition.RuleSet != null && lifecycleTransition.RuleSet.Conditions != null)
                    {
                        foreach (var con in lifecycleTransition.RuleSet.Conditions)
                        {
                            perRuleConditions.Add(con);
                        }
                    }
                    // A null rule set stays null. The conditions are copied into a new list, but
                    // the condition objects themselves are shared.
                    t.RuleSet = lifecycleTransition.RuleSet == null ? null : new RuleSet(perRuleConditions, lifecycleTransition.RuleSet.Id, lifecycleTransition.RuleSet.Name, lifecycleTransition.RuleSet.Description);
                    // Peer review rules are rebuilt from scratch: null when the edited transition
                    // has none, otherwise one new RuleSet per source rule set, each with its own
                    // condition list.
                    t.PeerReviewRules = null;
                    if (lifecycleTransition.PeerReviewRules != null)
                    {
                        t.PeerReviewRules = new List<RuleSet>();
                        foreach (var ruleSet in lifecycleTransition.PeerReviewRules)
                        {
                            perRuleConditions = new List<Condition>();
                            if (ruleSet.Conditions != null)
                            {
                                foreach (var con in ruleSet.Conditions)
                                {
                                    perRuleConditions.Add(con);
                                }
                            }
                            t.PeerReviewRules.Add(new RuleSet(perRuleConditions, ruleSet.Id, ruleSet.Name, ruleSet.Description));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the changed copy from the original side, with new state and transition objects
        /// and new ACL dictionaries, so edits to the changed copy do not reach the original
        /// objects. Both save methods call it in their finally blocks.
        /// </summary>
        private void CopyOriginalDefToChangedDef()
        {
            ChangedDefinition.Id = OriginalDefinition.Id;
            ChangedDefinition.Name = OriginalDefinition.Name;
            ChangedDefinition.DisplayName = OriginalDefinition.DisplayName;
            ChangedDefinition.Description = OriginalDefinition.Description;
            var statesList = new List<LifecycleState>();
            if (OriginalDefinition.States != null)
            {
                foreach (var state in OriginalDefinition.States)
                {
                    LifecycleState newState = new LifecycleState(state.Id, state.Name, state.DisplayName, state.Description, state.Color,
                                                                 state.IsDefault, state.DefinitionId, state.UseStateBasedSecurity, state.ReleasedState, state.ObsoleteState,
                                                                 state.DisplayOrder, state.RestrictPurgeOption, state.Comments, state.ItemFileSecurity, state.FolderFileSecurity,
                                                                 state.IsIncludeExistingFileVer);
                    statesList.Add(newState);
                }
            }
            ChangedDefinition.States = statesList;

            var transitionsList = new List<LifecycleTransition>();
            if (OriginalDefinition.Transitions != null)
            {
                foreach (var tran in OriginalDefinition.Transitions)
                {
                    LifecycleTransition newTran = new LifecycleTransition(tran.Id, tran.FromStateId, tran.ToStateId, tran.BumpRevision, tran.SyncPropJobOption,
                                                                          tran.CheckDepChildFilesReleased, tran.CheckDepChildFoldersReleased, tran.CheckContainedFilesReleased,
                                                                          tran.CheckLinkedFilesReleased, tran.CheckLinkedFoldersReleased, tran.CheckLinkedCustomEntitiesReleased,
                                                                          tran.CheckChildrenNotObsolete, tran.CheckLinkedItemsReleased, tran.ItemFileLinksAreUpToDate,
                                                                          tran.CheckChildItemsAreReleased, tran.CheckChildItemsHaveBeenReleased, tran.ItemFileLinksAreReleased,
                                                                          tran.UseTransitionBasedSecurity, tran.RuleSet, tran.PeerReviewRules);
                    transitionsList.Add(newTran);
                }
            }
            ChangedDefinition.Transitions = transitionsList;

            ChangedStateBasedACLs = CopyStatesACLs(OriginalStateBasedACLs);
            ChangedItemFileSecurityStatesACLs = CopyStatesACLs(OriginalItemFileSecurityStatesACLs);
            ChangedFolderFileSecurityStatesACLs = CopyStatesACLs(OriginalFolderFileSecurityStatesACLs);
        }

        #endregion

        #region Private Class

        #region Private Members

        /// <summary>
        /// The characters rejected in definition and state names: backslash, slash, colon,
        /// asterisk, question mark, double quote, angle brackets and pipe.
        /// </summary>
        private const string IllegalChars = @"\/:*?""<>|";

        /// <summary>
        /// Per-instance suffix counter shared by BuildNewStateName and AddState; it only ever
        /// increases.
        /// </summary>
        private int m_newStateIndex;
        /// <summary>
        /// Static, so it is shared by every instance, and each new state or transition id takes the
        /// next lower value. Temporary ids therefore never repeat in the process and never match a
        /// server id.
        /// </summary>
        private static int m_tempId = -1;

        #endregion

        #endregion
    }
}
