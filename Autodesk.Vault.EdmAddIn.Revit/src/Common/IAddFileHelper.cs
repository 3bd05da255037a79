using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using File = Connectivity.Services.Document.File;


namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    /// <summary>
    /// Adds documents and files from disk to the server and checks job-server readiness for
    /// generated outputs.
    /// </summary>
    public interface IAddFileHelper
    {
        /// <summary>
        /// Saves the RevitDocument. command: _RVT_SAVE
        /// </summary>
        /// <param name="revitUIDocument">The revit UI document.</param>
        /// <returns>System.Boolean.</returns>
        bool SaveRevitDocument(UIDocument revitUIDocument);

        // command: _REVIT_ADD_FILE
        // Return none null file if success.
        File AddRevitDocumentToVault(UIDocument revitUIDocument);

        /// <summary>
        /// Same as the UIDocument overload, for callers holding only a Document. A null result
        /// means the add did not succeed.
        /// </summary>
        File AddRevitDocumentToVault(Document document);

        /// <summary>
        /// Filters the type of the out files.
        /// </summary>
        /// <returns>List&lt;System.String&gt;.</returns>
        List<string> FilterOutFiles(List<string> filePaths, FileAttributes skipFileAttributes, List<string> skipFileExts);

        // command: _REVIT_ADD_FILE
        bool CheckFileCounts(int fileCount);


        // command: _REVIT_ADD_FILE
        // Returns false if cancelled.
        bool AddFiles(List<string> filePaths);

        // command: _REVIT_ADD_FILE
        bool AddFolder(string folderPath);

        /// <summary>
        /// Checks the state of the TransmittalServer
        /// </summary>
        bool CheckJobServerState(DwfGenerateOption dwfGenerateOption);
    }
}
