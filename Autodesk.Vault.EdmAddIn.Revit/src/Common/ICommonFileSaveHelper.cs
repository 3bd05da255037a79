using System.IO;
using System.Windows;
using System.Windows.Automation;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using System.Security.Authentication;
using System.Runtime.Remoting.Messaging;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    //Supports all existing file types and new file types. This is the main save handler and may
    //be extended by other types of file handlers as needed.
    public interface ICommonFileSaveHelper
    {
        /// <summary>
        /// Main save path for every file type. keepNonWorksharedFileCheckOut only matters for
        /// non-workshared files. A null result means nothing was saved.
        /// </summary>
        File SaveFileToVault(UIDocument uiDocument, bool keepNonWorksharedFileCheckOut);
        File SaveFileToVault(Document document, bool keepNonWorksharedFileCheckOut);
        /// <summary>
        /// Saves using details already gathered by GetRootDocumentInfo.
        /// </summary>
        File SaveFileToVault(RootDocumentInfo rootDocInfo);
        /// <summary>
        /// Gathers what the save needs. promptForFolder may ask the user for a target folder, and
        /// tempDirInfo gives a working directory.
        /// </summary>
        RootDocumentInfo GetRootDocumentInfo(Document document, bool keepNonWorksharedFileCheckOut, bool promptForFolder = true, DirectoryInfo tempDirInfo = null);

        /// <summary>
        /// Backs up the document before a save so it can be restored.
        /// </summary>
        void BackupDocument(Document document, RootDocumentInfo rootDocInfo);

        /// <summary>
        /// Removes temporary state after a save. considerMapping decides whether path mappings are
        /// also handled.
        /// </summary>
        void CleanupDocument(Document document, RootDocumentInfo rootDocInfo, bool considerMapping);
    }
}
