// Stand-in for the document server's promote (Autodesk.Connectivity.WebServices.ItemService): files
// (or the primary files of items) are queued for a user, ordered, then each becomes an item in edit
// linked to it as primary (the item that already has it as primary is opened for edit instead), which
// its user's next EditItem checks out (returns) once. The links between the files are not turned into
// BOM rows (no component links are promoted); the queue and the results are kept per user in this process.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary> Whether a promote also makes items of the components below the ones named. </summary>
    public enum ItemAssignAll
    {
        Default = 0,
        NONE = 1,
        ALL = 2,
    }

    /// <summary> The components to promote in order: those that become items, and those whose links follow. </summary>
    public class GetPromoteOrderResults
    {
        public long[] PrimaryArray { get; set; }
        public long[] NonPrimaryArray { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public partial class ItemService
    {
        private class PromoteSession
        {
            public readonly List<long> FileIds = new List<long>();
            public DateTime Timestamp;
            public readonly List<long> ItemIds = new List<long>();
        }

        private static readonly Dictionary<long, PromoteSession> s_promotes = new Dictionary<long, PromoteSession>();

        /// <summary> The iterations a promote made or opened that their user has not yet checked out (edited). </summary>
        private static readonly HashSet<long> s_promotedNotCheckedOut = new HashSet<long>();

        /// <summary> Starts a promote of the given file versions for the caller. </summary>
        public void AddFilesToPromote(long[] fileIds, ItemAssignAll assignAll)
        {
            Read((d, u) =>
            {
                foreach (long fileId in fileIds)
                {
                    if (!d.Files.Any(f => f.Id == fileId))
                        throw Fault(ErrorNotFound, "No file " + fileId + ".");
                }
                Session(u, true).FileIds.AddRange(fileIds.Distinct());
                return 0;
            });
        }

        /// <summary> Starts a promote of the primary files of the given items (an update from their files). </summary>
        public void UpdatePromoteComponents(long[] itemIds)
        {
            Read((d, u) =>
            {
                long[] fileIds = d.ItemFileAssocs.Where(a => itemIds.Contains(a.ParItemId) && a.Typ == ItemFileLnkTyp.Primary)
                    .Select(a => LatestFileId(d, a.CldFileMasterId)).Distinct().ToArray();
                Session(u, true).FileIds.AddRange(fileIds);
                return 0;
            });
        }

        /// <summary> The order of the caller's queued components, and the time that names this promote. </summary>
        public GetPromoteOrderResults GetPromoteComponentOrder()
        {
            return Read((d, u) =>
            {
                PromoteSession session = Session(u, false);
                if (session == null)
                    throw Fault(ErrorNotSupported, "Nothing is queued to promote.");
                session.Timestamp = DateTime.Now;
                return new GetPromoteOrderResults { PrimaryArray = session.FileIds.ToArray(), NonPrimaryArray = new long[0], Timestamp = session.Timestamp };
            });
        }

        /// <summary> Makes (or opens for edit) the item of each component file, linked to it as primary. </summary>
        public void PromoteComponents(DateTime timestamp, long[] componentIds)
        {
            Write((d, u) =>
            {
                PromoteSession session = Session(u, false);
                if (session == null || session.Timestamp != timestamp)
                    throw Fault(ErrorNotSupported, "No promote at " + timestamp + ".");
                foreach (long fileId in componentIds)
                {
                    File file = d.Files.FirstOrDefault(f => f.Id == fileId);
                    if (file == null)
                        throw Fault(ErrorNotFound, "No file " + fileId + ".");
                    Item item = PromotedItem(d, u, file);
                    d.ItemFileAssocs.RemoveAll(a => a.ParItemId == item.Id && (a.Typ == ItemFileLnkTyp.Primary || a.CldFileMasterId == file.MasterId));
                    d.ItemFileAssocs.Add(new ItemFileAssoc { Id = d.NewId(), ParItemId = item.Id, CldFileMasterId = file.MasterId, CldFileId = file.Id, FileName = file.Name, Typ = ItemFileLnkTyp.Primary });
                    if (!session.ItemIds.Contains(item.Id))
                        session.ItemIds.Add(item.Id);
                    lock (s_promotedNotCheckedOut)
                        s_promotedNotCheckedOut.Add(item.Id);
                }
            });
        }

        /// <summary> No component links are promoted: the files' links are not turned into BOM rows. </summary>
        public void PromoteComponentLinks(long[] componentIds)
        {
        }

        /// <summary> The items the caller's promote made or opened; ends the promote. </summary>
        public Item[] GetPromoteComponentsResults(DateTime timestamp)
        {
            return Read((d, u) =>
            {
                PromoteSession session = Session(u, false);
                if (session == null || session.Timestamp != timestamp)
                    return new Item[0];
                lock (s_promotes)
                    s_promotes.Remove(u.Id);
                return session.ItemIds.Select(id => d.Items.FirstOrDefault(i => i.Id == id)).Where(i => i != null).ToArray();
            });
        }

        private static PromoteSession Session(StoreUser user, bool create)
        {
            lock (s_promotes)
            {
                PromoteSession session;
                if (!s_promotes.TryGetValue(user.Id, out session) && create)
                    s_promotes[user.Id] = session = new PromoteSession();
                return session;
            }
        }

        /// <summary> Whether the iteration came from a promote and was not yet checked out; it counts as checked out from now on. </summary>
        private static bool CheckOutPromoted(long itemId)
        {
            lock (s_promotedNotCheckedOut)
                return s_promotedNotCheckedOut.Remove(itemId);
        }

        private static long LatestFileId(StoreData d, long fileMasterId)
        {
            File latest = d.Files.Where(f => f.MasterId == fileMasterId).OrderByDescending(f => f.VerNum).FirstOrDefault();
            return latest == null ? 0 : latest.Id;
        }

        /// <summary> The caller's edit of the item that has the file as primary; a new item named after the file, of the default item category, when none has. </summary>
        private static Item PromotedItem(StoreData d, StoreUser u, File file)
        {
            long masterId = d.ItemFileAssocs.Where(a => a.CldFileMasterId == file.MasterId && a.Typ == ItemFileLnkTyp.Primary)
                .Select(a => MasterOf(d, a.ParItemId)).FirstOrDefault(m => m != 0);
            if (masterId != 0)
            {
                Item open = d.Items.FirstOrDefault(i => i.MasterId == masterId && !i.Committed);
                if (open != null && open.EditUserId != u.Id)
                    throw Fault(ErrorCheckedOut, "The item is in edit.");
                return open ?? Edit(d, u, masterId);
            }
            long id = d.NewId();
            string number;
            do number = (d.NextItemNumber++).ToString();
            while (d.Items.Any(i => i.ItemNum == number));
            Item item = new Item
            {
                Id = id, MasterId = id, RevId = id, ItemNum = number, RevNum = "", Title = System.IO.Path.GetFileNameWithoutExtension(file.Name), Detail = "",
                CatId = d.Cats.Where(c => c.EntClassId == "ITEM" && c.IsDflt).Select(c => c.Id).FirstOrDefault(), UnitId = DefaultUnit(d).Id, VerNum = 1, Locked = false, Committed = false,
                EditUserId = u.Id, CreateDate = DateTime.Now, LastModDate = DateTime.Now, LastModUserName = u.Name,
            };
            d.Items.Add(item);
            return item;
        }
    }
}
