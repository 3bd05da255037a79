using System.IO;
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
using System.Windows.Forms;
namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    /// <summary>
    /// Common class for saving a revit document
    /// </summary>
   

    public class RootDocumentInfo
    {
        public bool IsWorkShared;
        public bool KeepNonWorksharedFileCheckOut;
        public bool IsInMapping;

        public string FileName;
        public string RevitFilePath;
        public string VaultFilePath;
        public DirectoryInfo BackupTempFolder;
        public string BackUpTempRootFilePath;
        public bool IsFolderMappedtoVault;
        /// <summary>
        /// DWF links stay checked out by default unless a caller sets this to false.
        /// </summary>
        public bool KeepDWFLinksCheckedOut = true;
     
    }

}
