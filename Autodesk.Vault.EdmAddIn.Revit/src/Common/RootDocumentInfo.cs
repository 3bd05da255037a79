/*
 * Plain data holder for a Revit document being saved to the vault: its local and vault paths, its
 * backup locations, and flags such as whether it is workshared or mapped to a vault folder.
 */
using System.IO;
using Connectivity.Services.Document;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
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
        /// The only field with a non-default initial value, so DWF links stay checked out unless a
        /// caller sets it to false.
        /// </summary>
        public bool KeepDWFLinksCheckedOut = true;
     
    }

}
