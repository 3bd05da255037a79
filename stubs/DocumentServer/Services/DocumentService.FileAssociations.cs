// Stand-in for the document server's document service: the associations of files and the paths of
// the files linked to them (their parents or children), from the links that adding and checking in
// keep in the store (d.Associations); the latest calls give the latest versions' links.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>The associations of one file.</summary>
    public partial class FileAssocArray
    {
        public FileAssoc[] FileAssocs { get; set; }
    }

    public partial class DocumentService
    {
        /// <summary> For each file version, its associations. </summary>
        public FileAssocArray[] GetFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            return Read((d, u) => fileIds.Select(id => new FileAssocArray
            {
                FileAssocs = Linked(d, FileOf(d, id), parentAssociationType, parentRecurse, childAssociationType, childRecurse, false).ToArray()
            }).ToArray());
        }

        /// <summary> For each file version, its path and the paths of its linked files. </summary>
        public FilePathArray[] GetAssociatedFilePathsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            return Read((d, u) => fileIds.Select(id => new FilePathArray
            {
                FilePaths = new[] { FileOf(d, id) }
                    .Concat(Linked(d, FileOf(d, id), parentAssociationType, parentRecurse, childAssociationType, childRecurse, false).SelectMany(a => new[] { a.ParFile, a.CldFile }))
                    .GroupBy(f => f.Id).Select(g => new FilePath { File = g.First(), Path = FolderOf(d, g.First().FolderId).FullName }).ToArray()
            }).ToArray());
        }

        /// <summary> For each file (latest version of each master), its associations with the latest versions of its linked files. </summary>
        public FileAssocArray[] GetLatestFileAssociationsByMasterIds(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return Read((d, u) => fileMasterIds.Select(id => new FileAssocArray
            {
                FileAssocs = Linked(d, Latest(d, id), parentAssociationType, parentRecurse, childAssociationType, childRecurse, true).ToArray()
            }).ToArray());
        }

        /// <summary>
        /// The links of the file version: to its parents of the parent types and its children of the
        /// child types, each level below when recursing. With latest, only the latest versions' links
        /// count, and a linked file is its latest version.
        /// </summary>
        internal static List<FileAssoc> Linked(StoreData d, File file, FileAssociationTypeEnum parentType, bool parentRecurse,
            FileAssociationTypeEnum childType, bool childRecurse, bool latest)
        {
            Func<long, File> version = id => latest ? Latest(d, FileOf(d, id).MasterId) : FileOf(d, id);
            List<FileAssocLite> links = d.Associations.Where(a => !latest || version(a.ParFileId).Id == a.ParFileId).ToList();
            List<FileAssoc> found = new List<FileAssoc>();
            Walk(links, file, parentType, parentRecurse, true, version, found, new HashSet<long>());
            Walk(links, file, childType, childRecurse, false, version, found, new HashSet<long>());
            return found;
        }

        private static void Walk(List<FileAssocLite> links, File file, FileAssociationTypeEnum type, bool recurse, bool up, Func<long, File> version,
            List<FileAssoc> found, HashSet<long> seen)
        {
            if (!seen.Add(file.Id))
                return;
            foreach (FileAssocLite a in links.Where(a => Asked(type, a.Typ) && version(up ? a.CldFileId : a.ParFileId).Id == file.Id))
            {
                FileAssoc link = new FileAssoc { Id = a.Id, ParFile = version(a.ParFileId), CldFile = version(a.CldFileId), Typ = a.Typ, Source = a.Source, RefId = a.RefId };
                if (!found.Any(f => f.ParFile.Id == link.ParFile.Id && f.CldFile.Id == link.CldFile.Id && f.Typ == link.Typ))
                    found.Add(link);
                if (recurse)
                    Walk(links, up ? link.ParFile : link.CldFile, type, true, up, version, found, seen);
            }
        }
    }
}
