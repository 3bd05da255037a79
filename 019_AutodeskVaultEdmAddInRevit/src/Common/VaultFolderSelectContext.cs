using Connectivity.Services.Document;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor;
using LogonNotifications = Autodesk.Connectivity.WebServices.Forms.LogonNotifications;
using ResourcesCommon = Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Resources.Resources;
using Autodesk.Revit.DB.ExternalService;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.DataManagement.Client.Framework.OOTB.Forms.Dialogs;
using Autodesk.Vault.EdmAddIn.Revit.Settings;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.CheckoutSettings;
using Autodesk.Vault.EdmAddIn.Revit.AddorSendorResources;
using Autodesk.Vault.EdmAddIn.Revit.Views.AddorSendorUI;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    /// <summary>
    /// Class to pass data from the forms back to the host class.
    /// </summary>
    public class VaultFolderSelectContext
    {
        public Folder Folder { get; set; }
        public DwfGenerateOption DwfGenerateOption { get; set; }
        public bool CreateVizForAll { get; set; }
    }

}
