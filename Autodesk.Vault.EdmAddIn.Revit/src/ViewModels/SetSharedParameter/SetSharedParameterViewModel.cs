using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.Controls;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels.SetSharedParameter
{
    /// <summary>
    /// Sets the host's shared parameters file: the user picks a text file in the vault (the
    /// picker's button bar shows the current file); it is retrieved and the host uses it.
    /// </summary>
    public class SetSharedParameterViewModel
    {
        private const string DIALOGTYPE_SHAREDPARAMETERS = "SharedParameters";

        /// <summary> False when the user picked no file. </summary>
        public bool SetSharedParameter(UIApplication application)
        {
            var userDialog = ClassFactory.Resolve<IUserDialog>();
            var filters = new List<SelectEntitySettings.EntityFilter>
            {
                new SelectEntitySettings.EntityRegularExpressionFilter(Resources.Resources.SelectSharedParametersDialogTitle, @"(?i)\.txt$", "FILE")
            };
            var results = userDialog.SelectFileFromVault(Resources.Resources.SelectSharedParametersDialogTitle, Resources.Resources.SelectSharedParametersDialogActionButtonText,
                DIALOGTYPE_SHAREDPARAMETERS, "ID_SHAREDPARAMETERS_REVIT", true, true, true, false, true, new List<string> { ".txt" }, null, filters,
                false, new CurrentSharedParameterControl(application.Application.SharedParametersFilename));
            var fileVersion = userDialog.GetFileVesion(results);
            if (fileVersion == null)
                return false;

            var file = ClassFactory.Resolve<IRetrieveFileBiz>().RetrieverVaultFile(fileVersion, results.ReleaseBiased, results.IsLatest);
            if (file == null)
                return false;
            application.Application.SharedParametersFilename = file.TargetPathInfo.PhysicalPath;
            return true;
        }
    }
}
