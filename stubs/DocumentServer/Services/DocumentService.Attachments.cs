// Stand-in for the document server's file attachments as the job handlers use them
// (Autodesk.Connectivity.WebServices): the design-representation attachments a job adds to its
// source file, kept in the store, and the light association records that list them.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public enum FileAssocAlg { Actual, LatestConsumable, LatestTip, ReleasedBiased }

    /// <summary>One association between two file versions, by id.</summary>
    public partial class FileAssocLite
    {
        public long Id { get; set; }
        public long ParFileId { get; set; }
        public long CldFileId { get; set; }
        public AssociationType Typ { get; set; }
        public string Source { get; set; }
        public string RefId { get; set; }
        public string ExpectedVaultPath { get; set; }
    }

    public partial class DocumentService
    {
        /// <summary>
        /// The associations of the file versions: those where a version is the parent, when a child
        /// type is asked, and those where it is the child, when a parent type is asked, of the asked
        /// types only. The store keeps only the associations added through this service.
        /// </summary>
        public FileAssocLite[] GetFileAssociationLitesByIds(long[] fileIds, FileAssocAlg fileAssocAlg,
            FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType,
            bool childRecurse, bool includeLibraryContents, bool includeRelatedDocuments, bool includeHidden)
        {
            return Read((d, u) => d.Associations.Where(a =>
                    (fileIds.Contains(a.ParFileId) && Asked(childAssociationType, a.Typ))
                    || (fileIds.Contains(a.CldFileId) && Asked(parentAssociationType, a.Typ)))
                .ToArray());
        }

        /// <summary>Attaches a file version (the design representation) to a parent version; an attachment already there is kept once.</summary>
        public void AddDesignRepresentationFileAttachment(long parentVersionId, FileAssocParam fileAssocParam)
        {
            Write((d, u) =>
            {
                if (!d.Files.Any(f => f.Id == parentVersionId) || !d.Files.Any(f => f.Id == fileAssocParam.CldFileId))
                    throw Fault(ErrorNotFound, "No such file.");
                d.Associations.RemoveAll(a => a.ParFileId == parentVersionId && a.CldFileId == fileAssocParam.CldFileId);
                d.Associations.Add(new FileAssocLite
                {
                    Id = d.NewId(),
                    ParFileId = parentVersionId,
                    CldFileId = fileAssocParam.CldFileId,
                    Typ = fileAssocParam.Typ,
                    Source = fileAssocParam.Source,
                    RefId = fileAssocParam.RefId,
                    ExpectedVaultPath = fileAssocParam.ExpectedVaultPath
                });
            });
        }

        /// <summary>Detaches every version of a file from a parent version.</summary>
        public void RemoveDesignRepresentationFileAttachment(long parentVersionId, long fileId)
        {
            Write((d, u) =>
            {
                long masterId = d.Files.Where(f => f.Id == fileId).Select(f => f.MasterId).FirstOrDefault();
                HashSet<long> versions = new HashSet<long>(d.Files.Where(f => f.MasterId == masterId).Select(f => f.Id));
                d.Associations.RemoveAll(a => a.ParFileId == parentVersionId && versions.Contains(a.CldFileId));
            });
        }

        private static bool Asked(FileAssociationTypeEnum asked, AssociationType type)
        {
            return (type == AssociationType.Dependency && (asked & FileAssociationTypeEnum.Dependency) != 0)
                || (type == AssociationType.Attachment && (asked & FileAssociationTypeEnum.Attachment) != 0);
        }
    }
}

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<FileAssocLite> Associations = new List<FileAssocLite>();
    }
}

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        /// <summary>
        /// For each file version, the version itself and the versions associated with it as children
        /// of the asked type, each with the path of the folder that holds it.
        /// </summary>
        public FilePathArray[] GetRevisionAssociatedFilePathsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return Read((d, u) => fileIds.Select(id =>
            {
                File file = d.Files.FirstOrDefault(f => f.Id == id);
                if (file == null)
                    throw Fault(ErrorNotFound, "No such file.");
                IEnumerable<File> children = d.Associations
                    .Where(a => a.ParFileId == id && Asked(childAssociationType, a.Typ))
                    .Select(a => d.Files.First(f => f.Id == a.CldFileId));
                return new FilePathArray
                {
                    FilePaths = new[] { file }.Concat(children)
                        .Select(f => new FilePath { File = f, Path = FolderOf(d, f.FolderId).FullName }).ToArray()
                };
            }).ToArray());
        }
    }
}
