// Stand-in for the document server's item service (Autodesk.Connectivity.WebServices.ItemService):
// the iterations of an item and the items that link a file with given link types.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary> Link types to match, as flags (one bit per ItemFileLnkTyp). </summary>
    [System.Flags]
    public enum ItemFileLnkTypOpt
    {
        None = 0,
        Primary = 1 << ItemFileLnkTyp.Primary,
        PrimarySub = 1 << ItemFileLnkTyp.PrimarySub,
        Secondary = 1 << ItemFileLnkTyp.Secondary,
        SecondarySub = 1 << ItemFileLnkTyp.SecondarySub,
        StandardComponent = 1 << ItemFileLnkTyp.StandardComponent,
        Tertiary = 1 << ItemFileLnkTyp.Tertiary,
    }

    public partial class ItemService
    {
        /// <summary> Every iteration of the item the caller may see (the committed ones and the caller's edit), oldest first. </summary>
        public Item[] GetItemHistoryByItemMasterId(long masterId)
        {
            return Read((d, u) => d.Items.Where(i => i.MasterId == masterId && (i.Committed || i.EditUserId == u.Id))
                .OrderBy(i => i.VerNum).ToArray());
        }

        /// <summary> The latest items that link the file's master with one of the given link types. </summary>
        public Item[] GetItemsByFileIdAndLinkTypeOptions(long fileId, ItemFileLnkTypOpt options)
        {
            return Read((d, u) =>
            {
                File file = d.Files.FirstOrDefault(f => f.Id == fileId);
                if (file == null)
                    throw Fault(ErrorNotFound, "No file " + fileId + ".");
                return d.Items.Select(i => i.MasterId).Distinct().Select(m => Latest(d, m))
                    .Where(i => i != null && d.ItemFileAssocs.Any(a => a.ParItemId == i.Id && a.CldFileMasterId == file.MasterId
                        && (options & (ItemFileLnkTypOpt)(1 << (int)a.Typ)) != 0)).ToArray();
            });
        }
    }
}
