// Stand-in for the document server's document service (Autodesk.Connectivity.WebServices.DocumentService):
// folders, files with their versions and content, labels and properties, kept in the store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>
    /// Keeps folders, files with their numbered versions, labels and file property values in the
    /// store's data, running each call through Read or Write with the calling user. Each version's
    /// bytes sit in a file of their own under the store's content folder. Uploads collect there
    /// part by part until an add or check-in reads the upload and deletes it. The
    /// Autodesk.Connectivity.WebServices class instead sends each call to the server as a web
    /// service request, and its faults come from the server rather than from checks in the class
    /// itself.
    /// </summary>
    public enum FileClassification
    {
        None = 0,
        DesignVisualization = 1,
        DesignDocument = 2,
        ConfigurationMember = 3,
        ConfigurationFactory = 4,
        DesignSubstitute = 5,
        DesignRepresentation = 6,
        // A later member, which the Revit add-in's check-in leaves out of the carried-forward links.
        Attachment = 8,
    }

    public partial class DocumentService : WebServiceBase
    {
        #region folders

        public Folder GetFolderRoot()
        {
            return Read((d, u) => d.Folders.First(f => f.ParId == -1));
        }

        public Folder GetFolderById(long folderId)
        {
            return Read((d, u) => FolderOf(d, folderId));
        }

        public Folder GetFolderByPath(string path)
        {
            return Read((d, u) =>
            {
                Folder folder = d.Folders.FirstOrDefault(f => string.Equals(f.FullName, (path ?? "").TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
                if (folder == null)
                    throw Fault(ErrorNotFound, "No folder " + path + ".");
                return folder;
            });
        }

        public Folder[] GetFoldersByIds(long[] folderIds)
        {
            return Read((d, u) => folderIds.Select(id => FolderOf(d, id)).ToArray());
        }

        /// <summary>The folders of the paths; refuses a path that has no folder.</summary>
        public Folder[] GetFoldersByPaths(string[] paths)
        {
            return paths.Select(GetFolderByPath).ToArray();
        }

        /// <summary>The folders of the paths, null for a path that has no folder.</summary>
        public Folder[] FindFoldersByPaths(string[] paths)
        {
            return Read((d, u) => paths.Select(p => d.Folders.FirstOrDefault(f => string.Equals(f.FullName, (p ?? "").TrimEnd('/'), StringComparison.OrdinalIgnoreCase))).ToArray());
        }

        public Folder[] GetFoldersByFileMasterId(long fileMasterId)
        {
            return Read((d, u) => new[] { FolderOf(d, Latest(d, fileMasterId).FolderId) });
        }

        public Folder[] GetFoldersByParentId(long parentFolderId, bool recurse)
        {
            return Read((d, u) =>
            {
                FolderOf(d, parentFolderId);
                List<Folder> result = new List<Folder>();
                AddChildren(d, parentFolderId, recurse, result);
                return result.ToArray();
            });
        }

        public Folder AddFolder(string folderName, long parentFolderId, bool isLibrary)
        {
            return Write((d, u) =>
            {
                Folder parent = FolderOf(d, parentFolderId);
                if (string.IsNullOrEmpty(folderName) || folderName.IndexOfAny(new[] { '/', '\\' }) >= 0)
                    throw Fault(ErrorNotFound, "Invalid folder name.");
                if (d.Folders.Any(f => f.ParId == parentFolderId && string.Equals(f.Name, folderName, StringComparison.OrdinalIgnoreCase)))
                    throw Fault(ErrorAlreadyExists, "Folder " + folderName + " exists.");
                Folder folder = new Folder
                {
                    Id = d.NewId(), ParId = parent.Id, Name = folderName, FullName = parent.FullName + "/" + folderName,
                    IsLib = isLibrary, CreateDate = DateTime.UtcNow, CreateUserId = u.Id, CreateUserName = u.Name
                };
                d.Folders.Add(folder);
                parent.NumClds++;
                return folder;
            });
        }

        public Folder UpdateFolderName(long folderId, string folderName)
        {
            return Write((d, u) =>
            {
                Folder folder = FolderOf(d, folderId);
                if (d.Folders.Any(f => f.ParId == folder.ParId && f.Id != folderId && string.Equals(f.Name, folderName, StringComparison.OrdinalIgnoreCase)))
                    throw Fault(ErrorAlreadyExists, "Folder " + folderName + " exists.");
                string oldPath = folder.FullName;
                folder.Name = folderName;
                folder.FullName = oldPath.Substring(0, oldPath.LastIndexOf('/') + 1) + folderName;
                foreach (Folder sub in d.Folders.Where(f => f.FullName.StartsWith(oldPath + "/", StringComparison.Ordinal)))
                    sub.FullName = folder.FullName + sub.FullName.Substring(oldPath.Length);
                return folder;
            });
        }

        public void DeleteFolderHierarchy(long folderId)
        {
            Write((d, u) =>
            {
                Folder folder = FolderOf(d, folderId);
                if (folder.ParId == -1)
                    throw Fault(ErrorNotSupported, "The root folder cannot be deleted.");
                List<Folder> doomed = new List<Folder> { folder };
                AddChildren(d, folderId, true, doomed);
                HashSet<long> ids = new HashSet<long>(doomed.Select(f => f.Id));
                if (d.Files.Any(f => ids.Contains(f.FolderId) && f.CheckedOut))
                    throw Fault(ErrorCheckedOut, "A file below the folder is checked out.");
                foreach (File file in d.Files.Where(f => ids.Contains(f.FolderId)).ToList())
                    RemoveVersion(d, file);
                d.Folders.RemoveAll(f => ids.Contains(f.Id));
                Folder parent = d.Folders.FirstOrDefault(f => f.Id == folder.ParId);
                if (parent != null)
                    parent.NumClds--;
            });
        }

        #endregion

        #region files

        public File GetFileById(long fileId)
        {
            return Read((d, u) => FileOf(d, fileId));
        }

        public File[] GetFilesByMasterId(long fileMasterId)
        {
            return Read((d, u) => Versions(d, fileMasterId).ToArray());
        }

        public File GetLatestFileByMasterId(long fileMasterId)
        {
            return Read((d, u) => Latest(d, fileMasterId));
        }

        public File[] GetLatestFilesByFolderId(long folderId, bool includeHidden)
        {
            return Read((d, u) =>
            {
                FolderOf(d, folderId);
                return LatestFiles(d).Where(f => f.FolderId == folderId && (includeHidden || !f.Hidden)).ToArray();
            });
        }

        public FileArray[] GetLatestFilesByFolderIds(long[] folderIds, bool includeHidden)
        {
            return folderIds.Select(id => new FileArray { Files = GetLatestFilesByFolderId(id, includeHidden) }).ToArray();
        }

        public File[] GetFilesByIds(long[] fileIds)
        {
            return Read((d, u) => fileIds.Select(id => FileOf(d, id)).ToArray());
        }

        public FileArray[] GetFilesByMasterIds(long[] fileMasterIds)
        {
            return Read((d, u) => fileMasterIds.Select(id => new FileArray { Files = Versions(d, id).ToArray() }).ToArray());
        }

        public File[] GetLatestFilesByMasterIds(long[] fileMasterIds)
        {
            return Read((d, u) => fileMasterIds.Select(id => Latest(d, id)).ToArray());
        }

        public File AddFile(long folderId, string fileName, string comment, DateTime lastWrite, long[] dependFileIds, string[] dependSources,
            long[] attachFileIds, string[] attachSources, object bom, FileClassification fileClassification, bool hidden, byte[] fileContents)
        {
            return Write((d, u) =>
            {
                FolderOf(d, folderId);
                string name = Path.GetFileName(fileName ?? "");
                if (name.Length == 0)
                    throw Fault(ErrorNotFound, "Invalid file name.");
                if (LatestFiles(d).Any(f => f.FolderId == folderId && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw Fault(ErrorAlreadyExists, "File " + name + " exists in the folder.");
                File file = new File
                {
                    Id = d.NewId(), FolderId = folderId, Name = name, VerNum = 1, MaxCkInVerNum = 1, Comm = comment, Hidden = hidden,
                    IsOnSite = true, CkOutSpec = "", CkOutMach = "",
                    CreateDate = DateTime.UtcNow, CkInDate = DateTime.UtcNow, ModDate = lastWrite, CreateUserId = u.Id, CreateUserName = u.Name
                };
                file.MasterId = d.NewId();
                Cat category = d.Cats.FirstOrDefault(c => c.EntClassId == "FILE" && c.IsDflt);
                if (category != null)
                    file.Cat = new CatInfo { CatId = category.Id, CatName = category.Name };
                // As the server does, a new file takes its category's default revision scheme, at the scheme's first value.
                CatBhv scheme = category == null ? null : d.CatBhvs.FirstOrDefault(b => b.CatId == category.Id && b.Kind == "RevisionScheme" && b.IsDflt);
                RevDef revDef = scheme == null ? null : d.RevDefs.FirstOrDefault(r => r.Id == scheme.BhvId);
                RevSeq primary = revDef == null ? null : d.RevSeqs.FirstOrDefault(q => q.Id == revDef.PrimarySeqId);
                if (primary != null)
                {
                    file.RevDefId = revDef.Id;
                    file.RevLabel = primary.RevValArray[primary.StartIndex];
                }
                SaveContent(file, fileContents);
                d.Files.Add(file);
                KeepLinks(d, file, dependFileIds, dependSources, attachFileIds, attachSources, bom as BOM, fileClassification);
                return file;
            });
        }

        public File AddUploadedFile(long folderId, string fileName, string comment, DateTime lastWrite, long[] dependFileIds, string[] dependSources,
            long[] attachFileIds, string[] attachSources, object bom, FileClassification fileClassification, bool hidden, Guid uploadIdentifier)
        {
            return AddFile(folderId, fileName, comment, lastWrite, dependFileIds, dependSources, attachFileIds, attachSources, bom, fileClassification, hidden, TakeUpload(uploadIdentifier));
        }

        /// <summary>Appends one part to an upload; Guid.Empty starts a new one.</summary>
        public Guid UploadFilePart(Guid uploadIdentifier, byte[] filePart)
        {
            return Read((d, u) =>
            {
                Guid id = uploadIdentifier == Guid.Empty ? Guid.NewGuid() : uploadIdentifier;
                Directory.CreateDirectory(DocumentStore.ContentFolder);
                using (FileStream stream = new FileStream(DocumentStore.UploadPath(id), FileMode.Append, FileAccess.Write))
                    stream.Write(filePart ?? new byte[0], 0, filePart == null ? 0 : filePart.Length);
                return id;
            });
        }

        public File CheckoutFile(long folderId, long fileId, CheckoutFileOptions option, string machine, string localPath, string comment,
            bool downloadFile, bool allowSync, out byte[] fileContents)
        {
            File result = Write((d, u) =>
            {
                File file = FileOf(d, fileId);
                File latest = Latest(d, file.MasterId);
                if (latest.CheckedOut)
                    throw Fault(ErrorCheckedOut, latest.Name + " is checked out.");
                // The checkout makes the tip a new, not yet checked-in version (MaxCkInVerNum stays).
                File working = latest.Copy();
                working.Id = d.NewId();
                working.VerNum = latest.VerNum + 1;
                SaveContent(working, LoadContent(latest.Id));
                d.Files.Add(working);
                // The working version holds the links of the version it copies (a check-in gives it its own).
                CopyLinks(d, latest, working);
                KeepPropValues(d, latest, working);
                working.CheckedOut = true;
                working.CkOutUserId = u.Id;
                working.CkOutSpec = localPath;
                working.CkOutMach = machine;
                working.CkOutDate = DateTime.UtcNow;
                return working;
            });
            fileContents = downloadFile ? LoadContent(result.Id) : null;
            return result;
        }

        public File UndoCheckoutFile(long fileMasterId, bool downloadFile, out byte[] fileContents)
        {
            File result = Write((d, u) =>
            {
                File latest = Latest(d, fileMasterId);
                CheckedOutBy(latest, u);
                ClearCheckout(latest);
                if (latest.VerNum > latest.MaxCkInVerNum)
                    RemoveVersion(d, latest);
                return Latest(d, fileMasterId);
            });
            fileContents = downloadFile ? LoadContent(result.Id) : null;
            return result;
        }

        public File CheckinFile(long fileMasterId, string comment, bool keepCheckedOut, DateTime lastWrite, long[] dependFileIds, string[] dependSources,
            long[] attachFileIds, string[] attachSources, object bom, bool copyBom, string newFileName, FileClassification fileClassification, bool hidden, byte[] fileContents)
        {
            return Checkin(fileMasterId, comment, keepCheckedOut, lastWrite, newFileName, hidden, fileContents, true,
                dependFileIds, dependSources, attachFileIds, attachSources, bom, copyBom, fileClassification);
        }

        /// <summary>Check-in without content: the new version keeps the content of the last one.</summary>
        public File CheckinFile(long fileMasterId, string comment, bool keepCheckedOut, DateTime lastWrite, long[] dependFileIds, string[] dependSources,
            long[] attachFileIds, string[] attachSources, object bom, bool copyBom, string newFileName, FileClassification fileClassification, bool hidden)
        {
            return Checkin(fileMasterId, comment, keepCheckedOut, lastWrite, newFileName, hidden, null, false,
                dependFileIds, dependSources, attachFileIds, attachSources, bom, copyBom, fileClassification);
        }

        public File CheckinUploadedFile(long fileMasterId, string comment, bool keepCheckedOut, DateTime lastWrite, long[] dependFileIds, string[] dependSources,
            long[] attachFileIds, string[] attachSources, object bom, bool copyBom, string newFileName, Guid uploadIdentifier, FileClassification fileClassification, bool hidden)
        {
            return Checkin(fileMasterId, comment, keepCheckedOut, lastWrite, newFileName, hidden, TakeUpload(uploadIdentifier), true,
                dependFileIds, dependSources, attachFileIds, attachSources, bom, copyBom, fileClassification);
        }

        public void DownloadFile(long fileId, bool allowSync, out byte[] fileContents)
        {
            Read((d, u) => FileOf(d, fileId));
            fileContents = LoadContent(fileId);
        }

        /// <summary>The bytes firstByte to lastByte, both included.</summary>
        public byte[] DownloadFilePart(long fileId, long firstByte, long lastByte, bool allowSync)
        {
            Read((d, u) => FileOf(d, fileId));
            byte[] content = LoadContent(fileId);
            long last = Math.Min(lastByte, content.Length - 1);
            if (firstByte < 0 || firstByte > last)
                return new byte[0];
            byte[] part = new byte[last - firstByte + 1];
            Array.Copy(content, firstByte, part, 0, part.Length);
            return part;
        }

        public void DeleteFileFromFolder(long fileMasterId, long folderId)
        {
            Write((d, u) =>
            {
                File latest = Latest(d, fileMasterId);
                if (latest.FolderId != folderId)
                    throw Fault(ErrorNotFound, "The file is not in the folder.");
                if (latest.CheckedOut)
                    throw Fault(ErrorCheckedOut, latest.Name + " is checked out.");
                foreach (File version in Versions(d, fileMasterId).ToList())
                    RemoveVersion(d, version);
            });
        }

        public void MoveFile(long fileMasterId, long sourceFolderId, long destinationFolderId)
        {
            Write((d, u) =>
            {
                FolderOf(d, destinationFolderId);
                File latest = Latest(d, fileMasterId);
                if (latest.FolderId != sourceFolderId)
                    throw Fault(ErrorNotFound, "The file is not in the source folder.");
                if (LatestFiles(d).Any(f => f.FolderId == destinationFolderId && string.Equals(f.Name, latest.Name, StringComparison.OrdinalIgnoreCase)))
                    throw Fault(ErrorAlreadyExists, "File " + latest.Name + " exists in the destination folder.");
                foreach (File version in Versions(d, fileMasterId))
                    version.FolderId = destinationFolderId;
            });
        }

        #endregion

        #region labels

        public Label[] GetAllLabels()
        {
            return Read((d, u) => d.Labels.ToArray());
        }

        public Label FindLabelByName(string labelName)
        {
            return Read((d, u) => d.Labels.FirstOrDefault(l => string.Equals(l.Name, labelName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>Labels the latest version of every file in the folder and below it.</summary>
        public Label AddLabel(long folderId, string labelName, string comment)
        {
            return Write((d, u) =>
            {
                FolderOf(d, folderId);
                if (d.Labels.Any(l => string.Equals(l.Name, labelName, StringComparison.OrdinalIgnoreCase)))
                    throw Fault(ErrorAlreadyExists, "Label " + labelName + " exists.");
                Label label = new Label { Id = d.NewId(), Name = labelName, Comm = comment, FolderId = folderId, CreateDate = DateTime.UtcNow, CreateUserId = u.Id, CreateUserName = u.Name };
                List<Folder> folders = new List<Folder> { FolderOf(d, folderId) };
                AddChildren(d, folderId, true, folders);
                HashSet<long> ids = new HashSet<long>(folders.Select(f => f.Id));
                foreach (File file in LatestFiles(d).Where(f => ids.Contains(f.FolderId)))
                    d.LabelMembers.Add(new StoreLabelMember { LabelId = label.Id, FileId = file.Id, FolderId = file.FolderId });
                d.Labels.Add(label);
                return label;
            });
        }

        public Label UpdateLabel(long labelId, string labelName, string comment)
        {
            return Write((d, u) =>
            {
                Label label = LabelOf(d, labelId);
                if (d.Labels.Any(l => l.Id != labelId && string.Equals(l.Name, labelName, StringComparison.OrdinalIgnoreCase)))
                    throw Fault(ErrorAlreadyExists, "Label " + labelName + " exists.");
                label.Name = labelName;
                label.Comm = comment;
                return label;
            });
        }

        public void DeleteLabel(long labelId)
        {
            Write((d, u) =>
            {
                LabelOf(d, labelId);
                d.Labels.RemoveAll(l => l.Id == labelId);
                d.LabelMembers.RemoveAll(m => m.LabelId == labelId);
            });
        }

        public FileFolder[] GetFileFoldersByLabelId(long labelId)
        {
            return Read((d, u) =>
            {
                LabelOf(d, labelId);
                return d.LabelMembers.Where(m => m.LabelId == labelId)
                    .Select(m => new FileFolder { File = d.Files.FirstOrDefault(f => f.Id == m.FileId), Folder = d.Folders.FirstOrDefault(f => f.Id == m.FolderId) })
                    .Where(ff => ff.File != null).ToArray();
            });
        }

        #endregion

        #region properties

        public PropDef[] GetAllPropertyDefinitions()
        {
            return Read((d, u) => SystemProperties.Definitions);
        }

        /// <summary>The values of the properties of the file versions, one per file and property that exist (the system ones and the users' ones held).</summary>
        public PropInst[] GetProperties(long[] fileIds, long[] propertyDefinitionIds)
        {
            return Read((d, u) => fileIds.SelectMany(id => propertyDefinitionIds, (id, defId) => SystemProperties.Value(d, FileOf(d, id), defId))
                .Where(p => p != null)
                .Concat(d.FilePropValues.Where(v => fileIds.Contains(v.EntityId) && propertyDefinitionIds.Contains(v.PropDefId))
                    .Select(v => new PropInst { EntityId = v.EntityId, PropDefId = v.PropDefId, Val = v.Val, ValTyp = d.FilePropDefs.Single(p => p.Id == v.PropDefId).Typ })).ToArray());
        }

        #endregion

        #region helpers

        private File Checkin(long fileMasterId, string comment, bool keepCheckedOut, DateTime lastWrite, string newFileName, bool hidden, byte[] content, bool hasContent,
            long[] dependFileIds, string[] dependSources, long[] attachFileIds, string[] attachSources, object bom, bool copyBom, FileClassification fileClassification)
        {
            return Write((d, u) =>
            {
                File latest = Latest(d, fileMasterId);
                CheckedOutBy(latest, u);
                return CheckinVersion(d, u, latest, comment, keepCheckedOut, lastWrite, newFileName, hidden, content, hasContent,
                    dependFileIds, dependSources, attachFileIds, attachSources, bom, copyBom, fileClassification);
            });
        }

        /// <summary>
        /// A server-side change of a file that is not checked out (its lifecycle state, revision or category) as a new
        /// checked-in version with the comment, carrying the latest version's content, properties, links, BOM and classification.
        /// </summary>
        internal static File NewVersion(StoreData d, StoreUser u, File latest, string comment)
        {
            File version = CheckinVersion(d, u, latest, comment, false, latest.ModDate, null, latest.Hidden, null, false, null, null, null, null, null, true, latest.FileClass);
            CopyLinks(d, latest, version);
            return version;
        }

        private static File CheckinVersion(StoreData d, StoreUser u, File latest, string comment, bool keepCheckedOut, DateTime lastWrite, string newFileName, bool hidden,
            byte[] content, bool hasContent, long[] dependFileIds, string[] dependSources, long[] attachFileIds, string[] attachSources, object bom, bool copyBom,
            FileClassification fileClassification)
        {
            long fileMasterId = latest.MasterId;
            // A checkout's working version becomes the checked-in one, keeping its id and number.
            bool working = latest.VerNum > latest.MaxCkInVerNum;
            File version = new File
            {
                Id = working ? latest.Id : d.NewId(), MasterId = fileMasterId, FolderId = latest.FolderId,
                Name = string.IsNullOrEmpty(newFileName) ? latest.Name : Path.GetFileName(newFileName),
                VerNum = working ? latest.VerNum : latest.VerNum + 1, MaxCkInVerNum = working ? latest.VerNum : latest.VerNum + 1, Comm = comment, Hidden = hidden,
                IsOnSite = true, CkOutSpec = "", CkOutMach = "",
                CreateDate = DateTime.UtcNow, CkInDate = DateTime.UtcNow, ModDate = lastWrite, CreateUserId = u.Id, CreateUserName = u.Name
            };
            version.Cat = latest.Cat;
            version.RevDefId = latest.RevDefId;
            version.RevLabel = latest.RevLabel;
            version.FileLfCyc = latest.FileLfCyc;
            SaveContent(version, hasContent ? content : LoadContent(latest.Id));
            ClearCheckout(latest);
            if (working)
            {
                d.Files.Remove(latest);
                d.Associations.RemoveAll(a => a.ParFileId == latest.Id);
            }
            if (keepCheckedOut)
            {
                version.CheckedOut = true;
                version.CkOutUserId = u.Id;
                version.CkOutSpec = latest.CkOutSpec;
                version.CkOutMach = latest.CkOutMach;
                version.CkOutDate = DateTime.UtcNow;
            }
            foreach (File old in Versions(d, fileMasterId))
                old.MaxCkInVerNum = version.VerNum;
            d.Files.Add(version);
            if (!working)
                KeepPropValues(d, latest, version);
            KeepLinks(d, version, dependFileIds, dependSources, attachFileIds, attachSources,
                bom as BOM ?? (copyBom && !working ? d.FileBoms.Where(b => b.FileId == latest.Id).Select(b => b.Bom).FirstOrDefault() : null), fileClassification);
            return version;
        }

        private static void CopyLinks(StoreData d, File from, File to)
        {
            foreach (FileAssocLite a in d.Associations.Where(a => a.ParFileId == from.Id).ToList())
                d.Associations.Add(new FileAssocLite { Id = d.NewId(), ParFileId = to.Id, CldFileId = a.CldFileId, Typ = a.Typ, Source = a.Source, RefId = a.RefId, ExpectedVaultPath = a.ExpectedVaultPath });
        }

        /// <summary>A new version keeps the user property values of the version it follows.</summary>
        private static void KeepPropValues(StoreData d, File from, File to)
        {
            d.FilePropValues.AddRange(d.FilePropValues.Where(v => v.EntityId == from.Id).Select(v => new FilePropValue { EntityId = to.Id, PropDefId = v.PropDefId, Val = v.Val }).ToList());
        }

        /// <summary>Keeps the version's links to the versions it depends on and attaches (with their sources), its BOM and classification.</summary>
        private static void KeepLinks(StoreData d, File file, long[] dependFileIds, string[] dependSources, long[] attachFileIds, string[] attachSources,
            BOM bom, FileClassification fileClassification)
        {
            file.FileClass = fileClassification;
            foreach (var link in new[] { Tuple.Create(AssociationType.Dependency, dependFileIds, dependSources), Tuple.Create(AssociationType.Attachment, attachFileIds, attachSources) })
                for (int i = 0; link.Item2 != null && i < link.Item2.Length; i++)
                    d.Associations.Add(new FileAssocLite
                    {
                        Id = d.NewId(), ParFileId = file.Id, CldFileId = FileOf(d, link.Item2[i]).Id, Typ = link.Item1,
                        Source = link.Item3 != null && i < link.Item3.Length ? link.Item3[i] : null
                    });
            if (bom != null)
                d.FileBoms.Add(new FileBom { FileId = file.Id, Bom = bom });
        }

        private static void CheckedOutBy(File latest, StoreUser user)
        {
            if (!latest.CheckedOut)
                throw Fault(ErrorNotCheckedOut, latest.Name + " is not checked out.");
            if (latest.CkOutUserId != user.Id)
                throw Fault(ErrorCheckedOut, latest.Name + " is checked out by another user.");
        }

        private static void ClearCheckout(File file)
        {
            file.CheckedOut = false;
            file.CkOutUserId = 0;
            file.CkOutSpec = "";
            file.CkOutMach = "";
        }

        internal static Folder FolderOf(StoreData d, long folderId)
        {
            Folder folder = d.Folders.FirstOrDefault(f => f.Id == folderId);
            if (folder == null)
                throw Fault(ErrorNotFound, "No folder with id " + folderId + ".");
            return folder;
        }

        internal static File FileOf(StoreData d, long fileId)
        {
            File file = d.Files.FirstOrDefault(f => f.Id == fileId);
            if (file == null)
                throw Fault(ErrorNotFound, "No file with id " + fileId + ".");
            return file;
        }

        private static Label LabelOf(StoreData d, long labelId)
        {
            Label label = d.Labels.FirstOrDefault(l => l.Id == labelId);
            if (label == null)
                throw Fault(ErrorNotFound, "No label with id " + labelId + ".");
            return label;
        }

        internal static IEnumerable<File> Versions(StoreData d, long masterId)
        {
            return d.Files.Where(f => f.MasterId == masterId).OrderBy(f => f.VerNum);
        }

        internal static File Latest(StoreData d, long masterId)
        {
            File latest = Versions(d, masterId).LastOrDefault();
            if (latest == null)
                throw Fault(ErrorNotFound, "No file with master id " + masterId + ".");
            return latest;
        }

        internal static IEnumerable<File> LatestFiles(StoreData d)
        {
            return d.Files.GroupBy(f => f.MasterId).Select(g => g.OrderBy(f => f.VerNum).Last());
        }

        private static void AddChildren(StoreData d, long parentId, bool recurse, List<Folder> result)
        {
            foreach (Folder child in d.Folders.Where(f => f.ParId == parentId).OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase))
            {
                result.Add(child);
                if (recurse)
                    AddChildren(d, child.Id, true, result);
            }
        }

        private static void RemoveVersion(StoreData d, File file)
        {
            d.Files.Remove(file);
            d.LabelMembers.RemoveAll(m => m.FileId == file.Id);
            d.Associations.RemoveAll(a => a.ParFileId == file.Id || a.CldFileId == file.Id);
            if (System.IO.File.Exists(DocumentStore.ContentPath(file.Id)))
                System.IO.File.Delete(DocumentStore.ContentPath(file.Id));
        }

        private static void SaveContent(File file, byte[] content)
        {
            content = content ?? new byte[0];
            Directory.CreateDirectory(DocumentStore.ContentFolder);
            System.IO.File.WriteAllBytes(DocumentStore.ContentPath(file.Id), content);
            file.FileSize = content.Length;
            // The CRC-32 that the clients compute of a local file, so the same content matches.
            uint crc = 0xFFFFFFFF;
            foreach (byte b in content)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            file.Cksum = unchecked((int)~crc);
        }

        private static byte[] LoadContent(long fileId)
        {
            string path = DocumentStore.ContentPath(fileId);
            return System.IO.File.Exists(path) ? System.IO.File.ReadAllBytes(path) : new byte[0];
        }

        private static byte[] TakeUpload(Guid uploadIdentifier)
        {
            string path = DocumentStore.UploadPath(uploadIdentifier);
            if (!System.IO.File.Exists(path))
                throw Fault(ErrorNotFound, "No upload " + uploadIdentifier + ".");
            byte[] content = System.IO.File.ReadAllBytes(path);
            System.IO.File.Delete(path);
            return content;
        }

        #endregion
    }
}
