// Stand-in for the document server's history lookup (DocumentService.GetFilesByHistoryType): the
// stand-in keeps one revision per file, so the history of a version is all the versions of its file,
// the consumable ones those in a released lifecycle state, and "and tip" adds the tip version.
using System.Collections.Generic;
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
                HashSet<long> released = new HashSet<long>(d.LfCycDefs.SelectMany(l => l.StateArray ?? new LfCycState[0]).Where(s => s.IsReleasedState).Select(s => s.Id));
                if (option == FileHistoryTypeOptions.RevisionConsumable || option == FileHistoryTypeOptions.AllRevisionConsumable)
                    versions = versions.Where(f => f.FileLfCyc != null && released.Contains(f.FileLfCyc.LfCycStateId)).ToArray();
                else if (option == FileHistoryTypeOptions.RevisionConsumableAndTip || option == FileHistoryTypeOptions.AllRevisionConsumableAndTip)
                    versions = versions.Where(f => (f.FileLfCyc != null && released.Contains(f.FileLfCyc.LfCycStateId)) || f.VerNum == f.MaxCkInVerNum).ToArray();
                return new FileArray { Files = versions };
            }).ToArray());
        }
    }
}
