/*
 * Configures a BOM grid that shows reference-designator rows grouped by installation and then by
 * location. The constructor writes display metadata for each column it handles, replacing any
 * entry the base state already made. It then turns on the group-by box and moves the two
 * reference-designator grouping columns out of the visible list and into Groupings. Reset rebuilds
 * the visible columns from scratch and repeats the grouping setup, so a reset returns to the same
 * grouped view. CreateUIElement returns null for every key, so no cell editors are supplied.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Document.Currency;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.GridState;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using System.Web;

namespace Connectivity.Explorer.Item
{
    public class ItemRevBOMShowRefDesGridState : ItemBOMGridState
    {
        public ItemRevBOMShowRefDesGridState()
        {
            // Number can be sorted and filtered using natural sort, so "2" comes before "10", but
            // it cannot be grouped or moved.
            ColumnMetaData cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = false;
            cm.CanBeMoved = false;
            cm.CanBeSorted = true;
            cm.UseNaturalSort = true;
            // The ContainsKey check chooses Add for a new key and the indexer for an existing one,
            // so the settings here win over an entry made earlier for the same column. The same
            // pattern repeats for every column below.
            if (!this.ColumnSetupInfo.ContainsKey("Number"))
            {
                this.ColumnSetupInfo.Add("Number", cm);
            }
            else
            {
                this.ColumnSetupInfo["Number"] = cm;
            }

            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;
            cm.UseNaturalSort = true;
            if (!this.ColumnSetupInfo.ContainsKey("ItemDetailId_BomRow"))
            {
                this.ColumnSetupInfo.Add("ItemDetailId_BomRow", cm);
            }
            else
            {
                this.ColumnSetupInfo["ItemDetailId_BomRow"] = cm;
            }

            // Installation and Location can be grouped, moved and sorted, but not filtered.
            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = false;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;
            if (!this.ColumnSetupInfo.ContainsKey("RefDes:Installation"))
            {
                this.ColumnSetupInfo.Add("RefDes:Installation", cm);
            }
            else
            {
                this.ColumnSetupInfo["RefDes:Installation"] = cm;
            }

            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = false;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;
            if (!this.ColumnSetupInfo.ContainsKey("RefDes:Location"))
            {
                this.ColumnSetupInfo.Add("RefDes:Location", cm);
            }
            else
            {
                this.ColumnSetupInfo["RefDes:Location"] = cm;
            }

            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;
            if (!this.ColumnSetupInfo.ContainsKey("RefDes:Tag"))
            {
                this.ColumnSetupInfo.Add("RefDes:Tag", cm);
            }
            else
            {
                this.ColumnSetupInfo["RefDes:Tag"] = cm;
            }

            // CO columns
            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;

            // Title(Item,CO) and State(Ver) receive the same ColumnMetaData instance, so changing
            // that object through one entry also changes the other.
            if (!this.ColumnSetupInfo.ContainsKey("Title(Item,CO)"))
            {
                this.ColumnSetupInfo.Add("Title(Item,CO)", cm);
            }
            else
            {
                this.ColumnSetupInfo["Title(Item,CO)"] = cm;
            }

            if (!this.ColumnSetupInfo.ContainsKey("State(Ver)"))
            {
                this.ColumnSetupInfo.Add("State(Ver)", cm);
            }
            else
            {
                this.ColumnSetupInfo["State(Ver)"] = cm;
            }

            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;
            cm.UseNaturalSort = true;
            if (!this.ColumnSetupInfo.ContainsKey("Revision"))
            {
                this.ColumnSetupInfo.Add("Revision", cm);
            }
            else
            {
                this.ColumnSetupInfo["Revision"] = cm;
            }

            // Each grouping column is removed from Columns before it is added to Groupings, so it
            // is not also listed as a visible column.
            this.GroupByBox = true;
            this.Columns.Remove("RefDes:Installation");
            ((GridSortedColumns)this.Groupings).Add("RefDes:Installation", false);
            // After this step, Installation comes before Location in Groupings. The
            // LatestObsolete_BomRow entry, which is registered outside this constructor, is then
            // given a fixed width of 26.
            this.Columns.Remove("RefDes:Location");
            ((GridSortedColumns)this.Groupings).Add("RefDes:Location", false);
            ((ColumnMetaData)this.ColumnSetupInfo["LatestObsolete_BomRow"]).FixedWidth = 26;
        }

        /// <summary>
        /// Returning null for every property key means this state supplies no custom cell editor
        /// for any column.
        /// </summary>
        override public object CreateUIElement(string propertyKey)
        {
            return null;
        }

        public override void Reset()
        {
            base.Reset();

            // Clearing first makes the list below the complete default, whatever base.Reset put
            // into Columns.
            this.Columns.Clear();
            this.Columns.Add("EntityIcon");
            this.Columns.Add("Number");
            this.Columns.Add("RefDes:Installation");
            this.Columns.Add("RefDes:Location");
            this.Columns.Add("RefDes:Tag");
            this.Columns.Add("ItemQty_BomRow");
            this.Columns.Add("Title(Item,CO)");
            this.Columns.Add("Revision");
            this.Columns.Add("LatestObsolete_BomRow");
            this.Columns.Add("State(Ver)");

            // Adding and then removing the two reference-designator columns leaves eight visible
            // columns: EntityIcon, Number, RefDes:Tag, ItemQty_BomRow, Title(Item,CO), Revision,
            // LatestObsolete_BomRow and State(Ver).
            this.Columns.Remove("RefDes:Installation");
            this.Columns.Remove("RefDes:Location");
            // Any existing grouping entry is removed before it is added again, so repeated resets
            // hold each key in Groupings once, with Installation added ahead of Location.
            if (this.Groupings.Contains("RefDes:Installation"))
            {
                ((GridSortedColumns)this.Groupings).Remove("RefDes:Installation");
            }
            ((GridSortedColumns)this.Groupings).Add("RefDes:Installation", false);
            if (this.Groupings.Contains("RefDes:Location"))
            {
                ((GridSortedColumns)this.Groupings).Remove("RefDes:Location");
            }
            ((GridSortedColumns)this.Groupings).Add("RefDes:Location", false);
            this.GroupByBox = true;
        }
    }
}
