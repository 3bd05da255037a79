/*
 * Static wrappers that each build one request object on the shared connection from
 * ConnectionManager.Instance.Connection, run it through
 * RequestRuntimeManager.Instance.RequestExecutor, and hand back the request's Result when there is
 * one. The requests cover lifecycle definitions, states, transitions and their ACLs, revision
 * numbers and schemes, category assignment, folder property definitions, and lifecycle changes on
 * files, folders and custom entities. Most wrappers go through the private helpers
 * ExecuteRequestAndReturnResult and ExecuteRequest. The three ACL getters call the executor
 * themselves but follow the same order: execute first, then read Result.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Common;
using Connectivity.Request.DocumentPS.Requests.Lifecycles;
using Connectivity.Request.DocumentPS.Requests.Revisions;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Requests.ResultData;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using CustomEntity = Connectivity.Services.Document.CustomEntity;
using FileIteration = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;
using PsFileLifecycleStateTransition = Connectivity.Request.Foundation.Currency.LifecycleTransition;
using PsLifecycleDefinition = Connectivity.Request.Foundation.Currency.LifecycleDefinition;
using PsLifecycleState = Connectivity.Request.Foundation.Currency.LifecycleState;

namespace Connectivity.Explorer.DocumentPS
{
    // Lifecycle, revision schemes and property management request wrappers.
    public static class DocumentPSRequestWrappers
    {
        #region Lifecycle Management

        /// <summary>
        /// Returns the list that the GetAllLifecycleDefinitions request leaves in its Result; no
        /// filtering happens here.
        /// </summary>
        public static List<PsLifecycleDefinition> GetAllLifecycleDefinitionsRequestWrapper()
        {
            return ExecuteRequestAndReturnResult(
                (new GetAllLifecycleDefinitions(ConnectionManager.Instance.Connection)));
        }

        /// <summary>
        /// The three sequences and the comment go to UpdateFileLifeCycleDefinitions as they are, so
        /// how entries of filesChangedDefinition pair with toDefinitions and toLifecycleStates is
        /// decided by that request. changeOrderId defaults to null when the caller leaves it out.
        /// </summary>
        public static IEnumerable<FileIteration> UpdateFileLifeCycleDefinitionsRequestWrapper(
            IEnumerable<FileVersion> filesChangedDefinition,
            IEnumerable<PsLifecycleDefinition> toDefinitions,
            IEnumerable<PsLifecycleState> toLifecycleStates,
            string comment,
            long? changeOrderId = null)
        {
            return ExecuteRequestAndReturnResult(
                (new UpdateFileLifeCycleDefinitions(ConnectionManager.Instance.Connection,
                    filesChangedDefinition,
                    toDefinitions,
                    toLifecycleStates,
                    comment,
                    changeOrderId)));
        }

        /// <summary>
        /// Counterpart of the definition-change wrapper for files whose definition stays the same
        /// and only the state moves; it takes no definition list but keeps the optional
        /// changeOrderId.
        /// </summary>
        public static IEnumerable<FileIteration> UpdateFileLifecycleStatesRequestWrapper(
            IEnumerable<FileVersion> filesOnlyChangedState,
            IEnumerable<PsLifecycleState> toLifecycleStates,
            string comment,
            long? changeOrderId = null)
        {
            return ExecuteRequestAndReturnResult(
                (new UpdateFileLifecycleStates(ConnectionManager.Instance.Connection,
                    filesOnlyChangedState,
                    toLifecycleStates,
                    comment,
                    changeOrderId)));
        }

        /// <summary>
        /// Folder version of the definition change; unlike the file variant it takes no change
        /// order id.
        /// </summary>
        public static IEnumerable<Connectivity.Services.Document.Folder> UpdateFolderLifeCycleDefinitionsRequestWrapper(
            IEnumerable<Connectivity.Services.Document.Folder> foldersChangedDefinition,
            IEnumerable<PsLifecycleDefinition> toDefinitions,
            IEnumerable<PsLifecycleState> toLifecycleStates,
            string comment)
        {
            return ExecuteRequestAndReturnResult(
                (new UpdateFolderLifeCycleDefinitions(ConnectionManager.Instance.Connection,
                    foldersChangedDefinition,
                    toDefinitions,
                    toLifecycleStates,
                    comment)));
        }

        /// <summary>
        /// Folder version of the state-only change; the result is the folder sequence produced by
        /// UpdateFolderLifecycleStates.
        /// </summary>
        public static IEnumerable<Connectivity.Services.Document.Folder> UpdateFolderLifecycleStatesRequestWrapper(
            IEnumerable<Connectivity.Services.Document.Folder> foldersOnlyChangedState,
            IEnumerable<PsLifecycleState> toLifecycleStates,
            string comment)
        {
            return ExecuteRequestAndReturnResult(
                (new UpdateFolderLifecycleStates(ConnectionManager.Instance.Connection,
                    foldersOnlyChangedState,
                    toLifecycleStates,
                    comment)));
        }

        /// <summary>
        /// The request takes only the connection, so the set of transitions depends on whoever that
        /// connection is logged in as.
        /// </summary>
        public static List<PsFileLifecycleStateTransition> GetValidTransitionsForCurrentUser()
        {
            return ExecuteRequestAndReturnResult(
                new GetValidTransitionsForCurrentUser(ConnectionManager.Instance.Connection));
        }
        /// <summary>
        /// This method applies select revision numbers to the selected files
        /// </summary>
        /// <param name="fileVersions"> The file versions about to receive the revision numbers</param>
        /// <param name="revisionNumbers">The revision numbers to be applied</param>
        /// <param name="comment">The reason for applying the revision numbers</param>
        public static List<FileIteration> SetFileRevisionNumbersRequestWrapper(List<FileVersion> fileVersions,
            List<String> revisionNumbers, string comment)
        {
            // Both lists are handed over unchanged with no length check here, so matching each
            // file version to its revision number is left to SetFileRevisionNumbers.
            return ExecuteRequestAndReturnResult(new SetFileRevisionNumbers(ConnectionManager.Instance.Connection,
                fileVersions, revisionNumbers, comment));
        }

        /// <summary>
        /// Like SetFileRevisionNumbersRequestWrapper, but a list of revision schemes travels in the
        /// same request, so the revision definition and the number are set together.
        /// </summary>
        public static List<FileIteration> SetFileRevisionDefinitionAndNumbersRequestWrapper(List<FileVersion> fileVersions,
            List<RevisionScheme> revisionSchemes, List<String> revisionNumbers, string comment)
        {
            return ExecuteRequestAndReturnResult(new SetFileRevisionDefinitionAndNumbers(ConnectionManager.Instance.Connection,
                fileVersions, revisionSchemes, revisionNumbers, comment));
        }
        #endregion

        /// <summary>
        /// Only issues a ResetPropertyDefinitionCache request with its flag set to true;
        /// ExecuteRequest is used because no result is read.
        /// </summary>
        public static void ClearBehaviorCaches()
        {
            ExecuteRequest(new ResetPropertyDefinitionCache(ConnectionManager.Instance.Connection, true));
        }

        #region Lifecycle Admin

        /// <summary>
        /// This method returns the default life cycle definition of entity category
        /// </summary>
        public static PsLifecycleDefinition GetDefaultLifecycleDefinitionOfCategory(EntityCategory category)
        {
            // The category is passed straight to the request, and its Result is the single
            // definition returned.
            return ExecuteRequestAndReturnResult(new GetDefaultLifecycleDefinitionOfCategory(
                ConnectionManager.Instance.Connection, category));
        }

        /// <summary>
        /// This method returns life cycle definitions assigned to the category
        /// </summary>
        public static List<PsLifecycleDefinition> GetAssignedLifecycleDefinitionsOfCategory(EntityCategory category)
        {
            // Returns every definition the request reports for the category, while
            // GetDefaultLifecycleDefinitionOfCategory returns only the default one.
            return ExecuteRequestAndReturnResult(new GetAssignedLifecycleDefinitionsOfCategory(
                ConnectionManager.Instance.Connection, category));
        }

        /// <summary>
        /// This method returns a dictionary of ACEs by state
        /// </summary>
        public static Dictionary<PsLifecycleState, List<Ace>>
            GetStateBasedACLs(PsLifecycleDefinition lifecycleDefinition)
        {
            // Calls the executor directly instead of ExecuteRequestAndReturnResult, with the same
            // effect: Result is read only after Execute returns. The result maps each lifecycle
            // state to its list of ACEs.
            var request = new GetFileLifecycleStateACEsByStates(
                ConnectionManager.Instance.Connection, lifecycleDefinition);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// This method returns a dictionary of ACEs by state
        /// </summary>
        public static Dictionary<PsLifecycleState, List<Ace>>
            GetItemFileSecurityACLs(PsLifecycleDefinition lifecycleDefinition)
        {
            // Same execute-then-read pattern, here for the item file security ACLs kept per state
            // of the definition.
            var request = new GetLifecycleStateItemFileSecurityACLsFromDef(
                ConnectionManager.Instance.Connection, lifecycleDefinition);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// This method returns a dictionary of ACEs by state
        /// </summary>
        public static Dictionary<PsLifecycleState, List<Ace>>
            GetFolderFileSecurityACLs(PsLifecycleDefinition lifecycleDefinition)
        {
            // Same pattern, here for the folder file security ACLs kept per state of the
            // definition.
            var request = new GetLifecycleStateFolderFileSecurityACLsFromDef(
                ConnectionManager.Instance.Connection, lifecycleDefinition);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// Transitions carry LifecycleACE entries, a different type from the Ace lists that states
        /// use.
        /// </summary>
        public static List<LifecycleACE> GetFileLifecycleStateTransitionACEs(PsFileLifecycleStateTransition transition)
        {
            return ExecuteRequestAndReturnResult(new GetFileLifecycleStateTransitionACEs(
                ConnectionManager.Instance.Connection, transition));
        }

        /// <summary>
        /// No result is returned; GetFileLifecycleDefinitionDeleteRestrictions is a separate
        /// request that reports delete restrictions for a definition.
        /// </summary>
        public static void DeleteFileLifecycleDefinition(PsLifecycleDefinition lifecycleDefinition)
        {
            ExecuteRequest(new DeleteFileLifecycleDefinition(ConnectionManager.Instance.Connection, lifecycleDefinition));
        }

        /// <summary>
        /// The transition and its complete ACL are sent in one request.
        /// </summary>
        public static void UpdateLifecycleStateTransition(PsFileLifecycleStateTransition transition, List<LifecycleACE> acl)
        {
            ExecuteRequest(new UpdateFileLifecycleStateTransition(
                                ConnectionManager.Instance.Connection,
                                transition,
                                acl));
        }

        /// <summary>
        /// The definition built by the request is returned, and it is the value that
        /// AddFileLifecycleState then expects as its definition argument.
        /// </summary>
        public static PsLifecycleDefinition AddFileLifecycleDefinition(string displayName, string description, SysAclBeh systemAclBehavior)
        {
            return ExecuteRequestAndReturnResult(new AddFileLifecycleDefinition(
                ConnectionManager.Instance.Connection,
                displayName,
                description,
                systemAclBehavior));
        }

        /// <summary>
        /// The three ACE lists match the three kinds that GetStateBasedACLs,
        /// GetItemFileSecurityACLs and GetFolderFileSecurityACLs read back per state.
        /// </summary>
        public static PsLifecycleState AddFileLifecycleState(PsLifecycleDefinition definition,
            PsLifecycleState state,
            List<Ace> stateBasedACL,
            List<Ace> itemFileSecurityACL,
            List<Ace> folderFileSecurityACL)
        {
            return ExecuteRequestAndReturnResult(
                new AddFileLifecycleState(
                    ConnectionManager.Instance.Connection,
                    definition,
                    state,
                    stateBasedACL,
                    itemFileSecurityACL,
                    folderFileSecurityACL));
        }

        /// <summary>
        /// The transition argument is sent along with both end states, and the transition that
        /// comes back is the request's Result rather than the argument object.
        /// </summary>
        public static PsFileLifecycleStateTransition AddFileLifecycleStateTransition(PsLifecycleState fromState,
            PsLifecycleState toState,
            PsFileLifecycleStateTransition transition)
        {
            return ExecuteRequestAndReturnResult(
                new AddFileLifecycleStateTransition(
                    ConnectionManager.Instance.Connection,
                    fromState,
                    toState,
                    transition));
        }

        /// <summary>
        /// Sends the changed definition and reads no result.
        /// </summary>
        public static void UpdateFileLifecycleDefinition(PsLifecycleDefinition definition)
        {
            ExecuteRequest(new UpdateFileLifecycleDefinition(ConnectionManager.Instance.Connection, definition));
        }

        /// <summary>
        /// All listed states are deleted through a single request.
        /// </summary>
        public static void DeleteFileLifecycleStates(List<PsLifecycleState> states)
        {
            ExecuteRequest(new DeleteFileLifecycleStates(ConnectionManager.Instance.Connection, states));
        }

        /// <summary>
        /// Sends only the state; what the purge restriction does to existing history is decided by
        /// the request.
        /// </summary>
        public static void ApplyPurgeRestrictOptionToHistory(PsLifecycleState state)
        {
            ExecuteRequest(new ApplyPurgeRestrictOptionToHistory(ConnectionManager.Instance.Connection, state));
        }

        /// <summary>
        /// Takes the same three ACE lists as AddFileLifecycleState, but without a definition, since
        /// the state already exists.
        /// </summary>
        public static void UpdateFileLifecycleState(PsLifecycleState state, List<Ace> stateBasedACL, List<Ace> itemFileSecurityACL, List<Ace> folderFileSecurityACL)
        {
            ExecuteRequest(new UpdateFileLifecycleState(
                ConnectionManager.Instance.Connection, state, stateBasedACL, itemFileSecurityACL, folderFileSecurityACL));
        }

        /// <summary>
        /// Returns the restriction list that the request produces for the definition.
        /// </summary>
        public static List<BehaviorDeleteRestriction> GetFileLifecycleDefinitionDeleteRestrictions(
            PsLifecycleDefinition definition)
        {
            return ExecuteRequestAndReturnResult(new GetFileLifecycleDefinitionDeleteRestrictions(
                ConnectionManager.Instance.Connection, definition));
        }

        /// <summary>
        /// This method returns tip revision life cycle states assigned to the definition
        /// </summary>
        public static List<PsLifecycleState> GetTipRevisionLifecycleStatesByLifecycleDefinition(
                                                    PsLifecycleDefinition definition)
        {
            // The definition is passed as it is, and the list is the request's Result.
            return ExecuteRequestAndReturnResult(new GetTipRevisionLifecycleStatesByLifecycleDefinition(
                                                    ConnectionManager.Instance.Connection, definition));
        }



        /// <summary>
        /// Both the category list from before editing and the edited list are handed to the
        /// request; which differences it applies is decided there.
        /// </summary>
        public static void AssignLifecycleDefinitionToCategories(PsLifecycleDefinition lifecycleDefinition,
           List<EntityCategory> originalAssignedCategories,
           List<EntityCategory> assignedCategories)
        {
            ExecuteRequest(
                new AssignLifecycleDefinitionToCategories(
                    ConnectionManager.Instance.Connection,
                    lifecycleDefinition,
                    originalAssignedCategories,
                    assignedCategories));
        }

        /// <summary>
        /// The opposite direction of AssignLifecycleDefinitionToCategories: several definitions go
        /// to one category, together with the one that becomes its default.
        /// </summary>
        public static void AssignLifecycleDefinitionsToCategory(
           List<PsLifecycleDefinition> lifecycleDefinitions,
           Connectivity.Request.Foundation.Currency.LifecycleDefinition defaultDefinition,
           Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory category)
        {
            ExecuteRequest(new AssignLifecycleDefinitionsToCategory(ConnectionManager.Instance.Connection,
                lifecycleDefinitions, defaultDefinition, category));
        }

        /// <summary>
        /// Returns the association object built by the request for the given definition.
        /// </summary>
        public static CategoryAssociation GetCategoriesAssociatedWithLifecycle(
            PsLifecycleDefinition definition)
        {
            return ExecuteRequestAndReturnResult(
                new GetCategoriesAssociatedWithLifecycle(ConnectionManager.Instance.Connection,
                    definition));
        }

        #endregion Lifecycle Admin

        #region Request & Execute Extensions Methods

        /// <summary>
        /// Shared helper for the wrappers that return a value. It executes first and reads Result
        /// afterwards, so callers get whatever the executor left on the request.
        /// </summary>
        private static RequestResult_t ExecuteRequestAndReturnResult<RequestResult_t>(
                                                                   CommonRequest<RequestResult_t> request)
        {
            ExecuteRequest(request);
            return request.Result;
        }

        /// <summary>
        /// Every wrapper except the three ACL getters runs its request through this helper, so a
        /// change here reaches all of them.
        /// </summary>
        private static void ExecuteRequest(IRequest request)
        {
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
        }

        #endregion

        /// <summary>
        /// Additions and removals travel in one request, and the folders it returns are its Result.
        /// </summary>
        public static List<Connectivity.Services.Document.Folder> UpdateFolderPropertyDefinitions(List<Connectivity.Services.Document.Folder> folders,
                                                                                                   List<Connectivity.Request.Foundation.Currency.PropertyDefinition> propDefsToAdd,
                                                                                                   List<Connectivity.Request.Foundation.Currency.PropertyDefinition> propDefsToRemove)
        {
            return ExecuteRequestAndReturnResult(
                (new Connectivity.Request.DocumentPS.Requests.Folder.UpdateFolderPropertyDefinitions(
                        ConnectionManager.Instance.Connection, folders, propDefsToAdd, propDefsToRemove)));
        }

        /// <summary>
        /// The request type comes from the Connectivity.Request.Document namespace rather than
        /// DocumentPS; otherwise it mirrors the folder definition-change wrapper.
        /// </summary>
        public static IEnumerable<CustomEntity> UpdateCustomEntityLifeCycleDefinitionsRequestWrapper(
            IEnumerable<CustomEntity> customEntitiesChangedDefinition,
            IEnumerable<PsLifecycleDefinition> toDefinitions,
            IEnumerable<PsLifecycleState> toLifecycleStates,
            string comment)
        {
            return ExecuteRequestAndReturnResult(
                new Connectivity.Request.Document.Request.CustomEntity.UpdateCustomEntityLifeCycleDefinitions(
                    ConnectionManager.Instance.Connection,
                    customEntitiesChangedDefinition,
                    toDefinitions,
                    toLifecycleStates,
                    comment));
        }

        /// <summary>
        /// Custom entity version of the state-only change; like the folder variant it takes no
        /// change order id.
        /// </summary>
        public static IEnumerable<CustomEntity> UpdateCustomEntityLifecycleStatesRequestWrapper(
            IEnumerable<CustomEntity> customEntitiesOnlyChangedState,
            IEnumerable<PsLifecycleState> toLifecycleStates,
            string comment)
        {
            return ExecuteRequestAndReturnResult(
                new Connectivity.Request.Document.Request.CustomEntity.UpdateCustomEntityLifecycleStates(
                    ConnectionManager.Instance.Connection,
                    customEntitiesOnlyChangedState,
                    toLifecycleStates,
                    comment));
        }
    }
}
