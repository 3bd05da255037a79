// Stand-in for the document server's category change of files
// (Autodesk.Connectivity.WebServices.DocumentServiceExtensions): gives each file, as a new version
// with the comment, or each folder the category at the same position. A checked-out file (reported as the
// restriction RestricFileCheckedOut, naming the file), or a category of another entity class, is
// refused.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentServiceExtensions
    {
        /// <summary> Restriction code of a category or revision change: the file is checked out. </summary>
        public const long RestricFileCheckedOut = 1001;

        public File[] UpdateFileCategories(long[] fileMasterIds, long[] categoryIds, string comment)
        {
            if (fileMasterIds.Length != categoryIds.Length)
                throw Fault(ErrorNotSupported, "One category is needed for each file.");
            return Write((d, u) =>
            {
                File[] updated = new File[fileMasterIds.Length];
                for (int i = 0; i < fileMasterIds.Length; i++)
                {
                    File latest = d.Files.Where(f => f.MasterId == fileMasterIds[i]).OrderByDescending(f => f.VerNum).FirstOrDefault();
                    if (latest == null)
                        throw Fault(ErrorNotFound, "No such file.");
                    if (latest.CheckedOut)
                        throw Restricted(ErrorCheckedOut, "'" + latest.Name + "' is checked out.", RestricFileCheckedOut, latest.Name);
                    Cat cat = d.Cats.FirstOrDefault(c => c.Id == categoryIds[i] && c.EntClassId == "FILE");
                    if (cat == null)
                        throw Fault(ErrorNotFound, "No such file category.");
                    latest = DocumentService.NewVersion(d, u, latest, comment);
                    latest.Cat = new CatInfo { CatId = cat.Id, CatName = cat.Name };
                    updated[i] = latest;
                }
                return updated;
            });
        }

        public Folder[] UpdateFolderCategories(long[] folderIds, long[] categoryIds)
        {
            if (folderIds.Length != categoryIds.Length)
                throw Fault(ErrorNotSupported, "One category is needed for each folder.");
            return Write((d, u) =>
            {
                Folder[] updated = new Folder[folderIds.Length];
                for (int i = 0; i < folderIds.Length; i++)
                {
                    Folder folder = d.Folders.FirstOrDefault(f => f.Id == folderIds[i]);
                    if (folder == null)
                        throw Fault(ErrorNotFound, "No such folder.");
                    Cat cat = d.Cats.FirstOrDefault(c => c.Id == categoryIds[i] && c.EntClassId == "FLDR");
                    if (cat == null)
                        throw Fault(ErrorNotFound, "No such folder category.");
                    folder.Cat = new CatInfo { CatId = cat.Id, CatName = cat.Name };
                    updated[i] = folder;
                }
                return updated;
            });
        }
    }
}
