// Stand-in for the document server's history lookup (DocumentService.GetFilesByHistoryType): the
// stand-in keeps one revision per file and releases no version, so the history of a version is all
// the versions of its file, the released ones none, and "and tip" adds the tip version.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public enum FileHistoryTypeOptions
    {
        All = 0,
        Revision = 1,
        RevisionConsumable = 2,
        AllRevisionConsumable = 3,
        RevisionConsumableAndTip = 4,
        AllRevisionConsumableAndTip = 5,
    }

    public partial class DocumentService
    {
        public FileArray[] GetFilesByHistoryType(long[] fileIds, FileHistoryTypeOptions option)
        {
            return Read((d, u) => fileIds.Select(id =>
            {
                File[] versions = Versions(d, FileOf(d, id).MasterId).ToArray();
                if (option == FileHistoryTypeOptions.RevisionConsumable || option == FileHistoryTypeOptions.AllRevisionConsumable)
                    versions = new File[0];
                else if (option == FileHistoryTypeOptions.RevisionConsumableAndTip || option == FileHistoryTypeOptions.AllRevisionConsumableAndTip)
                    versions = versions.Where(f => f.VerNum == f.MaxCkInVerNum).ToArray();
                return new FileArray { Files = versions };
            }).ToArray());
        }
    }
}
