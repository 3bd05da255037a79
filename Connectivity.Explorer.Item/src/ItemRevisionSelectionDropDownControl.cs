/*
 * Drop-down grid that lists the versions of an item for picking. Each row carries the date range
 * it applies to, as a BOMEffectiveRevision. Assigning ItemRevision fetches all iterations for the
 * item's master and builds IDataRow rows with a Latest row on top, restoring an earlier selection
 * when one was captured. QueryPopUp rebuilds the list when ItemSettingsCache.ShowAllItemVersions
 * has changed since the last build, and OnPopupShown sets the column captions on the first popup.
 * GetDataRowInfo turns a chosen row back into an effective revision and an item revision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

using Connectivity.Explorer;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Displays all the item versions in a grid for the the specified ItemRevision.
    /// Also has a special check box for ShowAllVersions setting in ItemSettingsCache
    /// </summary>
    public class ItemRevisionSelectionDropDownControl
       : ItemRevisionGridDropDownControl<ItemRevisionSelectionDropDownControl.IDataRow>
    {
        /// <summary>
        /// Used by each row's ToString. {1,10} right-aligns an empty string in ten characters, so
        /// revision B with state Released gives "B", then ten spaces, then "Released".
        /// </summary>
        private const string FormatString = "{0}{1,10}{2}";
        /// <summary>
        /// Recorded by each non-null ItemRevision assignment. QueryPopUp compares it with the cache
        /// to decide whether to rebuild.
        /// </summary>
        bool m_showAllItemVersionsSettingForLastPopulate = false;
        /// <summary>
        /// Cleared after the first popup, so the caption setup runs only once.
        /// </summary>
        bool m_isFirstTimeShow = true;
        /// <summary>
        /// Last assigned revision, reused by QueryPopUp to rebuild the list.
        /// </summary>
        ItemRevision m_itemRevision;
        /// <summary>
        /// Non-null only while QueryPopUp is rebuilding, so that the setter can re-select the row
        /// chosen before.
        /// </summary>
        IDataRow m_prevSelectedDataRow = null;


        /// <summary>
        /// OnPopupShown addresses grid columns by these same property names.
        /// </summary>
        public interface IDataRow
        {
            string Revision { get; }
            string LifecycleState { get; }
            long VersionNumber { get; }
            bool Latest { get; }
        }

        public ItemRevisionSelectionDropDownControl()
        {
                this.QueryPopUp += new System.ComponentModel.CancelEventHandler(ItemRevisionSelectionDropDownControl_QueryPopUp);
        }

        /// <summary>
        /// Runs before each popup and keeps the existing list when the setting is unchanged.
        /// Otherwise it captures the selection and the setter rebuilds and re-selects it. The
        /// capture is then cleared so that later assignments do not try to restore it.
        /// </summary>
        private void ItemRevisionSelectionDropDownControl_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_showAllItemVersionsSettingForLastPopulate != ItemSettingsCache.ShowAllItemVersions)
            {
                m_prevSelectedDataRow = this.SelectedDataSource;
                this.ItemRevision = m_itemRevision;

                // since we reset the RevisionChangeOption Grid, need to erase Previous selected because latest index may change
                m_prevSelectedDataRow = null;


            }
        }


        protected override void OnPopupShown()
        {
            if (m_isFirstTimeShow)
            {
                // Captions are set only if columns exist at the first popup. The flag is cleared
                // either way, so they are not retried.
                if (Properties.View.Columns.Count > 0)
                {
                    Properties.View.Columns["Revision"].Caption = Resource.RevisionColumnName;
                    Properties.View.Columns["LifecycleState"].Caption = Resource.LifecycleStateColumnName;
                    Properties.View.Columns["VersionNumber"].Caption = Resource.VersionColumnName;
                    Properties.View.Columns["VersionNumber"].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    Properties.View.Columns["Latest"].Visible = false;
                }
                m_isFirstTimeShow = false;
            }
            base.OnPopupShown();
        }






        /// <summary>
        /// For ItemBOMEffRevisionDataRow and GenericDataRow, the effective revision comes from the
        /// row and the item revision is looked up by its iteration id. For ItemRevisionDataRow it
        /// is the reverse: the effective revision is built from the wrapped item revision. For
        /// other row types, or a GenericDataRow whose Tag is not a BOMEffectiveRevision, it is
        /// built from a null item revision. latest always copies the row's flag.
        /// </summary>
        public static void GetDataRowInfo(IDataRow dataRow, ItemDataMgr itemDataMgr, out BOMEffectiveRevision bomEffectiveRev, out ItemRevision itemRevision, out bool latest)
        {
            bomEffectiveRev = null;
            itemRevision = null;
            latest = dataRow.Latest;

            if (dataRow is ItemBOMEffRevisionDataRow)
            {
                ItemBOMEffRevisionDataRow irDataRow = dataRow as ItemBOMEffRevisionDataRow;
                bomEffectiveRev = irDataRow.BOMEffectiveRevision;
            }
            else if (dataRow is GenericDataRow)
            {
                GenericDataRow genericDataRow = dataRow as GenericDataRow;
                bomEffectiveRev = genericDataRow.Tag as BOMEffectiveRevision;
            }
            else if (dataRow is ItemRevisionDataRow)
            {
                ItemRevisionDataRow irDataRow = dataRow as ItemRevisionDataRow;
                itemRevision = irDataRow.ItemRevision;
            }

            // get the itemrevision if not set
            if (bomEffectiveRev != null)
            {
                itemRevision = itemDataMgr.GetItemRevisionByIterationID(bomEffectiveRev.ItemIterationId);
            }
            else
            {
                bomEffectiveRev = new BOMEffectiveRevision(itemRevision);
            }
        }

        /// <summary>
        /// Write-only. A null value is stored and the setter returns at once, leaving the current
        /// rows in place. A master with no filtered revisions and no BOM latest revision also
        /// leaves them unchanged.
        /// </summary>
        public ItemRevision ItemRevision
        {
            set
            {
                m_itemRevision = value;
                if (m_itemRevision == null)
                    return;

                // Recorded before the empty-result return, so QueryPopUp sees this value even when
                // no rows are built.
                m_showAllItemVersionsSettingForLastPopulate = ItemSettingsCache.ShowAllItemVersions;

                // get all itemrevision iterations for the specified master id.
                List<IDataRow> dataRows = new List<IDataRow>();

                // The full list drives the show-all branch. In that branch the filtered list is
                // still needed to find where each version stops applying.
                List<Connectivity.Services.Item.ItemRevision> m_ItemVersions = ItemUI.GetAllItemRevisionsByItemMasterId(m_itemRevision.MasterId);
                ItemRevision bomLatestItemRev = null;
                List<Connectivity.Services.Item.ItemRevision> itemRevisions =
                    ItemUI.FilterAllItemVersionsListToRevisionItemList(m_ItemVersions, false, out bomLatestItemRev);

                if ((itemRevisions == null || itemRevisions.Count == 0) && (bomLatestItemRev == null))
                    return;

                // itemrevision
                if (m_showAllItemVersionsSettingForLastPopulate)
                {
                    bool latestRev = false;

                    // Reversed in place; the matching loop below depends on the resulting order.
                    itemRevisions.Reverse();

                    Connectivity.Services.Item.ItemRevision unsavedItemRevision =
                       m_ItemVersions.FirstOrDefault(x => x.VersionNumber==0);

                    // A version-0 iteration becomes the single Latest row and is removed from the
                    // list, so it gets no regular row.
                    if (unsavedItemRevision != null)
                    {
                        m_ItemVersions.Remove(unsavedItemRevision);

                        BOMEffectiveRevision bomEffectiveRev = new BOMEffectiveRevision(DateTime.Now, unsavedItemRevision);
                        GenericDataRow dataRow = new GenericDataRow(Resource.IDS_BOM_REVISION_LATEST,
                            ItemUI.LifecycleStateName(unsavedItemRevision.HistoricalLifecycleStateId),
                            true, unsavedItemRevision.DisplayVersionNumber);
                        dataRow.Tag = bomEffectiveRev;
                        dataRows.Add(dataRow);
                        latestRev = true;
                    }

                    foreach (Connectivity.Services.Item.ItemRevision itemRev in m_ItemVersions)
                    {
                        // With no version-0 iteration, the first iteration in the list gets a
                        // Latest row and also its own regular row below. latestRev limits this to
                        // one Latest row.
                        if (!latestRev)
                        {
                            BOMEffectiveRevision bomEffectiveRev = new BOMEffectiveRevision(DateTime.Now, itemRev);
                            GenericDataRow dataRow = new GenericDataRow(Resource.IDS_BOM_REVISION_LATEST,
                                ItemUI.LifecycleStateName(itemRev.HistoricalLifecycleStateId),
                                true, itemRev.DisplayVersionNumber);
                            dataRow.Tag = bomEffectiveRev;
                            dataRows.Add(dataRow);

                            latestRev = true;
                        }

                        // match the item revision
                        BOMEffectiveRevision effectiveRevToAdd = null;

                        // Finds where this version stops applying: either a later version of the
                        // same revision, or the first different revision after its own. Example,
                        // with [A v2, B v5] after reversal: A v1 ends one second before A v2 was
                        // created, A v2 ends one second before B v5, and B v5 finds no successor.
                        bool firstOneFound = false;
                        foreach (Connectivity.Services.Item.ItemRevision tmpItemRev in itemRevisions)
                        {
                            if (tmpItemRev.Revision == itemRev.Revision)
                            {
                                // get the nearest version
                                if (itemRev.VersionNumber < tmpItemRev.VersionNumber)
                                {
                                    effectiveRevToAdd = new BOMEffectiveRevision(tmpItemRev.CreateDate.AddSeconds(-1), itemRev);
                                    break;
                                }
                                else
                                {
                                    // this should find the last one so that it can be used.
                                    firstOneFound = true;
                                }
                            }
                            else if (firstOneFound)
                            {
                                effectiveRevToAdd = new BOMEffectiveRevision(tmpItemRev.CreateDate.AddSeconds(-1), itemRev);
                                break;
                            }
                        }

                        // No successor was found, so the row stays open-ended up to now.
                        if (effectiveRevToAdd == null)
                        {
                            effectiveRevToAdd = new BOMEffectiveRevision(DateTime.Now, itemRev);
                        }

                        ItemBOMEffRevisionDataRow itemDataRow = new ItemBOMEffRevisionDataRow(effectiveRevToAdd,
                        ItemUI.LifecycleStateName(itemRev.HistoricalLifecycleStateId), false);

                        dataRows.Add(itemDataRow);
                    }
                }
                else
                {
                    // add bom's latest ItemRevision
                    BOMEffectiveRevision bomEffectiveRev = new BOMEffectiveRevision(DateTime.Now, bomLatestItemRev);
                    // The Latest row takes its version from bomLatestItemRev but its lifecycle
                    // state from the assigned m_itemRevision.
                    GenericDataRow dataRow = new GenericDataRow(Resource.IDS_BOM_REVISION_LATEST, ItemUI.LifecycleStateName(m_itemRevision.HistoricalLifecycleStateId), true, bomLatestItemRev.DisplayVersionNumber);

                    // Effectivity info is kept in the Tag object.
                    dataRow.Tag = bomEffectiveRev;
                    dataRows.Add(dataRow);

                    // The first revision runs to now, and each later one ends one second before
                    // the previous entry's CreateDate. For [C created t3, B created t2, A created
                    // t1], C ends now, B at t3 minus 1s and A at t2 minus 1s.
                    int i = 0;
                    // add the rest of items
                    foreach (Connectivity.Services.Item.ItemRevision itemRev in itemRevisions)
                    {
                        // get the eff info
                        BOMEffectiveRevision bomEffectiveRev2;
                        if (i == 0)
                        {
                            bomEffectiveRev2 = new BOMEffectiveRevision(DateTime.Now, itemRev);
                        }
                        else
                        {
                            ItemRevision tmp = itemRevisions[i - 1];
                            bomEffectiveRev2 = new BOMEffectiveRevision(tmp.CreateDate.AddSeconds(-1), itemRev);
                        }

                        ItemBOMEffRevisionDataRow dataRow2 = new ItemBOMEffRevisionDataRow(bomEffectiveRev2,
                            ItemUI.LifecycleStateName(itemRev.HistoricalLifecycleStateId), false);

                        dataRows.Add(dataRow2);
                        i++;
                    }
                }

                // see if previously selected matches. otherwise recreate and insert the old selection
                IDataRow matchingRow = null;
                // A previous Latest selection maps to row 0. Otherwise the code looks for a
                // non-Latest row with the same VersionNumber.
                if (m_prevSelectedDataRow != null)
                {
                    if (m_prevSelectedDataRow.Latest)
                    {
                        // previous latest, use the latest one
                        matchingRow = dataRows[0];
                    }
                    else
                    {
                        matchingRow = dataRows.FirstOrDefault(x => !x.Latest && x.VersionNumber == m_prevSelectedDataRow.VersionNumber);
                    }

                    if (matchingRow == null)
                    {
                        dataRows.Add(m_prevSelectedDataRow);
                        // The old row is added back and the list re-sorted, but it is not selected
                        // because matchingRow stays null. Adding Int32.MaxValue to the key puts
                        // Latest rows ahead: a Latest version 7 sorts on 2147483654, a regular
                        // version 7 on 7.
                        dataRows = dataRows.OrderByDescending(x => x.VersionNumber + (x.Latest ? Int32.MaxValue : 0)).ToList();
                    }
                }

                // Assigned before selecting, because the index is looked up in the new data
                // source.
                this.DataSource = dataRows;

                if (matchingRow != null)
                {
                    int idx;
                    if (matchingRow.Latest)
                    {
                        // has to be the first one
                        idx = 0;
                    }
                    else
                    {
                        // Matches on both VersionNumber and Latest, so a Latest row and a regular
                        // row of the same version are not confused.
                        idx = this.DataSource.FindIndex(x => (matchingRow.VersionNumber == x.VersionNumber && matchingRow.Latest == x.Latest));
                    }
                    SelectDataSourceByIndex(idx);
                }
            }
        }

        /// <summary>
        /// Subclassed DataRow
        /// </summary>
        public class ItemBOMEffRevisionDataRow : IDataRow
        {
            /// <summary>
            /// Revision and VersionNumber are read from this effective revision on every access;
            /// only the lifecycle name is stored.
            /// </summary>
            BOMEffectiveRevision m_bomEffRev;
            string m_lifecycleState;
            bool m_latest;

            public ItemBOMEffRevisionDataRow(BOMEffectiveRevision bomEffRev, string lifecycleState, bool latest)
            {
                m_bomEffRev = bomEffRev;
                m_lifecycleState = lifecycleState;
                m_latest = latest;
            }

            public string Revision
            {
                get { return m_bomEffRev.RevisionDisplay; }
            }

            public string LifecycleState
            {
                get { return m_lifecycleState; }
            }

            public long VersionNumber
            {
                get { return m_bomEffRev.VersionNumber; }
            }

            public bool Latest
            {
                get { return m_latest; }
            }

            public BOMEffectiveRevision BOMEffectiveRevision
            {
                get { return m_bomEffRev; }
            }

            public override string ToString()
            {
                return string.Format(FormatString,
                    Revision, string.Empty, LifecycleState);
            }
        }

        /// <summary>
        /// Data row wrapping an ItemRevision.
        /// </summary>
        public class ItemRevisionDataRow
             : IDataRow
        {
            protected ItemRevision m_itemRevision;
            protected bool m_latest;

            public ItemRevisionDataRow(ItemRevision ir, bool latest)
            {
                m_itemRevision = ir;
                m_latest = latest;
            }

            public override string ToString()
            {
                return string.Format(FormatString,
                    Revision, string.Empty, LifecycleState);
            }


            public ItemRevision ItemRevision
            {
                get { return m_itemRevision; }
            }

            public string Revision
            {
                get { return m_itemRevision.Revision; }
            }

            /// <summary>
            /// Resolved through ItemUI on every read, from the wrapped revision's historical state
            /// id.
            /// </summary>
            public string LifecycleState
            {
                get { return ItemUI.LifecycleStateName(m_itemRevision.HistoricalLifecycleStateId); }
            }

            public long VersionNumber
            {
                get { return m_itemRevision.VersionNumber; }
            }

            public bool Latest
            {
                get { return m_latest; }
            }
        }

        public class GenericDataRow
             : IDataRow
        {
            string m_revision;
            string m_lifeCycleState;
            bool m_latest;
            /// <summary>
            /// Version shown for the row. For the Latest rows built in this file it is the tip
            /// iteration's DisplayVersionNumber.
            /// </summary>
            long m_tipVersionNumber;
            /// <summary>
            /// Public and untyped. In this file it holds the BOMEffectiveRevision that
            /// GetDataRowInfo reads back.
            /// </summary>
            public object Tag;

            public GenericDataRow(string revision, string lifeCycleState, bool latest, long tipVersionNumber)
            {
                m_revision = revision;
                m_lifeCycleState = lifeCycleState;
                m_latest = latest;
                m_tipVersionNumber = tipVersionNumber;
            }

            public override string ToString()
            {
                return string.Format(FormatString,
                    Revision, string.Empty, LifecycleState);
            }

            public string Revision
            {
                get { return m_revision; }
            }

            public string LifecycleState
            {
                get { return m_lifeCycleState; }
            }

            public long VersionNumber
            {
                get { return m_tipVersionNumber; }
            }

            public bool Latest
            {
                get { return m_latest; }
            }
        }

    }
}
