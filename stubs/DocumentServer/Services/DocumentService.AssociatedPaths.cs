// Stand-in for the document server's document service: the vault paths of files and of the files
// linked to them (their parents or children).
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
        /// <summary> For each file, the path of its latest version and of that version's linked files, as GetRevisionAssociatedFilePathsByIds gives them. </summary>
        public FilePathArray[] GetLatestAssociatedFilePathsByMasterIds(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            long[] latestIds = Read((d, u) => fileMasterIds.Select(id => Latest(d, id).Id).ToArray());
            return GetRevisionAssociatedFilePathsByIds(latestIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
        }
    }
}
