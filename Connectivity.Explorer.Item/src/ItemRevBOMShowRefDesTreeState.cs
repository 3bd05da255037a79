/*
 * Configures a tree-style BOM view that shows reference-designator rows grouped first by
 * installation and then by location, ordered by BOM order. The constructor sets up the same column
 * metadata as the grid counterpart, replacing any entries the base may hold. It also moves the
 * installation and location columns from the visible list into Groupings. Reset lays out the
 * visible columns anew, including the BOM order and position number columns, redoes the grouping
 * and sorts on ItemBomOrder_BomRow. CreateUIElement returns null, so no column gets a custom
 * editor.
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
    public class ItemRevBOMShowRefDesTreeState : ItemBOMGridState
    {
        /// <summary>
        /// Every column block follows one pattern: build a fresh ColumnMetaData, then Add it when
        /// the key is absent or overwrite the existing entry, so these settings take precedence.
        /// </summary>
        public ItemRevBOMShowRefDesTreeState()
        {
            ColumnMetaData cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = false;
            cm.CanBeMoved = false;
            cm.CanBeSorted = true;
            cm.UseNaturalSort = true;
            // Number is sortable and filterable with natural ordering but is pinned in place: it
            // cannot be grouped or moved.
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
            // ItemDetailId_BomRow also uses natural sort, so numeric parts order by value, for
            // example 9 before 10.
            if (!this.ColumnSetupInfo.ContainsKey("ItemDetailId_BomRow"))
            {
                this.ColumnSetupInfo.Add("ItemDetailId_BomRow", cm);
            }
            else
            {
                this.ColumnSetupInfo["ItemDetailId_BomRow"] = cm;
            }

            // Installation, and Location below it, can be grouped and sorted but not filtered.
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

            // One metadata object is stored under both Title(Item,CO) and State(Ver), so the two
            // entries share their settings.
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

            // Unlike the grid state, this constructor sets no fixed width for
            // LatestObsolete_BomRow. The two grouping columns are taken out of Columns and added
            // to Groupings, with Installation first.
            this.GroupByBox = true;
            this.Columns.Remove("RefDes:Installation");
            ((GridSortedColumns)this.Groupings).Add("RefDes:Installation", false);
            this.Columns.Remove("RefDes:Location");
            ((GridSortedColumns)this.Groupings).Add("RefDes:Location", false);
        }

        /// <summary>
        /// Returning null for every key leaves every column without a custom editor.
        /// </summary>
        override public object CreateUIElement(string propertyKey)
        {
            return null;
        }

        public override void Reset()
        {
            base.Reset();

            // Clear makes the list below the entire default, whatever base.Reset added to Columns.
            this.Columns.Clear();
            this.Columns.Add("Number");
            this.Columns.Add("ItemBomOrder_BomRow");
            this.Columns.Add("PositionNumber_BomRow");
            this.Columns.Add("RefDes:Installation");
            this.Columns.Add("RefDes:Location");
            this.Columns.Add("RefDes:Tag");
            this.Columns.Add("ItemQty_BomRow");
            this.Columns.Add("Title(Item,CO)");
            this.Columns.Add("Revision");
            this.Columns.Add("LatestObsolete_BomRow");
            this.Columns.Add("State(Ver)");

            // Removing Installation and Location again leaves nine visible columns: Number,
            // ItemBomOrder_BomRow, PositionNumber_BomRow, RefDes:Tag, ItemQty_BomRow,
            // Title(Item,CO), Revision, LatestObsolete_BomRow and State(Ver).
            this.Columns.Remove("RefDes:Installation");
            this.Columns.Remove("RefDes:Location");
            // Removing an existing grouping before adding it keeps a repeated Reset from listing
            // the key twice, and it keeps Installation ahead of Location.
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

            // The sort on the BOM order column is added last, after the columns and groupings have
            // been set.
            this.SortedColumns.Add("ItemBomOrder_BomRow", true);
        }
    }
}
