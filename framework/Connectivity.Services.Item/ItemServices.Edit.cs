using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.Foundation;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// Item edits beyond create/commit: property values, deletes and purges, item numbers and
    /// revisions, replacing items by others, and the file links and attachments of an item in edit.
    /// </summary>
    public partial class ItemServices
    {
        #region properties

        /// <summary> Sets property values of item iterations in edit, one array of values an iteration. </summary>
        public List<ItemRevision> UpdateItemProperties(Connection connection, long[] iterationIds, WS.PropInstParamArray[] propertyArrays)
        {
            return Wrap(connection, Service(connection).UpdateItemProperties(iterationIds, propertyArrays));
        }

        /// <summary> Sets property values of item iterations in edit: value i is of property i of iteration i. </summary>
        public List<ItemRevision> UpdateItemProperties(Connection connection, long[] iterationIds, long[] propertyDefinitionIds, object[] values)
        {
            List<long> ids = iterationIds.Distinct().ToList();
            WS.PropInstParamArray[] arrays = ids.Select(id => new WS.PropInstParamArray
            {
                Items = Enumerable.Range(0, iterationIds.Length).Where(i => iterationIds[i] == id)
                    .Select(i => new WS.PropInstParam { PropDefId = propertyDefinitionIds[i], Val = values[i] }).ToArray()
            }).ToArray();
            return UpdateItemProperties(connection, ids.ToArray(), arrays);
        }

        /// <summary>
        /// Adds properties to the items (by master) and removes others: a removed property loses
        /// its value in a new committed iteration; an added one has none until it is set.
        /// </summary>
        public List<ItemRevision> UpdateItemPropertyDefinitions(Connection connection, List<long> masterIds, long[] addedPropertyDefinitionIds, long[] removedPropertyDefinitionIds)
        {
            List<ItemRevision> result = new List<ItemRevision>();
            foreach (long masterId in masterIds.Distinct())
            {
                if (removedPropertyDefinitionIds == null || removedPropertyDefinitionIds.Length == 0)
                {
                    result.Add(GetTipItemRevision(connection, masterId, true));
                    continue;
                }
                WS.Item edit = Service(connection).EditItem(masterId);
                Service(connection).UpdateItemProperties(new[] { edit.Id }, new[] { new WS.PropInstParamArray
                {
                    Items = removedPropertyDefinitionIds.Select(id => new WS.PropInstParam { PropDefId = id, Val = null }).ToArray()
                } });
                result.AddRange(Wrap(connection, Service(connection).UpdateAndCommitItems(new[] { edit })));
            }
            return result;
        }

        #endregion

        #region delete and purge

        /// <summary> What keeps the items (by iteration) from being deleted; empty when nothing does. </summary>
        public List<ProductRestriction> GetDeleteItemRestrictionsByIds(Connection connection, List<long> iterationIds)
        {
            return Service(connection).GetDeleteItemRestrictionsByIds(iterationIds.ToArray())
                .Select(r => new ProductRestriction(r.Code, r.ItemId, r.Params.Cast<object>().ToArray())).ToList();
        }

        /// <summary> Deletes the items and takes them out of the BOMs that use them. </summary>
        public void DeleteItemsUnconditional(Connection connection, List<ItemRevision> itemRevisions)
        {
            Service(connection).DeleteItemsUnconditional(itemRevisions.Select(i => i.MasterID).Distinct().ToArray());
        }

        /// <summary> Purges the item's committed iterations before its latest one. </summary>
        public WS.ItemDelStatus DeleteItemVersionsByMasterItemId(Connection connection, long masterId)
        {
            return Service(connection).DeleteItemVersionsByMasterItemId(masterId);
        }

        #endregion

        #region numbers and revisions

        /// <summary> Gives the items (by master, EntityId of each record) their new numbers. </summary>
        public List<ItemRevision> CommitItemNumbers(Connection connection, List<NumberRecord> numberRecords)
        {
            return Wrap(connection, Service(connection).CommitItemNumbers(numberRecords.Select(r => r.EntityId).ToArray(), numberRecords.Select(r => r.Number).ToArray()));
        }

        /// <summary> The stand-in server reserves no numbers, so none is left over to give back. </summary>
        public void DeleteUnusedItemNumbers(Connection connection, List<long> itemMasterIds)
        {
        }

        /// <summary> Gives the item in edit the revision label (of the revision scheme it keeps). </summary>
        public ItemRevision UpdateRevisionDefinitionAndNumbers(Connection connection, ItemRevision itemRevision, long revisionSchemeId, string revision, string comment)
        {
            ItemRevision updated = Wrap(connection, Service(connection).UpdateItemRevisionNumber(itemRevision.IterationID, revision));
            updated.RevisionSchemeId = revisionSchemeId;
            return updated;
        }

        #endregion

        #region replace items

        /// <summary> Moves the links of each original item (by iteration) to the item that replaces it; returns the replacing items in edit. </summary>
        public List<ItemRevision> ReassignComponentsToItems(Connection connection, IEnumerable<long> originalIterationIds, IEnumerable<long> replacementIterationIds)
        {
            return Wrap(connection, Service(connection).ReassignComponentsToItems(originalIterationIds.ToArray(), replacementIterationIds.ToArray()));
        }

        /// <summary> Queues design components to become items; the store keeps no components, so there is none to queue. </summary>
        public void AddComponentsToPromote(Connection connection, List<long> componentIds, bool autoAssignFirstDuplicate, WS.ItemAssignAll assignAll)
        {
            if (componentIds.Count > 0)
                throw new InvalidOperationException("The components are not in the vault's BOMs.");
        }

        #endregion

        #region file links

        private static readonly WS.ItemFileLnkTyp[] s_designLinkTypes =
        {
            WS.ItemFileLnkTyp.Primary, WS.ItemFileLnkTyp.PrimarySub, WS.ItemFileLnkTyp.Secondary, WS.ItemFileLnkTyp.SecondarySub, WS.ItemFileLnkTyp.StandardComponent,
        };

        /// <summary>
        /// Sets the design-file links of the item in edit: its primary file (0 for none) and the
        /// files of each other kind (attachments are kept apart, see UpdateAttachments).
        /// </summary>
        public ItemRevision UpdateItemFileAssociations(Connection connection, ItemRevision itemRevision, long primaryFileId, bool primaryIsNew,
            List<long> attachments, List<long> presentations, List<long> links, List<long> derivatives)
        {
            List<long> fileIds = new List<long>();
            List<WS.ItemFileLnkTyp> types = new List<WS.ItemFileLnkTyp>();
            Action<IEnumerable<long>, ItemFileLinkType> add = (ids, type) =>
            {
                foreach (long id in ids ?? Enumerable.Empty<long>())
                {
                    fileIds.Add(id);
                    types.Add((WS.ItemFileLnkTyp)type);
                }
            };
            if (primaryFileId > 0)
                add(new[] { primaryFileId }, ItemFileLinkType.Primary);
            add(derivatives, ItemFileLinkType.Derivative_X_File);
            add(presentations, ItemFileLinkType.Manifestation_X_File);
            add(links, ItemFileLinkType.Visualization_X_File);
            add(attachments, ItemFileLinkType.Original_X_File);
            WS.ItemFileLnkTyp[] replaced = attachments != null && attachments.Count > 0
                ? s_designLinkTypes.Concat(new[] { WS.ItemFileLnkTyp.Tertiary }).ToArray() : s_designLinkTypes;
            return Wrap(connection, Service(connection).UpdateItemFileAssociations(itemRevision.IterationID, replaced, fileIds.ToArray(), types.ToArray()));
        }

        /// <summary> Sets the attachments of the item in edit to the given file versions. </summary>
        public ItemRevision UpdateAttachments(Connection connection, ItemRevision itemRevision, List<PinnedAttachment> attachments)
        {
            return Wrap(connection, Service(connection).UpdateItemFileAssociations(itemRevision.IterationID, new[] { WS.ItemFileLnkTyp.Tertiary },
                attachments.Select(a => a.FileIterationId).ToArray(), attachments.Select(a => WS.ItemFileLnkTyp.Tertiary).ToArray()));
        }

        #endregion
    }
}
