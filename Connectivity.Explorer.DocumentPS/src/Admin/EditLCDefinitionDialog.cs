/*
 * Provides a modal dialog for creating, copying or editing a lifecycle definition: its name,
 * description, assigned categories and security behavior, plus its states, comments, ACLs, purge
 * options and transitions through an embedded detail control. Each edit is forwarded straight to
 * the EditLifecycleDefinition view model and usually enables the Apply button. Nothing reaches the
 * server until Apply, OK or a precheck prompt runs validation and then creates or updates the
 * definition. The view model is the shared state, and the detail control is bound to its Changed*
 * collections and repopulated from them after each successful apply. Handlers for the detail
 * control's events are attached during Load, not in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation.Controls;
using Connectivity.Explorer.DocumentPS.Admin.Controls;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Request.Foundation.Currency;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	public class EditLCDefinitionDialog : XtraExplorerDialog
	{
		#region Vars
		/// <summary>
		/// Holds every pending edit. Each handler writes into it, and the detail control reads its
		/// Changed* collections after PopulateDefinitionDetailControl binds them.
		/// </summary>
		EditLifecycleDefinition m_viewModel;
		/// <summary>
		/// Chosen by the caller. After the first successful create it becomes Edit, so later
		/// applies go through UpdateDefinition instead of creating another definition.
		/// </summary>
		DialogUsageOption m_dialogUsage;
		/// <summary>
		/// Set by PostApply and directly by the comment and transition handlers, and exposed
		/// through HasSaved. Nothing in this class sets it back to false.
		/// </summary>
		bool m_hasApply;
		/// <summary>
		/// Used only to look up which categories use this definition as their default. It stays
		/// null with the two-argument constructor, which yields an empty default-category set.
		/// </summary>
		LifecycleDefinition m_currentLifecycleDefinition;

		/// <summary>
		/// Built once in Initialize from three resource strings. Both the definition-name and
		/// state-name validators show it.
		/// </summary>
		string m_invalidCharacters = string.Empty;
		#endregion

		#region Construction
		public EditLCDefinitionDialog(EditLifecycleDefinition model, DialogUsageOption mode)
		{
			InitializeComponent();

			this.m_viewModel = model;
			this.m_dialogUsage = mode;
			// The purge restriction option is only offered in Edit mode.
			// CreateNewDefinition_PostCreation turns it on once a new definition exists.
			this.m_definitionDetailControl.PurgeRestrictionOptionEnabled = (m_dialogUsage == DialogUsageOption.Edit);

			WinFormsTheme.Instance.ApplyThemeToForm(this);
		}

		public EditLCDefinitionDialog(
			EditLifecycleDefinition model,
			DialogUsageOption mode,
			LifecycleDefinition currentLifecycleDefinition)
			: this(model, mode)
		{
			// The chained constructor has already run by this point, so the view model, mode and
			// purge setting are in place.
			this.m_currentLifecycleDefinition = currentLifecycleDefinition;
		}

		#endregion // Construction

		#region Properties

		/// <summary>
		/// True once any save or direct comment or transition change has happened, even if the
		/// dialog is later cancelled.
		/// </summary>
		public bool HasSaved
		{
			get { return m_hasApply; }
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Read once in Load. The state name is passed to SetFocusState, and the tab page is
		/// assigned to the detail control after it is populated.
		/// </summary>
		public string InitialSelectedState { get; set; }
		public ActiveTabPageEnum InitialActiveTabPage { get; set; }

		#endregion

		#region Private Methods

		/// <summary>
		/// Initializes dialog.
		/// </summary>
		private void Initialize()
		{
			// Called from Load. Every subscription uses +=, so a second call would attach each
			// handler twice and every edit would reach the view model twice.
			this.m_definitionDetailControl.OnDefaultStateChanged += OnDefaultStateChanged;
			this.m_definitionDetailControl.OnStateGeneralInfoModified += OnStateGeneralInfoModified;
			this.m_definitionDetailControl.OnUseStateBasedSecurity += OnUseStateBasedSecurity;
			this.m_definitionDetailControl.OnStateACEAdded += OnStateACEAdded;
			this.m_definitionDetailControl.OnStateACEEdited += OnStateACEEdited;
			this.m_definitionDetailControl.OnStateACERemoved += OnStateACERemoved;
			this.m_definitionDetailControl.OnSetStateCommentDefault += OnSetStateCommentDefault;
			this.m_definitionDetailControl.OnStateCommentAdded += OnStateCommentAdded;
			this.m_definitionDetailControl.OnStateCommentEdited += OnStateCommentEdited;
			this.m_definitionDetailControl.OnStateCommentRemoved += OnStateCommentRemoved;
			this.m_definitionDetailControl.OnPurgeOptionChanged += OnPurgeOptionChanged;
			this.m_definitionDetailControl.OnLCStateAdded += OnLCStateAdded;
			this.m_definitionDetailControl.OnLCStateRemoved += OnLCStateRemoved;
			this.m_definitionDetailControl.OnStateCommentAddedPreCheck += OnStateCommentAddedPreCheck;
			this.m_definitionDetailControl.OnTransitionEditPrecheck += OnTransitionEditPrecheck;
			this.m_definitionDetailControl.OnTransitionEdited += OnTransitionEdited;
			this.m_definitionDetailControl.OnUseItemFileSecurity += OnUseItemFileSecurity;
			this.m_definitionDetailControl.OnUseFolderFileSecurity += OnUseFolderFileSecurity;

			this.m_definitionDetailControl.OnStateReordered += OnStateReordered;

			m_invalidCharacters =
				Resource.ValidNameValue_Blank_InvalidChar + Environment.NewLine + Resource.ValidNameValue_NewValue +
				Environment.NewLine + Resource.ValidNameValue_Invalid;
		}


		/// <summary>
		/// Shows the error message box.
		/// </summary>
		/// <param name="strErrorMsg">The string error message.</param>
		/// <param name="strTitle">The string title.</param>
		private static DialogResult ShowErrorMessage(string strErrorMsg, string strTitle)
		{
			return Library.ShowError(strErrorMsg, strTitle);
		}

		/// <summary>
		/// Asks the yes no question.
		/// </summary>
		/// <param name="strQuestion">The question.</param>
		private static DialogResult AskYesNoQuestion(string strQuestion)
		{
			return Library.ShowMessage(strQuestion, Resource.promptDialogCaption, ButtonConfiguration.YesNo);
		}

		/// <summary>
		/// Sets the focus to definition name text box and highlights the contents.
		/// </summary>
		void SetFocusAndSelectDefinitionName()
		{
			this.m_txtDesName.Focus();
			this.m_txtDesName.Select(0, this.m_txtDesName.Text.Length);
		}

		/// <summary>
		/// Validates definition name is acceptable.
		/// Show message if not
		/// </summary>
		bool ValidateDefinitionName()
		{
			// Trimmed, so surrounding spaces neither fail validation nor affect the duplicate
			// check. m_txtDesName_TextChanged trims the same way before passing the name to the
			// view model.
			var name = m_txtDesName.Text.Trim();

			bool isValid = m_viewModel.IsDefinitionNameValid(name);

			if (!isValid)
			{
				// On failure the message is shown and the name is refocused with its text
				// selected. The caller's validation chain then stops at this step.
				ShowErrorMessage(m_invalidCharacters, Resource.InvalidValueTitle);
				SetFocusAndSelectDefinitionName();

				return false;
			}

			return true;
		}

		/// <summary>
		/// Validates that the definition name does not already exist.
		/// </summary>
		bool ValidateDefiniationNameIsNotDuplicate()
		{
			var name = m_txtDesName.Text.Trim();

			// Uses the same trimmed text as ValidateDefinitionName, and the rejected name is shown
			// in the message.
			bool isDuplicate = m_viewModel.IsDefinitionNameDuplicate(name);

			if (isDuplicate)
			{
				ShowErrorMessage(string.Format(Resource.ValidDefinitionName_duplicate, name), Resource.DuplicateNameTitle);
				SetFocusAndSelectDefinitionName();

				return false;
			}

			return true;
		}

		/// <summary>
		/// If the state General tab is active, sets focus to the Name text box
		/// </summary>
		void SetFocusToDetailControlNameTextBoxIfTabIsActive()
		{
			// The state name box is only focused when the General tab is active. On other tabs
			// only the message appears.
			if (m_definitionDetailControl.ActiveTabPage == ActiveTabPageEnum.GeneralTab)
			{
				m_definitionDetailControl.SetNameTextBoxFocusd();
			}
		}

		/// <summary>
		/// Validates that all state names are valid.
		/// If not, show message
		/// </summary>
		bool ValidateStateNames()
		{
			bool isValid = m_viewModel.AreStateNamesValid();

			if (!isValid)
			{
				ShowErrorMessage(m_invalidCharacters, Resource.InvalidValueTitle);
				SetFocusToDetailControlNameTextBoxIfTabIsActive();

				return false;
			}

			return true;
		}

		/// <summary>
		/// Validates that the state names are not duplicated.
		/// </summary>
		bool ValidateNoDuplicateStateNames()
		{
			string duplicateName;
			// The view model reports one duplicated name through the out parameter, and it is
			// formatted into the error message.
			bool hasDuplicates = m_viewModel.HasDuplicateStateNames(out duplicateName);

			if (hasDuplicates)
			{
				ShowErrorMessage(string.Format(Resource.ValidStateName_duplicate, duplicateName), Resource.DuplicateNameTitle);
				SetFocusToDetailControlNameTextBoxIfTabIsActive();

				return false;
			}

			return true;
		}

		/// <summary>
		/// Validates that the state security does not have any unassigned member invalid ACLs.
		/// </summary>
		bool ValidateStateACLs()
		{
			LifecycleState problemState;

			// Only one offending state comes back through the out parameter, so only that state
			// can be changed here.
			bool result = m_viewModel.AreStateACLsValid(out problemState);

			if (!result)
			{
				// Unlike the other validators, this one offers a way through. Answering Yes turns
				// off state-based security on the reported state and lets validation continue,
				// while No stops it.
				var res = AskYesNoQuestion(Resource.ValidNoneMembers);
				if (res == DialogResult.Yes)
				{
					problemState.UseStateBasedSecurity = false;
				}

				return (res == DialogResult.Yes);
			}

			return true;
		}

		/// <summary>
		/// Validates that the edited state configuration is correct.
		/// </summary>
		bool ValidateStateConfiguration()
		{
			bool result = m_viewModel.IsStateConfigurationCorrect();
			if (!result)
			{
				ShowErrorMessage(Resource.IncompleteLCDefWarning, Resource.IncompleteLCDefinitionTitle);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Validates that all states are acceptable.
		/// </summary>
		bool ValidateStates()
		{
			// When the Security tab is active the ACL check runs first, otherwise last among these
			// three. The first failing check decides which message the user sees. The
			// configuration check always runs after all three.
			if (m_definitionDetailControl.ActiveTabPage != ActiveTabPageEnum.SecurityTab)
			{
				if (!ValidateStateNames())
					return false;
				if (!ValidateNoDuplicateStateNames())
					return false;
				if (!ValidateStateACLs())
					return false;
			}
			else
			{
				if (!ValidateStateACLs())
					return false;
				if (!ValidateStateNames())
					return false;
				if (!ValidateNoDuplicateStateNames())
					return false;
			}

			if (!ValidateStateConfiguration())
				return false;

			return true;
		}

		/// <summary>
		/// Validates the definition and its states.
		/// </summary>
		bool ValidateDefinitionAndState()
		{
			// The order is name validity, then name uniqueness, then the states. Each step returns
			// at its first failure, so at most one error message appears per attempt.
			if (!ValidateDefinitionName())
				return false;
			if (!ValidateDefiniationNameIsNotDuplicate())
				return false;
			if (!ValidateStates())
				return false;

			return true;
		}

		/// <summary>
		/// Enable or Disable the apply button based on boolean input.
		/// </summary>
		/// <param name="hasChanges">enable or disable</param>
		void SetApplyButtonEnable(bool hasChanges)
		{
			m_applyButton.Enabled = hasChanges;
		}

		/// <summary>
		/// Shows LC Definition PreCheck Warning Message and saves changes if "OK" is clicked.
		/// </summary>
		/// <returns>true if "OK" is clicked to save changes, false otherwise</returns>
		private bool ShowPreCheckWarningAndSaveChanges()
		{
			// The && short-circuits, so ApplyChangesAndRefresh runs only after OK. The result is
			// true only when the user chose OK and the save and refresh succeeded.
			return (Library.ShowMessage(Resource.WaringChangesToLC, Resource.WaringChangesToLCTitle,
					   ButtonConfiguration.OkCancel) == DialogResult.OK) && ApplyChangesAndRefresh();
		}

		/// <summary>
		/// Applies changes and refreshes the dialog to display updated content.
		/// </summary>
		bool ApplyChangesAndRefresh()
		{
			try
			{
				// Captured before saving so the same state can be refocused after Populate
				// rebuilds the control's contents.
				var stateName = m_definitionDetailControl.CurrentEditState.DisplayName;

				if (DoApplyAndSaveChanges())
				{
					// The focused-state event is switched off while the control is rebuilt, then
					// switched back on before SetFocusState. This keeps the rebuild itself from
					// raising state-focus changes.
					m_definitionDetailControl.EnableFocusedStateChangedEvent = false;

					PopulateDefinitionDetailControl();

					m_definitionDetailControl.EnableFocusedStateChangedEvent = true;

					m_definitionDetailControl.SetFocusState(stateName);

					return true;
				}
			}
			catch (VaultServiceErrorException e)
			{
				Library.ShowError(e);

				// Fatal error, close X exiting screen
				if (e.ErrorCode == 303)
				{
					DialogResult = DialogResult.Cancel;
					Dispose();
				}

				m_definitionDetailControl.EnableFocusedStateChangedEvent = true;

				PopulateDefinitionDetailControl();
				// Existing nodes are removed before PopulateCategoryCheckBox adds the classes and
				// categories again.
				m_categoryCheckedComboBox.Nodes.Clear();
				PopulateCategoryCheckBox();
			}
			// Reached when validation failed or a service error was caught.
			return false;
		}

		/// <summary>
		/// Populates definition detail control with Lifecycle Definition and its corresponding states.
		/// </summary>
		private void PopulateDefinitionDetailControl()
		{
			// Binds the control to the view model's current collections. Populate must come after
			// all four assignments so it renders the new data.
			m_definitionDetailControl.EditDefinition = m_viewModel.ChangedDefinition;
			m_definitionDetailControl.EditStateBasedACLDictionary = m_viewModel.ChangedStateBasedACLs;
			m_definitionDetailControl.ItemFileSecurityACLDictionary = m_viewModel.ChangedItemFileSecurityStatesACLs;
			m_definitionDetailControl.FolderFileSecurityACLDictionary = m_viewModel.ChangedFolderFileSecurityStatesACLs;

			m_definitionDetailControl.Populate();
		}

		/// <summary>
		/// The categories assigned as default categories to the given lifecycle definition
		/// </summary>
		private IEnumerable<EntityCategory> GetAssignedAsDefaultCategories()
		{
			// Default categories exist only for a definition passed to the three-argument
			// constructor. Otherwise the combo box gets no defaults.
			if (m_currentLifecycleDefinition != null)
			{
				return m_viewModel.GetAssignedAsDefaultCategories(m_currentLifecycleDefinition);
			}
			else
			{
				return Enumerable.Empty<EntityCategory>();
			}

		}

		private IEnumerable<EntityCategory> GetAssignedCategories()
		{
			// A null list from the view model is treated as no assigned categories.
			return m_viewModel.OriginalAssignedCategories ?? Enumerable.Empty<EntityCategory>();
		}

		/// <summary>
		/// Populates the category combo box.
		/// </summary>
		private void PopulateCategoryCheckBox()
		{
			var categories = GetAssignedAsDefaultCategories();
			var assignedCategories = GetAssignedCategories();

			// For each entity class its categories are sorted by name, and the assigned ones are
			// filtered to that class; the default set is passed whole. For example, a class with
			// categories B and A is added as A, B.
			var groupedCategories = m_viewModel.GetAllCategoriesSupportingLifecylesGroupedByEntityClass();

			foreach(var grouping in groupedCategories)
			{
				var entityClass = grouping.Key;
				var sortedCategoriesInClass = grouping.OrderBy(c => c.Name);
				var assignedCategoriesForClass = assignedCategories.Where(ac => ac.AssociatedEntityClass.Equals(entityClass));

				m_categoryCheckedComboBox.AddClassWithChildCategories(entityClass, sortedCategoriesInClass, assignedCategoriesForClass, categories);
			}

			m_categoryCheckedComboBox.ExpandAll();
		}

		private void PrepareHelpKeyword()
		{
			// Any other mode keeps the keyword set in InitializeComponent. This runs only during
			// Load, so switching to Edit after a create does not change the keyword.
			switch (m_dialogUsage)
			{
				case DialogUsageOption.Edit:
					this.HelpKeyword = "ID_life_editLifecycleDefinition.htm";
					break;
				case DialogUsageOption.Create:
					this.HelpKeyword = "ID_LifecycleDefNew.htm";
					break;
				case DialogUsageOption.Copy:
					this.HelpKeyword = "ID_LifecycleDefCopy.htm";
					break;
			}
		}

		bool DoApplyAndSaveChanges()
		{
			// Validation runs before anything is sent. The definition is then saved, and only
			// afterwards are the categories assigned.
			if (ValidateDefinitionAndState())
			{
				ApplyChanges();
				AssignCategories();

				return true;
			}
			else
				return false;
		}

		void AssignCategories()
		{
			// The list is replaced rather than merged. It is cleared and refilled with whatever is
			// checked now, so unchecking a category drops it from the assignment.
			m_viewModel.ChangedAssignedCategories.Clear();
			var checkedCategories = m_categoryCheckedComboBox.GetCheckedCategories();
			m_viewModel.ChangedAssignedCategories.AddRange(checkedCategories);

			m_viewModel.AssignCategoriesToLifecycleDefinition();

			// The view model may record states that could not be deleted; if any are recorded they
			// are shown after the assignment.
			if (m_viewModel.StateDeleteRestrictionDict.Count > 0)
			{
				ShowStateDeleteRestrictions(m_viewModel);
			}
		}

		/// <summary>
		/// Applies changes from the dialog to the model.
		/// </summary>
		void ApplyChanges()
		{
			// Copy and Create both take the creation path. Only Edit updates in place, and other
			// values do nothing.
			if (m_dialogUsage == DialogUsageOption.Copy || m_dialogUsage == DialogUsageOption.Create)
			{
				CreateNewDefinition();
			}
			else if (m_dialogUsage == DialogUsageOption.Edit)
			{
				UpdateDefinition();
			}
		}

		/// <summary>
		/// Perform post-apply actions.
		/// </summary>
		void PostApply()
		{
			// Apply is disabled until the next edit handler enables it again. m_btnOk_Click relies
			// on this to close without saving when nothing is pending.
			m_hasApply = true;
			SetApplyButtonEnable(false);
		}

		/// <summary>
		/// Updates an existing definition.
		/// </summary>
		private void UpdateDefinition()
		{
			m_viewModel.UpdateDefinitionAndStates();

			PostApply();
		}

		void CreateNewDefinition_PostCreation()
		{
			PostApply();

			// From now on ApplyChanges updates the new definition, and the purge option becomes
			// available as it is in Edit mode.
			m_dialogUsage = DialogUsageOption.Edit;
			m_definitionDetailControl.PurgeRestrictionOptionEnabled = true;
		}

		/// <summary>
		/// Creates a new definition.
		/// </summary>
		private void CreateNewDefinition()
		{
			// Clears the original assigned categories before the new definition is created.
			this.m_viewModel.OriginalAssignedCategories.Clear();
			// Remembered so that, if creation throws, the code can tell whether a new Id was
			// assigned before the failure.
			var previousDefinitionId = m_viewModel.ChangedDefinition.Id;
			try
			{
				m_viewModel.NewDefinitionAndStates();

				CreateNewDefinition_PostCreation();
			}
			catch (Exception e)
			{
				// if definition was created, update the dialog
				if (m_viewModel.ChangedDefinition.Id > 0 && m_viewModel.ChangedDefinition.Id != previousDefinitionId)
				{
					// For example, with a previous Id of 0 and an Id of 57 after the partial
					// create, the dialog still switches to Edit before the exception is rethrown.
					// If the Id is unchanged or not positive, the mode stays as it was.
					CreateNewDefinition_PostCreation();
				}
				throw e;
			}
		}

		private void ShowStateDeleteRestrictions(EditLifecycleDefinition model)
		{
			if (model.StateDeleteRestrictionDict.Count <= 0)
				return;

			// Builds one name and reason pair per restricted state, in dictionary key order, for
			// the restrictions dialog.
			ArrayList errorNameReasonList = new ArrayList();
			foreach (string stateName in model.StateDeleteRestrictionDict.Keys)
			{
				errorNameReasonList.Add(new RestrictionsDialog.RestrictionReasonPair(stateName, model.StateDeleteRestrictionDict[stateName]));
			}

			// The dialog is shown modally with only OK and is disposed when closed.
			using (var restrictionDlg = new RestrictionsDialog(errorNameReasonList))
			{
				restrictionDlg.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
				restrictionDlg.Type = RestrictionsDialog.DialogType.LCWarning;
				restrictionDlg.ShowDetails = true;
				restrictionDlg.ItemsDisplay = true;
				restrictionDlg.SetMessagesExplicit(
					Resource.LCDefDeleteRestrictionTitleString,
					Resource.LCStatesDeleteRestrictionInfoText,
					string.Empty,
					Resource.LCDefDeleteErrorListText);

				restrictionDlg.ShowDialog();
			}
		}

		#endregion Private Methods

		#region Control Events
		/// <summary>
		/// Lifecycle Definition Dialog Load Event.
		/// </summary>
		private void EditLCDefinitionDialog_Load(object sender, EventArgs e)
		{
			// Categories are populated before EditValueChanged is subscribed, and the security
			// index is set before SelectedIndexChanged is subscribed. Initial filling therefore
			// neither enables Apply nor runs the security handler.
			Initialize();
			PopulateCategoryCheckBox();

			m_categoryCheckedComboBox.EditValueChanged += m_categoryCheckedComboBox_EditValueChanged;

			// Index 0 maps to ReplaceFolderAclWithInitialSysAclForFile. Index 1 is chosen for any
			// other behavior value.
			if (m_viewModel.ChangedDefinition.SystemAclBehavior == SysAclBeh.ReplaceFolderAclWithInitialSysAclForFile)
			{
				m_securityComboBox.SelectedIndex = 0;
			}
			else
				m_securityComboBox.SelectedIndex = 1;

			m_securityComboBox.SelectedIndexChanged += m_securityComboBox_SelectedIndexChanged;

			if (m_viewModel.ChangedDefinition != null)
			{

				this.Text = string.Format(Resource.EditLCDefinitionDialog_Caption, m_viewModel.ChangedDefinition.DisplayName);

				// MaxLength is 255 from InitializeComponent. A longer name is truncated in the
				// model itself, so a 300-character name keeps its first 255 characters.
				if (this.m_viewModel.ChangedDefinition.DisplayName.Length > m_txtDesName.Properties.MaxLength)
				{
					m_viewModel.ChangedDefinition.DisplayName = m_viewModel.ChangedDefinition.DisplayName.Substring(0, m_txtDesName.Properties.MaxLength);
				}
				// Setting Text raises m_txtDesName_TextChanged, which writes the name back and
				// enables Apply. That is why Edit mode disables Apply again below.
				m_txtDesName.Text = m_viewModel.ChangedDefinition.DisplayName;
				m_txtDescription.Text = m_viewModel.ChangedDefinition.Description;

			}
			this.m_txtDesName.Focus();
			this.m_txtDesName.SelectAll();

			if (m_dialogUsage == DialogUsageOption.Edit)
			{
				SetApplyButtonEnable(false);
			}

			// Same binding as PopulateDefinitionDetailControl, plus SetStateInfoAdditions for
			// states added in this session.
			this.m_definitionDetailControl.EditDefinition = this.m_viewModel.ChangedDefinition;
			this.m_definitionDetailControl.EditStateBasedACLDictionary = this.m_viewModel.ChangedStateBasedACLs;
			this.m_definitionDetailControl.ItemFileSecurityACLDictionary = this.m_viewModel.ChangedItemFileSecurityStatesACLs;
			this.m_definitionDetailControl.FolderFileSecurityACLDictionary = this.m_viewModel.ChangedFolderFileSecurityStatesACLs;

			this.m_definitionDetailControl.Populate();
			this.m_definitionDetailControl.SetStateInfoAdditions(m_viewModel.AllAddedStates);

			// The event is enabled before the initial state is focused, so focusing that state can
			// raise it.
			this.m_definitionDetailControl.EnableFocusedStateChangedEvent = true;
			this.m_definitionDetailControl.SetFocusState(InitialSelectedState);
			this.m_definitionDetailControl.ActiveTabPage = InitialActiveTabPage;

			PrepareHelpKeyword();
		}

		private void m_categoryCheckedComboBox_EditValueChanged(object sender, EventArgs e)
		{
			SetApplyButtonEnable(true);
		}

		/// <summary>
		/// Event handler for when the security drop down selection changes.
		/// </summary>
		private void m_securityComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Returns when the selection already matches the model's behavior, so nothing is
			// written and Apply stays as it is.
			if ((m_securityComboBox.SelectedIndex == 0 && (m_viewModel.ChangedDefinition.SystemAclBehavior == SysAclBeh.ReplaceFolderAclWithInitialSysAclForFile)) ||
				 m_securityComboBox.SelectedIndex == 1 && (m_viewModel.ChangedDefinition.SystemAclBehavior == SysAclBeh.StateSetsFolderSecurity))
				return;

			// we are in edit mode, now changing from inherited file security back to non inherited security
			if (m_dialogUsage == DialogUsageOption.Edit &&
				m_viewModel.OriginalDefinition.SystemAclBehavior == m_viewModel.ChangedDefinition.SystemAclBehavior &&
				Library.GetAnswer(PromptIds.ChangeDefinitionSecurityPrompt) == PromptAnswer.YES)
			{
				// Detached while the index is reset programmatically so this handler does not run
				// again for that change.
				m_securityComboBox.SelectedIndexChanged -= m_securityComboBox_SelectedIndexChanged;
				{
					if (m_viewModel.OriginalDefinition.SystemAclBehavior == SysAclBeh.ReplaceFolderAclWithInitialSysAclForFile)
					{
						m_securityComboBox.SelectedIndex = 0;
					}
					else
						m_securityComboBox.SelectedIndex = 1;
				}
				m_securityComboBox.SelectedIndexChanged += m_securityComboBox_SelectedIndexChanged;

				return;
			}

			// Records the new behavior using the same index mapping as Load: 0 to replace, 1 to
			// state-set folder security.
			if (m_securityComboBox.SelectedIndex == 0)
				m_viewModel.ChangedDefinition.SystemAclBehavior = SysAclBeh.ReplaceFolderAclWithInitialSysAclForFile;
			else
				m_viewModel.ChangedDefinition.SystemAclBehavior = SysAclBeh.StateSetsFolderSecurity;
			SetApplyButtonEnable(true);
		}

		/// <summary>
		/// Event handler for when the definition name gets changed.
		/// </summary>
		private void m_txtDesName_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// The caption follows the name as typed, trimmed. Errors from the view model are
				// shown without closing the dialog.
				this.Text = string.Format(Resource.EditLCDefinitionDialog_Caption, this.m_txtDesName.Text.Trim());

				this.m_viewModel.ChangeDefinitionDisplayName(m_txtDesName.Text.Trim());

				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		/// <summary>
		/// Event handler for when the definition description gets changed.
		/// </summary>
		private void m_txtDescription_TextChanged(object sender, EventArgs e)
		{
			try
			{
				this.m_viewModel.ChangeDefinitionDescription(m_txtDescription.Text.Trim());

				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		/// <summary>
		/// Event handler for the OK button.
		/// </summary>
		private void m_btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				// A disabled Apply button means nothing is pending, so OK closes directly.
				// Otherwise the dialog closes only after validation and save succeed; a failed
				// validation leaves it open. Any exception shows the error and closes with Cancel.
				if (m_applyButton.Enabled)
				{
					if (DoApplyAndSaveChanges())
					{
						DialogResult = DialogResult.OK;
					}
				}
				else
					DialogResult = DialogResult.OK;
			}
			catch (Exception err)
			{
				Library.ShowError(err);
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Event handler for the Apply button.
		/// </summary>
		private void m_applyButton_Click(object sender, EventArgs e)
		{
			ApplyChangesAndRefresh();
		}

		/// <summary>
		/// Event handler for the help(button) button.
		/// </summary>
		private void m_btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}
		#endregion // Control Events

		#region DefinitionDetailControl Events
		private void OnDefaultStateChanged(object sender, StateSelectedEventArgs args)
		{
			try
			{
				// Marks the chosen state as the default by its Id. The button is only enabled if
				// the view model does not throw.
				this.m_viewModel.SetStateAsDefault(args.SelectedState.Id);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		void OnStateReordered(object sender, StateSelectedEventArgs args)
		{
			try
			{
				// Swaps the position of the selected state with the state whose Id the event
				// supplies.
				this.m_viewModel.SwapOrder(args.SelectedState.Id, args.IdToSwapOrderWith);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnStateCommentRemoved(object sender, RemoveCommentEventArgs args)
		{
			try
			{
				// The new comment list is read from the sending comment tab, so other senders are
				// ignored.
				CommentTabControl cmtControl = sender as CommentTabControl;

				if (m_definitionDetailControl == null || m_definitionDetailControl.CurrentEditState == null || cmtControl == null)
					return;

				this.m_viewModel.RemoveOrChangeDefaultComment(this.m_definitionDetailControl.CurrentEditState.Id, cmtControl.NewCommentList);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnStateCommentEdited(object sender, EditCommentEventArgs args)
		{
			try
			{
				if (sender is CommentTabControl)
				{
					// Comment edits set m_hasApply directly instead of enabling Apply. On failure
					// the control's list is reset from the current state's comments.
					this.m_viewModel.UpdateComment(m_definitionDetailControl.CurrentEditState.Id, args.OldComment, args.NewComment, args.IsDefault);
					m_hasApply = true;
				}
			}
			catch (Exception err)
			{
				Library.ShowError(err);
				(sender as CommentTabControl).CommentList = m_definitionDetailControl.CurrentEditState.Comments;
			}
		}

		private void OnStateCommentAddedPreCheck(object sender, PreCheckEventArgs e)
		{
			// In Create or Copy mode, or in Edit mode when the current state's Id is negative, the
			// user is warned and everything is saved first. Cancelling or a failed save sets
			// Restricted. A successful save in Create or Copy switches to Edit, so later prechecks
			// only apply to negative Ids.
			if (((m_dialogUsage == DialogUsageOption.Edit) &&
				(m_definitionDetailControl.CurrentEditState.Id < 0)) ||
				(m_dialogUsage == DialogUsageOption.Create) ||
				(m_dialogUsage == DialogUsageOption.Copy))
			{
				if (!ShowPreCheckWarningAndSaveChanges())
				{
					e.Restricted = true;
				}
			}
		}

		private void OnStateCommentAdded(object sender, AddCommentEventArgs args)
		{
			CommentTabControl cmtControl = sender as CommentTabControl;

			try
			{
				if (m_definitionDetailControl == null || m_definitionDetailControl.CurrentEditState == null || cmtControl == null)
					return;

				// The comment is added to the current state by Id. On failure the control's list
				// is restored from the state's comments.
				this.m_viewModel.AddComment(m_definitionDetailControl.CurrentEditState.Id, args.AddedComment);

				m_hasApply = true;
			}
			catch (Exception err)
			{
				Library.ShowError(err);
				cmtControl.CommentList = m_definitionDetailControl.CurrentEditState.Comments;

			}
		}

		private void OnSetStateCommentDefault(object sender, SetDefaultCommentEventArgs args)
		{
			try
			{
				CommentTabControl cmtControl = sender as CommentTabControl;

				if (m_definitionDetailControl == null || m_definitionDetailControl.CurrentEditState == null || cmtControl == null)
					return;

				this.m_viewModel.RemoveOrChangeDefaultComment(m_definitionDetailControl.CurrentEditState.Id, cmtControl.NewCommentList);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnStateACERemoved(object sender, StateACERemoveEventArgs args)
		{
			try
			{
				// A removal is passed as an empty added list, with the event's NewStateACEs as the
				// removed list.
				var addedAces = new List<Ace>();
				var removedAces = args.NewStateACEs;
				if (addedAces == null || removedAces == null)
					return;

				this.m_viewModel.AddOrRemoveUserForState(m_definitionDetailControl.CurrentEditState.Id, addedAces, removedAces);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnStateACEEdited(object sender, StateACEEditedEventArgs args)
		{
			try
			{
				var modifiedAces = args.CurrentStateACE;
				if (m_definitionDetailControl == null || m_definitionDetailControl.CurrentEditState == null || modifiedAces == null)
					return;

				// The modified entries from the event are applied to the current state.
				this.m_viewModel.ChangeUserPermission(this.m_definitionDetailControl.CurrentEditState.Id, modifiedAces);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnStateACEAdded(object sender, StateACEAddEventArgs args)
		{
			try
			{
				// Both lists must be present; the view model receives the added and removed
				// entries together.
				var addedAces = args.AddedStateACEs;
				var removedAces = args.RemovedStateACEs;
				if (addedAces == null || removedAces == null)
					return;

				this.m_viewModel.AddOrRemoveUserForState(m_definitionDetailControl.CurrentEditState.Id, addedAces, removedAces);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnUseStateBasedSecurity(object sender, EventArgs args)
		{
			try
			{
				if (m_definitionDetailControl == null || m_definitionDetailControl.CurrentEditState == null)
					return;

				// The sender is the check box, and its value is inverted: a checked box passes
				// false, meaning state-based security is in use.
				bool noStateBasedSecurity = !((sender as DevExpress.XtraEditors.CheckEdit).Checked);

				this.m_viewModel.ChangeUserStateBasedSecurity(this.m_definitionDetailControl.CurrentEditState.Id, noStateBasedSecurity);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnUseItemFileSecurity(object sender, ItemFileSecurityEventArgs args)
		{
			try
			{
				if (m_definitionDetailControl == null || m_definitionDetailControl.CurrentEditState == null)
					return;

				// Item file security and folder file security are each passed with the ACL that
				// comes with the event.
				m_viewModel.ChangeItemFileSecurity(this.m_definitionDetailControl.CurrentEditState.Id, args.ItemFileSecurity, args.ACL);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnUseFolderFileSecurity(object sender, FolderFileSecurityEventArgs args)
		{
			try
			{
				if (m_definitionDetailControl == null || m_definitionDetailControl.CurrentEditState == null)
					return;

				m_viewModel.ChangeFolderFileSecurity(this.m_definitionDetailControl.CurrentEditState.Id,
				args.FolderFileSecurity, args.ACL);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnStateGeneralInfoModified(object sender, StateInfoModifyEventArgs args)
		{
			try
			{
				var state = args.StateHelper;
				if (state != null)
				{
					// Name, description and color for the state named in the event are written
					// together. The state-name checks in ValidateStates check names later, on
					// save.
					m_viewModel.ChangeStateInformation(state.StateId, state.StateName, state.StateDescription, state.StateColor);
					SetApplyButtonEnable(true);
				}
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnPurgeOptionChanged(object sender, PurgeOptionChangedEventArgs args)
		{
			try
			{
				if (m_definitionDetailControl == null || m_definitionDetailControl.CurrentEditState == null)
					return;

				// Uses the StateId from the event rather than the current edit state. The current
				// state is only checked for null.
				this.m_viewModel.ChangePurgeOption(args.StateId, args.IsReleasedState, args.IsObsoleteState, args.RestrictPurgeOption, args.IsIncludeExistingFileVer);
				SetApplyButtonEnable(true);
			}
			catch (Exception err)
			{
				Library.ShowError(err);
			}
		}

		private void OnLCStateRemoved(object sender, StateSelectedEventArgs args)
		{
			var stateToBeRemoved = args.SelectedState;
			if (stateToBeRemoved != null)
			{
				// A state added in this session is removed from the view model outright. An
				// existing state is marked in the control and queued in AllRemovedStates for the
				// next save.
				if (m_viewModel.AllAddedStates.Contains(stateToBeRemoved))
				{
					m_viewModel.RemoveState(stateToBeRemoved);
				}
				else
				{
					m_definitionDetailControl.UpdateDefinitionDetailControlStatus(stateToBeRemoved, false);
					m_viewModel.AllRemovedStates.Add(stateToBeRemoved);
				}
				this.SetApplyButtonEnable(true);
			}
		}

		private void OnLCStateAdded(object sender, StateSelectedEventArgs args)
		{
			// The name field is prefilled with a name from BuildNewStateName; the description
			// starts empty. The state is only added if the user confirms with OK.
			using(var stateDialog = new NewLCStateDialog(m_viewModel.BuildNewStateName(), string.Empty))
			{
				if (stateDialog.ShowDialog() == DialogResult.OK)
				{
					var addedState = m_viewModel.AddState(stateDialog.StateName, stateDialog.StateDiscription, stateDialog.StateColor);
					m_definitionDetailControl.UpdateDefinitionDetailControlStatus(addedState, true);
					this.SetApplyButtonEnable(true);
				}
			}
		}

		private void OnTransitionEditPrecheck(object sender, PreCheckEventArgs e)
		{
			// Same rule as the comment precheck, but in Edit mode it triggers when either end of
			// the transition has a negative Id.
			if (((m_dialogUsage == DialogUsageOption.Edit) &&
				((e.FromStateId < 0) || (e.ToStateId < 0))) ||
				(m_dialogUsage == DialogUsageOption.Create) ||
				(m_dialogUsage == DialogUsageOption.Copy))
			{
				if (!ShowPreCheckWarningAndSaveChanges())
				{
					e.Restricted = true;
				}
			}
		}

		private void OnTransitionEdited(object sender, SelectedTransitionArgs e)
		{
			if (e == null)
				return;

			// Like comment edits, this sets m_hasApply directly instead of enabling Apply.
			m_viewModel.UpdateEditedTransition(e.SelectedTransition);
			m_hasApply = true;
		}

		#endregion // DefinitionDetailControl Events

		private void EditLCDefinitionDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs on every close, whatever the dialog result, so unsaved state properties are
			// cleared even after Cancel.
			m_viewModel.ClearUnsavedStatesProps();
		}

		#region Designer

		private IContainer components;
		private System.Windows.Forms.Label m_lblName;
		private System.Windows.Forms.Label m_lblDesctiption;
		private DevExpress.XtraEditors.TextEdit m_txtDesName;
		private DevExpress.XtraEditors.SimpleButton m_btnOk;
		private DevExpress.XtraEditors.SimpleButton m_btnCancel;
		private DevExpress.XtraEditors.SimpleButton m_btnHelp;
		private DefinitionDetailControl m_definitionDetailControl;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private System.Windows.Forms.Panel m_namePanel;
		private System.Windows.Forms.Panel m_desPanel;
		private System.Windows.Forms.Panel m_categoryPanel;
		private System.Windows.Forms.Label m_categoryLabel;
		private DevExpress.XtraEditors.SimpleButton m_applyButton;
		private CategoryCheckedTreeComboBox m_categoryCheckedComboBox;
		private DevExpress.XtraEditors.MemoEdit m_txtDescription;
		private System.Windows.Forms.Panel m_securityPanel;
		private System.Windows.Forms.Label m_securityLabel;
		private WhiteComboBox m_securityComboBox;

		/// <summary>
		/// Disposes the container's components, then lets the base form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and sets MaxLength 255 for the name and description. It loads the
		/// two security choices from resources and wires the text, button, Load and FormClosed
		/// handlers. The detail control's own events are wired later, in Initialize.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EditLCDefinitionDialog));
			this.m_lblName = new System.Windows.Forms.Label();
			this.m_lblDesctiption = new System.Windows.Forms.Label();
			this.m_txtDesName = new DevExpress.XtraEditors.TextEdit();
			this.m_btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_namePanel = new System.Windows.Forms.Panel();
			this.m_desPanel = new System.Windows.Forms.Panel();
			this.m_txtDescription = new DevExpress.XtraEditors.MemoEdit();
			this.m_categoryPanel = new System.Windows.Forms.Panel();
			this.m_categoryCheckedComboBox = new CategoryCheckedTreeComboBox();
			this.m_categoryLabel = new System.Windows.Forms.Label();
			this.m_securityPanel = new System.Windows.Forms.Panel();
			this.m_securityComboBox = new WhiteComboBox();
			this.m_securityLabel = new System.Windows.Forms.Label();
			this.m_applyButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_definitionDetailControl = new DefinitionDetailControl();
			((ISupportInitialize)(this.m_txtDesName.Properties)).BeginInit();
			this.m_tableLayoutPanel.SuspendLayout();
			this.m_namePanel.SuspendLayout();
			this.m_desPanel.SuspendLayout();
			((ISupportInitialize)(this.m_txtDescription.Properties)).BeginInit();
			this.m_categoryPanel.SuspendLayout();
			((ISupportInitialize)(this.m_categoryCheckedComboBox.Properties)).BeginInit();
			this.m_securityPanel.SuspendLayout();
			((ISupportInitialize)(this.m_securityComboBox.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lblName
			// 
			resources.ApplyResources(this.m_lblName, "m_lblName");
			this.m_lblName.Name = "m_lblName";
			this.m_helpProviderDialog.SetShowHelp(this.m_lblName, ((bool)(resources.GetObject("m_lblName.ShowHelp"))));
			// 
			// m_lblDesctiption
			// 
			resources.ApplyResources(this.m_lblDesctiption, "m_lblDesctiption");
			this.m_lblDesctiption.Name = "m_lblDesctiption";
			this.m_helpProviderDialog.SetShowHelp(this.m_lblDesctiption, ((bool)(resources.GetObject("m_lblDesctiption.ShowHelp"))));
			// 
			// m_txtDesName
			// 
			resources.ApplyResources(this.m_txtDesName, "m_txtDesName");
			this.m_txtDesName.Name = "m_txtDesName";
			this.m_txtDesName.Properties.MaxLength = 255;
			this.m_helpProviderDialog.SetShowHelp(this.m_txtDesName, ((bool)(resources.GetObject("m_txtDesName.ShowHelp"))));
			this.m_txtDesName.TextChanged += new EventHandler(this.m_txtDesName_TextChanged);
			// 
			// m_btnOk
			// 
			resources.ApplyResources(this.m_btnOk, "m_btnOk");
			this.m_btnOk.Name = "m_btnOk";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnOk, ((bool)(resources.GetObject("m_btnOk.ShowHelp"))));
			this.m_btnOk.Click += new EventHandler(this.m_btnOk_Click);
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.DialogResult = DialogResult.Cancel;
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
			// 
			// m_btnHelp
			// 
			resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
			this.m_btnHelp.Name = "m_btnHelp";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
			this.m_btnHelp.Click += new EventHandler(this.m_btnHelp_Click);
			// 
			// m_tableLayoutPanel
			// 
			resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
			this.m_tableLayoutPanel.Controls.Add(this.m_namePanel, 0, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_desPanel, 1, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_categoryPanel, 0, 1);
			this.m_tableLayoutPanel.Controls.Add(this.m_securityPanel, 0, 2);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			this.m_helpProviderDialog.SetShowHelp(this.m_tableLayoutPanel, ((bool)(resources.GetObject("m_tableLayoutPanel.ShowHelp"))));
			// 
			// m_namePanel
			// 
			this.m_namePanel.Controls.Add(this.m_lblName);
			this.m_namePanel.Controls.Add(this.m_txtDesName);
			resources.ApplyResources(this.m_namePanel, "m_namePanel");
			this.m_namePanel.Name = "m_namePanel";
			this.m_helpProviderDialog.SetShowHelp(this.m_namePanel, ((bool)(resources.GetObject("m_namePanel.ShowHelp"))));
			// 
			// m_desPanel
			// 
			this.m_desPanel.Controls.Add(this.m_txtDescription);
			this.m_desPanel.Controls.Add(this.m_lblDesctiption);
			resources.ApplyResources(this.m_desPanel, "m_desPanel");
			this.m_desPanel.Name = "m_desPanel";
			this.m_tableLayoutPanel.SetRowSpan(this.m_desPanel, 3);
			this.m_helpProviderDialog.SetShowHelp(this.m_desPanel, ((bool)(resources.GetObject("m_desPanel.ShowHelp"))));
			// 
			// m_txtDescription
			// 
			resources.ApplyResources(this.m_txtDescription, "m_txtDescription");
			this.m_txtDescription.Name = "m_txtDescription";
			this.m_txtDescription.Properties.MaxLength = 255;
			this.m_txtDescription.Properties.ScrollBars = ScrollBars.None;
			this.m_helpProviderDialog.SetShowHelp(this.m_txtDescription, ((bool)(resources.GetObject("m_txtDescription.ShowHelp"))));
			this.m_txtDescription.TextChanged += new EventHandler(this.m_txtDescription_TextChanged);
			// 
			// m_categoryPanel
			// 
			this.m_categoryPanel.Controls.Add(this.m_categoryCheckedComboBox);
			this.m_categoryPanel.Controls.Add(this.m_categoryLabel);
			resources.ApplyResources(this.m_categoryPanel, "m_categoryPanel");
			this.m_categoryPanel.Name = "m_categoryPanel";
			this.m_helpProviderDialog.SetShowHelp(this.m_categoryPanel, ((bool)(resources.GetObject("m_categoryPanel.ShowHelp"))));
			// 
			// m_categoryCheckedComboBox
			// 
			resources.ApplyResources(this.m_categoryCheckedComboBox, "m_categoryCheckedComboBox");
			this.m_categoryCheckedComboBox.ChildRequiresParent = true;
			this.m_categoryCheckedComboBox.FilterDuplicates = false;
			this.m_categoryCheckedComboBox.Name = "m_categoryCheckedComboBox";
			this.m_categoryCheckedComboBox.ParentClickAction = default(CheckedTreeComboBox.EParentClickAction);
			this.m_categoryCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_categoryCheckedComboBox.Properties.Buttons"))))});
			this.m_categoryCheckedComboBox.Properties.ShowPopupCloseButton = false;
			this.m_helpProviderDialog.SetShowHelp(this.m_categoryCheckedComboBox, ((bool)(resources.GetObject("m_categoryCheckedComboBox.ShowHelp"))));
			this.m_categoryCheckedComboBox.SummaryTextStyle = CheckedTreeComboBox.ESummaryText.CheckedItems;
			// 
			// m_categoryLabel
			// 
			resources.ApplyResources(this.m_categoryLabel, "m_categoryLabel");
			this.m_categoryLabel.Name = "m_categoryLabel";
			this.m_helpProviderDialog.SetShowHelp(this.m_categoryLabel, ((bool)(resources.GetObject("m_categoryLabel.ShowHelp"))));
			// 
			// m_securityPanel
			// 
			this.m_securityPanel.Controls.Add(this.m_securityComboBox);
			this.m_securityPanel.Controls.Add(this.m_securityLabel);
			resources.ApplyResources(this.m_securityPanel, "m_securityPanel");
			this.m_securityPanel.Name = "m_securityPanel";
			this.m_helpProviderDialog.SetShowHelp(this.m_securityPanel, ((bool)(resources.GetObject("m_securityPanel.ShowHelp"))));
			// 
			// m_securityComboBox
			// 
			resources.ApplyResources(this.m_securityComboBox, "m_securityComboBox");
			this.m_securityComboBox.Name = "m_securityComboBox";
			this.m_securityComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_securityComboBox.Properties.Buttons"))))});
			this.m_securityComboBox.Properties.Items.AddRange(new object[] {
				resources.GetString("m_securityComboBox.Properties.Items"),
				resources.GetString("m_securityComboBox.Properties.Items1")});
			this.m_securityComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.m_helpProviderDialog.SetShowHelp(this.m_securityComboBox, ((bool)(resources.GetObject("m_securityComboBox.ShowHelp"))));
			// 
			// m_securityLabel
			// 
			resources.ApplyResources(this.m_securityLabel, "m_securityLabel");
			this.m_securityLabel.Name = "m_securityLabel";
			this.m_helpProviderDialog.SetShowHelp(this.m_securityLabel, ((bool)(resources.GetObject("m_securityLabel.ShowHelp"))));
			// 
			// m_applyButton
			// 
			resources.ApplyResources(this.m_applyButton, "m_applyButton");
			this.m_applyButton.Name = "m_applyButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_applyButton, ((bool)(resources.GetObject("m_applyButton.ShowHelp"))));
			this.m_applyButton.Click += new EventHandler(this.m_applyButton_Click);
			// 
			// m_definitionDetailControl
			// 
			this.m_definitionDetailControl.ActiveTabPage = ActiveTabPageEnum.GeneralTab;
			resources.ApplyResources(this.m_definitionDetailControl, "m_definitionDetailControl");
			this.m_definitionDetailControl.Editable = true;
			this.m_definitionDetailControl.EditDefinition = null;
			this.m_definitionDetailControl.EditStateBasedACLDictionary = null;
			this.m_definitionDetailControl.FolderFileSecurityACLDictionary = ((Dictionary<long, List<Ace>>)(resources.GetObject("m_definitionDetailControl.FolderFileSecurityACLDictionary")));
			this.m_definitionDetailControl.ItemFileSecurityACLDictionary = ((Dictionary<long, List<Ace>>)(resources.GetObject("m_definitionDetailControl.ItemFileSecurityACLDictionary")));
			this.m_definitionDetailControl.Name = "m_definitionDetailControl";
			this.m_definitionDetailControl.ShowDefaultStateColumn = true;
			this.m_helpProviderDialog.SetShowHelp(this.m_definitionDetailControl, ((bool)(resources.GetObject("m_definitionDetailControl.ShowHelp"))));
			// 
			// EditLCDefinitionDialog
			// 
			this.AcceptButton = this.m_btnOk;
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.m_btnCancel;
			this.Controls.Add(this.m_applyButton);
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Controls.Add(this.m_definitionDetailControl);
			this.Controls.Add(this.m_btnHelp);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOk);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.HelpKeyword = "ID_life_editLifecycleDefinition.htm";
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.m_helpProviderDialog.SetHelpNavigator(this, ((HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "EditLCDefinitionDialog";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.FormClosed += new FormClosedEventHandler(this.EditLCDefinitionDialog_FormClosed);
			this.Load += new EventHandler(this.EditLCDefinitionDialog_Load);
			((ISupportInitialize)(this.m_txtDesName.Properties)).EndInit();
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.m_namePanel.ResumeLayout(false);
			this.m_namePanel.PerformLayout();
			this.m_desPanel.ResumeLayout(false);
			this.m_desPanel.PerformLayout();
			((ISupportInitialize)(this.m_txtDescription.Properties)).EndInit();
			this.m_categoryPanel.ResumeLayout(false);
			this.m_categoryPanel.PerformLayout();
			((ISupportInitialize)(this.m_categoryCheckedComboBox.Properties)).EndInit();
			this.m_securityPanel.ResumeLayout(false);
			this.m_securityPanel.PerformLayout();
			((ISupportInitialize)(this.m_securityComboBox.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion // Designer
	}
}
