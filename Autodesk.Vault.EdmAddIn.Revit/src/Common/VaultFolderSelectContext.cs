/*
 * A plain holder with three settable properties and no logic, filled in by a form and read back by
 * the host, so nothing here is validated.
 */
using Connectivity.Services.Document;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    /// <summary>
    /// Class to pass data from the forms back to the host class.
    /// </summary>
    public class VaultFolderSelectContext
    {
        /// <summary>
        /// Stays null until assigned, so readers must handle a missing folder.
        /// </summary>
        public Folder Folder { get; set; }
        public DwfGenerateOption DwfGenerateOption { get; set; }
        /// <summary>
        /// Defaults to false when never set.
        /// </summary>
        public bool CreateVizForAll { get; set; }
    }

}
