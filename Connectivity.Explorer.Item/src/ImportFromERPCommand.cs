/*
 * Runs the ERP item import wizard. The constructor reads the enableERP app setting, and OnUpdate
 * enables the command only when that setting equals "MSMQ DWF" and no edit dialog is open.
 * OnExecute checks the edit-dialog state again, then the ImportFromPackage role permission, and
 * shows a four-page themed wizard bound to an ImportItemsWizard model. When the summary reports
 * imported items, the item master view is refreshed. The uploaded package is cleaned up in finally
 * whenever the model was created.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Package.ImportExport.Forms;
using Connectivity.Explorer.Package.ImportExport.Objects;
using System.Configuration;

namespace Connectivity.Explorer.Item
{
	[AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
	public class ImportFromERPCommand : ExplorerCommand
	{
		/// <summary>
		/// Captured once in the constructor; OnUpdate compares it by exact, case-sensitive string
		/// match.
		/// </summary>
		String EnableERP;

		public ImportFromERPCommand()
		{
			EnableERP = ConfigurationManager.AppSettings["enableERP"];
		}

		#region Overridden command functions

		public override void OnExecute(ExplorerCommandContext context)
		{
            PerformanceLoggingUtil.LogPerformanceMessage("ImportFromERPCommand_Execute_Start");
			ImportItemsWizard importWizard = null;
			try
			{
				if (!CommonValidate())
					return;

				if (!CheckPermissions())
				{
					// On a permission failure, the user sees the message the service error parser
					// gives for code 303.
					var m_NotAllowedtoImportFromPackageError = new VaultServiceErrorExceptionParser().GetMessage(303);
					Library.ShowError(m_NotAllowedtoImportFromPackageError, null);
					return;
				}

				//
				// Create a wizard path to import the files
				//
				importWizard = new ImportItemsWizard();
                // The summary is attached before the dialog runs and is read afterwards to decide
                // whether to refresh.
                importWizard.WizardSummary = new Summary();
                importWizard.WizardSummary.SummaryType = Summary.SummaryTypeEnum.ImportSummary;
				using (ThemedWizardDialog wizard = new ThemedWizardDialog())
				{
					wizard.HelpKey = "ID_ImportERPGeneral.htm";
					wizard.DataModel = importWizard;
					wizard.WizardName = Connectivity.Explorer.Package.ImportExport.Resource.WIZARD_Import_Title;
					// Pages appear in the order added: file, mapping, preview, results.
					wizard.AddPage(Connectivity.Explorer.Package.ImportExport.Resource.ImportSpecifyFileStep, typeof(ImportSpecifyFileStep));
					wizard.AddPage(Connectivity.Explorer.Package.ImportExport.Resource.ImportSpecifyMappingStep, typeof(ImportSpecifyMappingStep));
					wizard.AddPage(Connectivity.Explorer.Package.ImportExport.Resource.ImportPreviewResultsStep, typeof(ImportPreviewResultsStep));
					wizard.AddPage(Connectivity.Explorer.Package.ImportExport.Resource.ViewResultsStep, typeof(ViewImportResultsStep));
					wizard.ShowDialog();
				}

				// Refresh if the import worked
				if (importWizard.WizardSummary != null && importWizard.WizardSummary.FinalItemInfo != null && importWizard.WizardSummary.FinalItemInfo.Count > 0)
				{
					// The refresh happens only when the current view is the item master control;
					// other views are left unchanged.
					IExplorerControl control = ExplorerApp.Application.ExplorerForm.ViewControl as ItemMasterControl;
					if (control != null)
					{
						control.Refresh();
					}
				}
			}
			catch (Exception ex)
			{
				Library.ShowError(ex, null);
			}
			finally
			{
				// importWizard is null only after an early return or a failure before
				// construction, so cleanup runs after completion, cancellation or an exception
				// once the model exists.
				if (importWizard != null)
				{
					importWizard.CleanupUploadedPackage();
				}
			}
		}

		#endregion

		#region Private functions
		private bool CheckPermissions()
		{
			// All returns true only when every returned flag is true, and also when the service
			// returns no flags.
			return ((PackageServiceBase)ConnectionManager.Instance.Connection.WebServiceManager.PackageService).CheckRolePermissions(new string[] { "ImportFromPackage" }).All<bool>(t => t);
		}
		/// <summary>
		/// Returns false only while EditCreateForm reports an open edit dialog.
		/// </summary>
		private bool CommonValidate()
		{
			// Verify components selected
			if (EditCreateForm.EditModeDialogExists)
				return false;

			return true;
		}

		#region IExplorerControlCommand Members

		public override void OnUpdate(ExplorerCommandContext context,
									  ref ExplorerCommand.CommandState commandState)
		{
			commandState.Visible = true;
			commandState.Enabled = false;

			if (EnableERP == "MSMQ DWF")
			{
				commandState.Enabled = CommonValidate();
			}
		}
		#endregion
		#endregion
	}
}
