using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary> Why a file is in an item's package. </summary>
    public enum ItemPackAndGoInfoAssociationType
    {
        /// <summary> The file the packaged item itself is made from (its primary link). </summary>
        Filename,
        /// <summary> A design file of an item in the packaged item's BOM. </summary>
        BOM,
        /// <summary> A file attached to one of the items (related files only). </summary>
        Attachment,
    }

    /// <summary> One file of an item's package: the file version and how it got there. </summary>
    public class ItemPackAndGoInfo
    {
        public ItemPackAndGoInfo(long itemIterationId, long fileIterationId, ItemPackAndGoInfoAssociationType type)
        {
            ItemIterationId = itemIterationId;
            FileIterationId = fileIterationId;
            Type = type;
        }

        public long ItemIterationId { get; private set; }

        public long FileIterationId { get; private set; }

        public ItemPackAndGoInfoAssociationType Type { get; private set; }
    }

    public partial class ItemServices
    {
        /// <summary>
        /// The files of an item's package: the design files of the iteration and of every item in
        /// its BOM (as of the date), and with relatedFiles the items' attachments too. Each file
        /// version is listed once.
        /// </summary>
        public List<ItemPackAndGoInfo> GetItemPackAndGoInfo(Connection connection, long itemIterationId,
            BOMLinkAndRevisions.BOMType bomType, DateTime effectiveDate, bool relatedFiles)
        {
            BOMLinkAndRevisions bom = GetAllBOMLinksAndRevisionsByDate(connection, itemIterationId, effectiveDate, bomType,
                BOMLinkAndRevisions.BOMViewEditOptions.AllLevels);
            List<long> itemIds = new List<long> { itemIterationId };
            itemIds.AddRange(bom.GetItemIterationDependencies().Where(l => l.IsIncluded).Select(l => l.ChildItemIterationID));
            itemIds = itemIds.Distinct().ToList();

            List<ItemPackAndGoInfo> infos = new List<ItemPackAndGoInfo>();
            HashSet<long> seen = new HashSet<long>();
            foreach (WS.ItemFileAssoc link in Service(connection).GetItemFileAssociationsByItemIds(itemIds.ToArray()))
            {
                ItemPackAndGoInfoAssociationType type;
                if (link.Typ == WS.ItemFileLnkTyp.Tertiary)
                {
                    if (!relatedFiles)
                        continue;
                    type = ItemPackAndGoInfoAssociationType.Attachment;
                }
                else if (link.ParItemId == itemIterationId && link.Typ == WS.ItemFileLnkTyp.Primary)
                    type = ItemPackAndGoInfoAssociationType.Filename;
                else
                    type = ItemPackAndGoInfoAssociationType.BOM;
                if (seen.Add(link.CldFileId))
                    infos.Add(new ItemPackAndGoInfo(link.ParItemId, link.CldFileId, type));
            }
            return infos;
        }
    }
}
