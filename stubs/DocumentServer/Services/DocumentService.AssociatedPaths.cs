// Stand-in for the document server's document service: the vault paths of the files linked to
// files (their parents or children). The stand-in's store keeps no links between files (adding and
// checking in take the links and drop them), so each file asked about has none.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public enum FileAssociationTypeEnum
    {
        None = 0,
        Dependency = 1,
        Attachment = 2,
        All = 3
    }

    public class FilePath
    {
        public File File { get; set; }

        public string Path { get; set; }
    }

    public class FilePathArray
    {
        public FilePath[] FilePaths { get; set; }
    }

    public partial class DocumentService
    {
        /// <summary> For each file (latest version of each master), the paths of its linked files. </summary>
        public FilePathArray[] GetLatestAssociatedFilePathsByMasterIds(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return Read((d, u) => fileMasterIds.Select(id =>
            {
                Latest(d, id);
                return new FilePathArray { FilePaths = new FilePath[0] };
            }).ToArray());
        }
    }
}
