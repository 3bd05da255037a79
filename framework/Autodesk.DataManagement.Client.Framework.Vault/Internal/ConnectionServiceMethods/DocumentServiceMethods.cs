/*
 * Wraps a connection's document service as methods of one shared instance, mostly forwarding each
 * call unchanged. Association parameters are split into parallel id and source arrays for
 * dependencies and attachments before they reach the service. AddFile and CheckinFile read the
 * whole local file into memory. CheckoutFile and UndoCheckoutFile pass the returned bytes to
 * WriteLocal, which creates the folder and clears attributes before overwriting.
 * FindLatestFilesByPaths resolves vault paths on the client, with one folder lookup and one folder
 * listing per path.
 */
using System;
using System.Collections.Generic;
using File = Autodesk.Connectivity.WebServices.File;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    /// <summary>
    /// The document service's calls made under a connection. File calls take local paths: adding and
    /// checking in reads the local file and sends its content; checkout and undo-checkout with a
    /// download write the vault's content to the local folder.
    /// </summary>
    public partial class DocumentServiceMethods
    {
        /// <summary>
        /// The methods read no instance fields, so one instance serves all callers; each call takes
        /// its service from the connection passed in.
        /// </summary>
        private static readonly DocumentServiceMethods s_instance = new DocumentServiceMethods();

        public static DocumentServiceMethods Instance
        {
            get { return s_instance; }
        }

        private static DocumentService Service(Connection conn)
        {
            return conn.WebServiceManager.DocumentService;
        }

        /// <summary>
        /// A null associations array counts as empty. DependIds and DependSources filter the same
        /// array by the same type in the same order, so ids[i] and sources[i] describe one
        /// association. For example, [Dependency A, Attachment B, Dependency C] gives [A, C] for
        /// Dependency and [B] for Attachment.
        /// </summary>
        private static long[] DependIds(FileAssocParam[] associations, AssociationType type)
        {
            return (associations ?? new FileAssocParam[0]).Where(a => a.Typ == type).Select(a => a.CldFileId).ToArray();
        }

        private static string[] DependSources(FileAssocParam[] associations, AssociationType type)
        {
            return (associations ?? new FileAssocParam[0]).Where(a => a.Typ == type).Select(a => a.Source).ToArray();
        }

        public Folder GetFolderRoot(Connection conn)
        {
            return Service(conn).GetFolderRoot();
        }

        public Folder GetFolderByPath(Connection conn, string path)
        {
            return Service(conn).GetFolderByPath(path);
        }

        public Folder[] GetFoldersByParentId(Connection conn, long parentId, bool recurse)
        {
            return Service(conn).GetFoldersByParentId(parentId, recurse);
        }

        public Folder AddFolder(Connection conn, string name, long parentId, bool isLibrary)
        {
            return Service(conn).AddFolder(name, parentId, isLibrary);
        }

        public Folder UpdateFolderName(Connection conn, long folderId, string folderName)
        {
            return Service(conn).UpdateFolderName(folderId, folderName);
        }

        public void DeleteFolderHierarchy(Connection conn, long folderId)
        {
            Service(conn).DeleteFolderHierarchy(folderId);
        }

        public File GetFileById(Connection conn, long fileId)
        {
            return Service(conn).GetFileById(fileId);
        }

        public File GetLatestFileByMasterId(Connection conn, long masterId)
        {
            return Service(conn).GetLatestFileByMasterId(masterId);
        }

        public File[] GetLatestFilesByFolderId(Connection conn, long folderId, bool includeHidden)
        {
            return Service(conn).GetLatestFilesByFolderId(folderId, includeHidden);
        }

        /// <summary>The latest version of the file at each vault path ("$/Folder/Name"); a file with Id -1 where there is none.</summary>
        public File[] FindLatestFilesByPaths(Connection conn, string[] filePaths)
        {
            DocumentService service = Service(conn);
            List<File> files = new List<File>();
            foreach (string path in filePaths)
            {
                // The last slash splits the folder from the name: "$/Folder/Name" gives folder
                // "$/Folder" and name "Name". With no slash (-1) or a slash at index 0, the folder
                // lookup is skipped and the path ends up as not found.
                int slash = path.LastIndexOf('/');
                Folder[] folders = slash > 0 ? service.FindFoldersByPaths(new[] { path.Substring(0, slash) }) : new Folder[0];
                Folder folder = folders.Length > 0 ? folders[0] : null;
                string name = path.Substring(slash + 1);
                // Hidden files are included and names are compared ignoring case; the first match
                // wins.
                File file = folder == null ? null : service.GetLatestFilesByFolderId(folder.Id, true)
                    .FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                // The Id -1 placeholder keeps the result aligned by index with filePaths, so
                // callers check Id rather than null.
                files.Add(file ?? new File { Id = -1 });
            }
            return files.ToArray();
        }

        public FileAssoc[] GetFileAssociationsById(Connection conn, long fileId, AssociationRelationEnum relation, bool recurse, bool includeHidden)
        {
            return Service(conn).GetFileAssociationsById(fileId, relation, recurse, includeHidden);
        }

        public bool GetUniqueFileNameRequired(Connection conn)
        {
            return Service(conn).GetUniqueFileNameRequired();
        }

        /// <summary>Adds the local file to the folder under its own name.</summary>
        public File AddFile(Connection conn, long folderId, string localPath, string comment, FileAssocParam[] associations, BOM bom,
            FileClassification fileClassification, bool hidden)
        {
            // The content is read before the service call, so a missing local file throws before
            // anything reaches the server. The vault name and last-write time both come from the
            // local file.
            byte[] content = System.IO.File.ReadAllBytes(localPath);
            return Service(conn).AddFile(folderId, Path.GetFileName(localPath), comment, System.IO.File.GetLastWriteTime(localPath),
                DependIds(associations, AssociationType.Dependency), DependSources(associations, AssociationType.Dependency),
                DependIds(associations, AssociationType.Attachment), DependSources(associations, AssociationType.Attachment),
                bom, fileClassification, hidden, content);
        }

        /// <summary>Checks in the local file as the file's next version; a missing local file keeps the last content.</summary>
        public File CheckinFile(Connection conn, long fileMasterId, string comment, bool keepCheckedOut, string localPath, FileAssocParam[] associations,
            BOM bom, bool copyBom, string newFileName, FileClassification fileClassification, bool hidden)
        {
            // Without a local file, the last-write time falls back to the current local time.
            DateTime lastWrite = System.IO.File.Exists(localPath) ? System.IO.File.GetLastWriteTime(localPath) : DateTime.Now;
            long[] dependIds = DependIds(associations, AssociationType.Dependency);
            string[] dependSources = DependSources(associations, AssociationType.Dependency);
            long[] attachIds = DependIds(associations, AssociationType.Attachment);
            string[] attachSources = DependSources(associations, AssociationType.Attachment);
            // The file's existence decides the overload: without it no content is sent, and with
            // it the new bytes go as the next version.
            if (!System.IO.File.Exists(localPath))
                return Service(conn).CheckinFile(fileMasterId, comment, keepCheckedOut, lastWrite, dependIds, dependSources, attachIds, attachSources,
                    bom, copyBom, newFileName, fileClassification, hidden);
            return Service(conn).CheckinFile(fileMasterId, comment, keepCheckedOut, lastWrite, dependIds, dependSources, attachIds, attachSources,
                bom, copyBom, newFileName, fileClassification, hidden, System.IO.File.ReadAllBytes(localPath));
        }

        /// <summary>Checks the file out to the local folder, writing its content there when asked to download.</summary>
        public File CheckoutFile(Connection conn, long folderId, long fileId, CheckoutFileOptions option, string machine, string localPath, string comment,
            bool download, bool allowSync)
        {
            byte[] content;
            // The service returns content through the out parameter. It is written only when
            // download is true, into localPath under the vault file's name.
            File file = Service(conn).CheckoutFile(folderId, fileId, option, machine, localPath, comment, download, allowSync, out content);
            if (download)
                WriteLocal(localPath, file.Name, content);
            return file;
        }

        /// <summary>Undoes the checkout; with a download path the vault's content is written there.</summary>
        public File UndoCheckoutFile(Connection conn, long fileMasterId, string downloadPath)
        {
            byte[] content;
            // A non-empty downloadPath both asks the service for content and has it written there;
            // a null or empty path asks for none.
            File file = Service(conn).UndoCheckoutFile(fileMasterId, !string.IsNullOrEmpty(downloadPath), out content);
            if (!string.IsNullOrEmpty(downloadPath))
                WriteLocal(downloadPath, file.Name, content);
            return file;
        }

        private static void WriteLocal(string folder, string name, byte[] content)
        {
            // The folder is created if it does not exist. Clearing attributes first lets a
            // read-only local file be overwritten, and null content writes an empty file.
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            if (System.IO.File.Exists(path))
                System.IO.File.SetAttributes(path, FileAttributes.Normal);
            System.IO.File.WriteAllBytes(path, content ?? new byte[0]);
        }
    }
}
