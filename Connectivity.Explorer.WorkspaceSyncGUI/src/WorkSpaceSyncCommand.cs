#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using Connectivity.Common;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Vault;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.WorkspaceSync;
using Connectivity.Proxies.Document;
using DocumentServiceMethods = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods.DocumentServiceMethods;

using DevExpress.XtraBars;

#endregion

namespace Connectivity.Explorer.WorkspaceSyncGUI
{
	//****************************************************************************
	public class WorkSpaceSyncCommand : ExplorerCommand
	{

		private ViewModel m_viewModel;
		private bool m_bQuickSync;

		//--------------------------------------------------------------------------

		/// <summary>
		/// A fixed sync command performs a sync using a fixed mode (no wizard),
		/// and cannot be changed.  This is useful for construing a toolbar button
		/// that performs a particular sync command.  A dynamic sync command is one 
		/// that perofrms a stored sync (last one performed by the user), but can be 
		/// changed in the wizard that is displayed in advance of the sync.
		/// </summary>
		//--------------------------------------------------------------------------
		public WorkSpaceSyncCommand(bool bQuickSync)
		{
			m_bQuickSync = bQuickSync;
		}

		/// <summary>
		/// The string form comes from configuration. Convert.ToBoolean accepts "True" or "False" in
		/// any case, returns false for null, and throws FormatException for any other text.
		/// </summary>
		public WorkSpaceSyncCommand(String param)
		{
			m_bQuickSync = Convert.ToBoolean(param);
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Command's OnExecute either runs a quick sync right away or shows a wizard
		/// for Workspace Sync, pulling your settings from the stored preferences.
		/// The information throughout the wizard is stored in a view model of type
		/// Connectivity.Explorer.WorkspaceSync.ViewModel.
		/// This wizard contains two pages: 
		///	 1. Sync Actions
		///  2. Results
		/// </summary>
		//--------------------------------------------------------------------------
		public override void OnExecute(ExplorerCommandContext context)
		{
			PerformanceLoggingUtil.LogPerformanceMessage("WorkSpaceSyncCommand_OnExecute_Start");

			m_viewModel = new Connectivity.Explorer.WorkspaceSync.ViewModel(Connectivity.Explorer.Document.HiddenFilesVisibility.Setting, Connectivity.Explorer.Document.VaultUtils.CommandMultiSiteSyncProvider);

            // Loading starts from an empty settings object. If Load finds nothing stored, Settings
            // stays null and defaults are built below.
            PersistedSettings persistedSettings = new PersistedSettings(new ViewModel.Settings(false));

			persistedSettings.Load();
			
			//////////////////////////////////////////////////////////////////
			// If settings aren't loaded, need default settings.
			//////////////////////////////////////////////////////////////////
			if (persistedSettings.Settings == null)
			{
				m_viewModel.WorkspaceSyncSettings = new ViewModel.Settings(true);
				// By default, hidden files are included only when the explorer currently shows
				// hidden files, so sync matches what the user sees.
				m_viewModel.WorkspaceSyncSettings.StandAloneOnlySettingIncludeHiddenFiles =
					Connectivity.Explorer.Document.HiddenFilesVisibility.Setting == Connectivity.Services.Document.File.Attributes.Show;
				m_viewModel.WorkspaceSyncSettings.StandAloneOnlySettingAutoReplicate = true;
				// The default server and vault come from the live connection.
				m_viewModel.WorkspaceSyncSettings.StandAloneOnlySettingServerName = ConnectionManager.Instance.Connection.Server;
				m_viewModel.WorkspaceSyncSettings.StandAloneOnlySettingVaultName = ConnectionManager.Instance.Connection.Vault;
			}
			//////////////////////////////////////////////////////////////////
			// Otherwise can use stored settings.
			//////////////////////////////////////////////////////////////////
			else
			{
				m_viewModel.WorkspaceSyncSettings = persistedSettings.Settings;
			}

			//////////////////////////////////////////////////////////////////
			// Run quicksync right away.
			//////////////////////////////////////////////////////////////////
			if (m_bQuickSync)
			{
				// Records the last sync type in the application preferences, under the "Workspace
				// Sync" category.
				WorkspaceSyncShownInMenu.IsQuickSync = true;
				SetQuickSyncCommandInfo();
				QuickSync();
			}
			//////////////////////////////////////////////////////////////////
			// Otherwise, run wizard.
			//////////////////////////////////////////////////////////////////
			else
			{
				// Stored as false, which is also the value read back when nothing was stored.
				WorkspaceSyncShownInMenu.IsQuickSync = false;
				SetSyncCommandInfo();
				RegularSync();
			}

			// This runs after either sync path. It sees the files of whatever view model the sync
			// left behind.
			try
			{
				//////////////////////////////////////////////////////////////////
				// Update explorer form.
				// Refresh any documents that were synchronized successfully.
				//////////////////////////////////////////////////////////////////
				foreach (ViewModel.File file in m_viewModel.GetFiles())
				{
					// Only files that synced successfully and exist on the server have a vault
					// object to refresh. Local-only or failed files are skipped.
					if (file.Result == ViewModel.ResultType.Successful && file.IsOnServer)
					{
						context.ChangeList.OnUpdate(new Connectivity.Explorer.Document.FileExplorerObject(file.VaultFile), true);
					}
				}
			}
			//////////////////////////////////////////////////////////////////
			// Refresh if the above does not work
			//////////////////////////////////////////////////////////////////
			catch
			{
				// Any exception during the per-file update falls back to refreshing the whole
				// explorer form.
				ExplorerApp.Application.RefreshForm();
			}
		}

		//--------------------------------------------------------------------------

		/// <summary>
		/// Sets the quick sync command info (description, image, etc.), such that
		/// they match the quick sync command as written in the config file.  This is
		/// the relevant command, depending on the setting within Workspace Sync.
		/// </summary>
		//--------------------------------------------------------------------------
		public static void SetQuickSyncCommandInfo()
		{

			// The group button takes on the look of whichever sync ran last, so the toolbar offers
			// the same kind of sync next time.
			BarItem item = ExplorerApp.Application.ExplorerForm.CommandManager.FindBarItem(Commands.WorkspaceSyncCommandGroup);
			BarItem command = ExplorerApp.Application.ExplorerForm.CommandManager.FindBarItem(Commands.QuickSyncCommand);
			// The caption is the check, so the copy runs only when the group button is not already
			// showing this command. The copy order does not matter.
			if (item.Caption != command.Caption)
			{
				item.Tag = command.Tag;
				item.Caption = command.Caption;
				item.Hint = command.Hint;
				item.ImageIndex = command.ImageIndex;
				item.Description = command.Description;
				item.ItemShortcut = command.ItemShortcut;
			}
		}

		//--------------------------------------------------------------------------

		/// <summary>
		/// Sets the regular sync command info (description, image, etc.), such that
		/// they match the sync command as written in the config file.  This is
		/// the relevant command, depending on the setting within Workspace Sync.
		/// </summary>
		//--------------------------------------------------------------------------
		public static void SetSyncCommandInfo()
		{
			// Mirrors SetQuickSyncCommandInfo, but copies from the wizard sync command, so the
			// group button shows the wizard variant.
			BarItem item = ExplorerApp.Application.ExplorerForm.CommandManager.FindBarItem(Commands.WorkspaceSyncCommandGroup);
			BarItem command = ExplorerApp.Application.ExplorerForm.CommandManager.FindBarItem(Commands.WorkspaceSyncCommand);
			if (item.Caption != command.Caption)
			{
				item.Tag = command.Tag;
				item.Caption = command.Caption;
				item.Hint = command.Hint;
				item.ImageIndex = command.ImageIndex;
				item.Description = command.Description;
				item.ItemShortcut = command.ItemShortcut;
			}
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Method to get the file limit for the current server and vault.
		/// </summary>
		//--------------------------------------------------------------------------
		private static int GetFileLimit()
		{
			try
			{
				// The service value is cast to int before it is passed on.
				return (int)DocumentServiceMethods.Instance.GetWorkspaceSyncFileLimit(ConnectionManager.Instance.Connection);
			}
			catch
			{
				// If the limit cannot be fetched from the server, 0 is passed to the initialize
				// action instead of failing the command.
				return 0;
			}
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Retrieves the vault path to local working folder mappings.  If there
		/// are no mappings defined, creates the root mapping ($ to Vault working folder).
		/// </summary>
		//--------------------------------------------------------------------------
		private static Dictionary<string, string> GetVaultFolderToWorkingFolderMappings()
		{
			//////////////////////////////////////////////////////////////////
			// Query CWF values.
			//////////////////////////////////////////////////////////////////
			Dictionary<string, string> mappings =
				CurrentWorkingFolder.Instance
				.GetCopyOfAllMappings(ConnectionManager.Instance.Connection);

			//////////////////////////////////////////////////////////////////
			// Add root mapping if none found.
			//////////////////////////////////////////////////////////////////
			if (mappings.Count == 0)
			{
				// With no mappings at all, the vault root "$" is mapped to its working folder, so
				// the sync always has at least one folder to scan.
				string workingFolder = CurrentWorkingFolder.Instance
					.Retrieve(ConnectionManager.Instance.Connection, "$");
				mappings.Add("$", workingFolder);
			}

			//////////////////////////////////////////////////////////////////
			// Return mappings.
			//////////////////////////////////////////////////////////////////
			return mappings;
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Scan for local and Vault info, matching, etc. before displaying the wizard.
		/// </summary>
		//--------------------------------------------------------------------------
		private void RegularSync()
		{
			//////////////////////////////////////////////////////////////////
			// Execute needed actions only.
			//////////////////////////////////////////////////////////////////
			if (!PrepareViewModel(m_viewModel))
				return;

			//////////////////////////////////////////////////////////////////
			// Show wizard.
			//////////////////////////////////////////////////////////////////
			ThemedWizardDialog dlg = new Connectivity.Explorer.Framework.ThemedWizardDialog(null);
			dlg.HelpKey = "ID_WORKSPACESYNCREF.htm";
			dlg.WizardName = Resource.WorkspaceSyncFormText;
			// Wizard pages run in the order added: actions first, then results.
			dlg.AddPage(Resource.WorkspaceSyncTab3, typeof(WorkSpaceSyncSyncActionsControl));
			dlg.AddPage(Resource.WorkspaceSyncTab4, typeof(WorkSpaceSyncResultsControl));
			dlg.DataModel = m_viewModel;
			// Hooked before ShowDialog so the timing message is logged when the wizard first
			// appears.
			dlg.Shown += new EventHandler(Wizard_Shown);
			dlg.ShowDialog();
			// The view model is read back from the dialog after it closes. OnExecute refreshes the
			// explorer from m_viewModel, so it must hold the model the wizard pages worked on.
			m_viewModel = dlg.DataModel as ViewModel;
			dlg.Dispose();
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Performs instrumentation when the wizard is displayed to the user
		/// </summary>
		//--------------------------------------------------------------------------
		private void Wizard_Shown(object sender, System.EventArgs e)
		{
			PerformanceLoggingUtil.LogPerformanceMessage("WorkSpaceSyncWizard_Shown");
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Perform a quick sync based on reading from the keys of the saved
		/// settings and doing the sync regardless of the advanced options.  This
		/// option will use the default Get/Checkout/Checkin options only.
		/// /// </summary>
		//--------------------------------------------------------------------------
		private void QuickSync()
		{
			//////////////////////////////////////////////////////////////////
			// Get CWF mappings.
			//////////////////////////////////////////////////////////////////
			Dictionary<string, string> dirMappings = GetVaultFolderToWorkingFolderMappings();

			//////////////////////////////////////////////////////////////////
			// Create actions.
			//////////////////////////////////////////////////////////////////
			WorkspaceSyncData data = new WorkspaceSyncData();
			data.ViewModel = m_viewModel;
			data.actions = new List<IViewModelAction>();

			//////////////////////////////////////////////////////////////////
			// Initialize view model
			//////////////////////////////////////////////////////////////////
			InitializeViewModelAction initAction = new InitializeViewModelAction(
				ConnectionManager.Instance.Connection, dirMappings,
				new WorkspaceSync.ViewModel.ThresholdWarningHandler(ShowThresholdWarning),
				new WorkspaceSync.ViewModel.RaiseRestrictionHandler(ShowRestrictionsDialog),
				GetFileLimit());
			data.actions.Add(initAction);

			//////////////////////////////////////////////////////////////////
			// Process.
			//////////////////////////////////////////////////////////////////
			AssignSyncActionsAction assignAction = new AssignSyncActionsAction(
				ConnectionManager.Instance.Connection,
				new WorkspaceSync.ViewModel.RaiseRestrictionHandler(ShowRestrictionsDialog));
			data.actions.Add(assignAction);

			//////////////////////////////////////////////////////////////////
			// Sync.
			//////////////////////////////////////////////////////////////////
			SynchronizeAction syncAction = new SynchronizeAction(
                ConnectionManager.Instance.Connection, true, m_viewModel.DeleteFolders);
			data.actions.Add(syncAction);

			//////////////////////////////////////////////////////////////////
			// For the progress bar, add 3 steps.
			//////////////////////////////////////////////////////////////////
			List<StepInformation> stepInformation = new List<StepInformation>();

			stepInformation.Add(new StepInformation(
				Resource.FindFilesProgressLabel,
				StepInformation.StepType.LocalStep));
			stepInformation.Add(new StepInformation(
				Resource.RetrieveFileInfoProgressLabel,
				StepInformation.StepType.ServerStep));
			stepInformation.Add(new StepInformation(
				Resource.RefreshLocalProgressLabel,
				StepInformation.StepType.ServerStep));

			//////////////////////////////////////////////////////////////////
			// Show progress dialog and perform sync.
			//////////////////////////////////////////////////////////////////
			using (MultiStepProgressForm progress = new MultiStepProgressForm(stepInformation,
				Resource.ProgressDialogTitle, string.Empty, string.Empty))
			{
				data.ProgressBarReporter = progress;
				progress.Text1 = Resource.QueryLocalWorkspaceProgressText;
				// Starts the located-files count at 0 before the worker updates it.
				progress.Text2 = string.Format(Resource.FilesLocatedProgressText, 0);
				progress.DoWork += new DoWorkEventHandler(m_progressBar_DoWork);
				progress.Argument = data;
				progress.ShowDialog();
			}

			//////////////////////////////////////////////////////////////////
			// Gets ready to show results.
			//////////////////////////////////////////////////////////////////
			if (initAction.ActionCancelled || initAction.ActionFailed
				|| assignAction.ActionCancelled || assignAction.ActionFailed )
			{
				return;
			}
    
            // A sync that finished cleanly shows nothing. The results page appears only for
            // errors, cancellation or failure.
            if (syncAction.ErrorsDetected || syncAction.ActionCancelled || syncAction.ActionFailed)
			{
				WizardDialog dlg = new WizardDialog(null);
				dlg.HelpKey = "ID_WSWIZARD.htm";
				dlg.WizardName = Resource.WorkspaceSyncFormText;
				dlg.AddPage(Resource.WorkspaceSyncTab4, typeof(WorkSpaceSyncResultsControl));
				dlg.DataModel = m_viewModel;
                dlg.ShowDialog();
                dlg.Dispose();
            }
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Show a warning if the threshold has been reached.
		/// </summary>
		//--------------------------------------------------------------------------
		private static bool ShowThresholdWarning(string message)
		{
			// Returns true only for Yes. Any other answer is treated as declining to continue past
			// the threshold.
			return Library.ShowMessage(message, Resource.WorkspaceSyncCautionTitle,
				Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo) == DialogResult.Yes;
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Show the restricted items.  Designed to be used externally
		/// by linking rather than calling the actual entity dialog directly.
		/// </summary>
		//--------------------------------------------------------------------------
		private static void ShowRestrictionsDialog(Dictionary<string, string> mapFileOrFolderToError)
		{
			//////////////////////////////////////////////////////////////////
			// Create Pairs.
			//////////////////////////////////////////////////////////////////
			ArrayList restrictions = new ArrayList();

			// Each file or folder path is paired with its restriction reason, one row per
			// dictionary entry.
			foreach (KeyValuePair<string, string> pair in mapFileOrFolderToError)
			{
				restrictions.Add(
					new RestrictionsDialog.RestrictionReasonPair(pair.Key, pair.Value));
			}

			//////////////////////////////////////////////////////////////////
			// Create dialog.
			//////////////////////////////////////////////////////////////////
			RestrictionsDialog dlg = new RestrictionsDialog(restrictions);

			//////////////////////////////////////////////////////////////////
			// Set dialog messages
			//////////////////////////////////////////////////////////////////
			dlg.SetMessagesExplicit(
				Resource.WorkspaceSyncRestrictionsTitle,
				Resource.WorkspaceSyncRestrictionsInfo,
				string.Empty,
				Resource.WorkspaceSyncRestrictedItems);

			//////////////////////////////////////////////////////////////////
			// Need to ensure that dialog shows on the main UI thread.  If the form
			// is not null and it requires Invoke.  Otherwise, do not bother as you'll
			// introduce a deadlock.
			//////////////////////////////////////////////////////////////////

			Form mainForm = Connectivity.Common.CommonApp.Instance.MainForm;
			if ((mainForm != null) && (mainForm.InvokeRequired == true))
			{
				// This path runs when the handler is raised from the progress worker thread. The
				// dialog is marshalled to the UI thread, and DoShowDialog disposes it there.
				mainForm.Invoke(new ShowDialogHandler(DoShowDialog), (object)dlg);
			}
			else
			{
				//////////////////////////////////////////////////////////////////
				// Show dialog
				//////////////////////////////////////////////////////////////////
				dlg.ShowDialog();
				// Already on the UI thread, or no main form is known, so the dialog is shown
				// directly and disposed here.
				dlg.Dispose();
			}
		}

         /// <summary>
         /// This delegate is used in conjunction with the invoke code to ensure that the
         /// dialog is shown on the main UI thread.
         /// </summary>
         private delegate void ShowDialogHandler(RestrictionsDialog dlg);

		//--------------------------------------------------------------------------
		/// <summary>
		/// Helper function to show dialog.
		/// </summary>
		//--------------------------------------------------------------------------
		private static void DoShowDialog(RestrictionsDialog dlg)
		{
			// Places the dialog at the mouse cursor position, converted through the dialog's own
			// client coordinates.
			dlg.Location = dlg.PointToClient(Cursor.Position);
			dlg.ShowDialog();
			dlg.Dispose();
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Ensure command state is updated upon validation: the command is visible
		/// only while connected to a vault.
		/// </summary>
		//--------------------------------------------------------------------------
		public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
		{
			// Visibility changes only while a connection object exists. With no connection, the
			// incoming visibility is left as it was.
			if (ConnectionManager.Instance.Connection != null)
			{
				commandState.Visible = commandState.Visible = ConnectionManager.Instance.Connection.IsConnected;
			}
            
			//////////////////////////////////////////////////////////////////
			// Command is always enabled.
			//////////////////////////////////////////////////////////////////
			commandState.Enabled = true;
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Main function for preparing the view model.  Performs file-system
		/// scanning and builds initial tree.
		/// </summary>
		//--------------------------------------------------------------------------
		public static bool PrepareViewModel(ViewModel viewModel)
		{
			//////////////////////////////////////////////////////////////////
			// Sanity check
			//////////////////////////////////////////////////////////////////
			if (viewModel == null)
				return false;

			bool success = true;

			//////////////////////////////////////////////////////////////////
			// Retrieve CWF mappings.
			//////////////////////////////////////////////////////////////////
			Dictionary<string, string> dirMappings =
				GetVaultFolderToWorkingFolderMappings();

			WorkspaceSyncData data = new WorkspaceSyncData();
			data.ViewModel = viewModel;
			data.actions = new List<IViewModelAction>();
			
			InitializeViewModelAction initAction = new InitializeViewModelAction(
				ConnectionManager.Instance.Connection, dirMappings,
				new WorkspaceSync.ViewModel.ThresholdWarningHandler(ShowThresholdWarning),
				new WorkspaceSync.ViewModel.RaiseRestrictionHandler(ShowRestrictionsDialog),
				GetFileLimit());
			data.actions.Add(initAction);

			AssignSyncActionsAction assignAction = new AssignSyncActionsAction(
				ConnectionManager.Instance.Connection,
				new WorkspaceSync.ViewModel.RaiseRestrictionHandler(ShowRestrictionsDialog));
			data.actions.Add(assignAction);

			//////////////////////////////////////////////////////////////////
			// For the progress bar, add 2 steps.
			//////////////////////////////////////////////////////////////////
			List<StepInformation> stepInformation = new List<StepInformation>();

			stepInformation.Add(new StepInformation(
				Resource.FindFilesProgressLabel,
				StepInformation.StepType.LocalStep));
			stepInformation.Add(new StepInformation(
				Resource.RetrieveFileInfoProgressLabel,
				StepInformation.StepType.ServerStep));
			
			//////////////////////////////////////////////////////////////////
			// Show modal progress bar.
			//////////////////////////////////////////////////////////////////
			using (MultiStepProgressForm progress = new MultiStepProgressForm(stepInformation,
				Resource.ProgressDialogTitle, string.Empty, string.Empty))
			{
				data.ProgressBarReporter = progress;
				progress.Text1 = Resource.QueryLocalWorkspaceProgressText;
				progress.Text2 = string.Format(Resource.FilesLocatedProgressText, 0);
				progress.DoWork += new DoWorkEventHandler(m_progressBar_DoWork);
				progress.Argument = data;
				progress.ShowDialog();
			}

			//////////////////////////////////////////////////////////////////
			// Check for cancellation or failure.
			//////////////////////////////////////////////////////////////////
			if (initAction.ActionCancelled || initAction.ActionFailed
				|| assignAction.ActionCancelled || assignAction.ActionFailed)
			{
				success = false;
			}

			return success;
		}

		//--------------------------------------------------------------------------

		/// <summary>
		/// Main function of doing work in the DoWork handler is do continue to
		/// iterate over synchronization actions and execute them until they are 
		/// complete or the user presses Cancel on the progress bar.  Values must 
		/// be set between actions to keep state consistent.  Also, cancellation 
		/// or failure during the actions must prevent future actions from executing
		/// and avoid setting state.
		/// </summary>
		//--------------------------------------------------------------------------
		public static void m_progressBar_DoWork(object sender, DoWorkEventArgs e)
		{
			//////////////////////////////////////////////////////////////////
			// Make sure things are setup properly ahead of time.
			//////////////////////////////////////////////////////////////////
			WorkspaceSyncData data = (e.Argument as WorkspaceSyncData);

			// Without the shared data or a reporter there is nothing to run or to report on, so
			// the work is marked cancelled.
			if (data == null || data.ProgressBarReporter == null)
			{
				e.Cancel = true;
				return;
			}
			
			//////////////////////////////////////////////////////////////////
			// Iterate over actions
			//////////////////////////////////////////////////////////////////
			foreach (IViewModelAction action in data.actions)
			{
				//////////////////////////////////////////////////////////////////
				// Setup progress bar and execute action.
				//////////////////////////////////////////////////////////////////
				IActionProgress actionProgress = action as IActionProgress;
				// The reporter has to be attached before Execute, because the action reports its
				// progress through it while it runs.
				actionProgress.ProgressBarReporter = data.ProgressBarReporter;
				action.Execute(data.ViewModel);

				//////////////////////////////////////////////////////////////////
				// If cancelled, stop processing.
				// If failed, stop as well.
				// Else increment step and keep going.
				//////////////////////////////////////////////////////////////////
				if (actionProgress.ActionCancelled)
				{
					// Once an action is cancelled, no later action runs and the step is not
					// advanced. Later actions would otherwise work on a partly built view model.
					break;
				}
				else if (actionProgress.ActionFailed)
				{
					// A failed action also stops the loop before IncrementStep, so the progress
					// form never counts a step for work that did not finish.
					return;
				}

				// There is one step for each action, in the same order as the StepInformation
				// list. Each action that finishes moves the bar to the next labelled step.
				data.ProgressBarReporter.IncrementStep();
			}
		}
	}

	//****************************************************************************

	public class WorkspaceSyncData
	{
		public ViewModel ViewModel;
		public List<IViewModelAction> actions;
		public IMultiStepProgressReporter ProgressBarReporter;
	}

	//****************************************************************************
	public class Commands
	{
		/// <summary>
		/// These names must match the bar item names registered with the command manager, or
		/// FindBarItem will not find them.
		/// </summary>
		public const string WorkspaceSyncCommandGroup = "WorkSpaceSyncGroup";
		public const string WorkspaceSyncCommand = "WorkSpaceSync";
		public const string QuickSyncCommand = "QuickWorkSpaceSync";
	}

	//****************************************************************************
	public class WorkspaceSyncShownInMenu
	{
		private const string CATEGORY = "Workspace Sync";
		private const string PROPERTY = "Last sync type executed";

		//****************************************************************************
		public static bool IsQuickSync
		{
			get
			{
				// Defaults to false when the preference has never been set.
				return Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Get(CATEGORY, PROPERTY, false);
			}
			set
			{
				Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(CATEGORY, PROPERTY, value);
			}
		}


	}
}
