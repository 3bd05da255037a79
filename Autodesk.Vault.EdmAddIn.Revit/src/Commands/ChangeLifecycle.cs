/*
 * Base for Revit commands that change the lifecycle of the active model's vault file. Subclasses
 * supply the dialog step through ChangeLifecycleUsingDialog, which OnExecute passes to the
 * lifecycle service as a callback before refreshing the lifecycle buttons.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Connectivity.Services.Document;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands
{
    abstract class ChangeLifecycle : VaultCommand
    {
        /// <summary>
        /// Receives the vault file and returns the file to use afterwards; ChangeRevision returns
        /// the input file when nothing was revised.
        /// </summary>
        protected abstract File ChangeLifecycleUsingDialog(File file);

        public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var lifecycleBiz = ClassFactory.Resolve<ILifecycleBiz>();

            if (null == commandData.Application.ActiveUIDocument 
                || null == commandData.Application.ActiveUIDocument.ActiveView)
                return Result.Failed;

            if (null == commandData.Application.ActiveUIDocument.Document)
                return Result.Failed;

            // When the service returns false, a warning is shown and the command fails without
            // refreshing the buttons.
            if (!lifecycleBiz.ChangeLifecycle(commandData.Application, ChangeLifecycleUsingDialog))
            {
                var vdf = ClassFactory.Resolve<IVDF>();

                vdf.ShowMessage(Resources.Resources.ChangeCategoryModelNotinVaultMessage, Resources.Resources.IDS_WARNING_CAPTION, DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);

                return Result.Failed;
            }

            // The buttons are refreshed only after a successful change, so their state reflects
            // the new lifecycle.
            lifecycleBiz.UpdateLifecycleButtons(commandData.Application.ActiveUIDocument.Document, null);

            return Result.Succeeded;
        }

        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (!base.IsCommandAvailable(applicationData, selectedCategories))
                return false;

            if (null == applicationData.ActiveUIDocument 
                || null == applicationData.ActiveUIDocument.ActiveView)
                return false;

            var activeView = applicationData.ActiveUIDocument.ActiveView;
            // The command is unavailable while the project browser is the active view, as well as
            // when there is no active document or view.
            if (null != activeView && activeView.ViewType == ViewType.ProjectBrowser)
                return false;

            return true;
        }
    }
}
