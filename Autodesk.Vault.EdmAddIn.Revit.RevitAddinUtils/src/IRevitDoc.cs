/*
 * Declares the Revit-side operations the add-in relies on. These cover reading and updating a
 * Revit file's links and dependencies, listing views and sheets, and testing a path for
 * workshared, central, server, shared, project or accessible status. The interface also covers
 * opening, linking, local-copying and checking out files, and exposes a settable UIApplication.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IRevitDoc
    {
        UIApplication RevitContextApplication { get; set; }

        bool IsDocumentNeedSave(Document document);
        /// <summary>
        /// Takes the changed links keyed by string, alongside the file path, and returns a bool.
        /// </summary>
        bool UpdateLinks(string revitFilePath, Dictionary<string, RevitLink> changedLinks);
        /// <summary>
        /// Takes the local target file, its vault path and the child dependencies, and returns a
        /// string.
        /// </summary>
        string CreateTempFileWithResolvedTransmissionData(string targetLocalFile, string vaultFilePath, global::Connectivity.Services.Document.FileVersion.Dependency[] childDeps);
        List<View> GetViews(Document revitDocument, bool isTemplate, bool canBePrinted, ViewType revitViewType);
        List<RevitLink> GetLinks(string revitFilePath);
        List<global::Connectivity.Services.Document.FileVersion.Dependency> GetRevitFileDependency(string revitDocPath);
        bool IsFileOpeningInRevit(string filePath);
        Dictionary<long, RevitSheet> GetSheets(Document revitDocument);

        bool IsWorksharedFile(string fileFullName);

        bool IsWorksharedCentralFile(string fileFullName);

        bool IsRevitServerPath(string fileFullName);

        bool IsRevitProjectFile(string fileFullName);

        bool IsFileAccessible(string physicalFilePath);

        bool IsFileSharedPath(string fileFullName);

        string ExtractCentralFilePath(string fileFullName);

        /// <summary>
        /// bIsAutoJoinElements defaults to true when a caller omits it.
        /// </summary>
        bool OpenRevitFile(string physicalFilePath, bool bIsAutoJoinElements = true);

        bool LinkOrImportFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption);

        string CreateLocalCopy(string physicalFilePath);

        string GetLocalCopyPath(string centralFilePath, string currentUser);

        /// <summary>
        /// Takes both the central path and the local copy destination; GetLocalCopyPath, given a
        /// central path and user, yields a string of that same kind.
        /// </summary>
        void GetLocalCopy(string centralFilePath, string localCopyPath);

        List<string> GetAllRevitServers();

        string GetRevitDefaultFilePath();

        /// <summary>
        /// Returns nothing, so its output reaches the caller only through the sheetDict it passes
        /// in, keyed by long, for the listed sheet ids.
        /// </summary>
        void InitializeSheetsDictionary(Dictionary<long, View> sheetDict, List<long> sheetIDs, Document document);

        global::Connectivity.Services.Document.File CheckoutFile(FileRetrieveInfo rootFileRetrieveInfo);
    }
}
