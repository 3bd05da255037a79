/*
 * Lays out a tree-style view for choosing BOM rows of an item revision, ordered by BOM order. Its
 * constructor sets the same six column metadata entries as the grid variant, overwriting any that
 * the base state made. CreateUIElement returns a 128-character text editor for title or
 * description and null otherwise. Reset drops the icon column, adds ItemBomOrder_BomRow after
 * ControlledByChangeOrder and sorts on that column.
 */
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
    public class ItemRevBomSelectFromCOTreeState : BaseGridState
    {
        /// <summary>
        /// Maximum length, in characters, of the editor returned for title and description.
        /// </summary>
        private const int TITLE_DETAIL_MAX_LENGTH = 128;

        public ItemRevBomSelectFromCOTreeState()
        {
            // ColumnSetupInfo relation to others
            ColumnMetaData cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = false;
            cm.CanBeMoved = false;
            cm.CanBeSorted = true;
            cm.UseNaturalSort = true;
            // The add-or-overwrite check used for every column means the settings made here
            // replace any entry the base state registered under the same key. Number itself can be
            // sorted and filtered but not grouped or moved.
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

            // Title and State sort as plain text, while Number, Revision, quantity and position
            // number use natural sort.
            if (!this.ColumnSetupInfo.ContainsKey("Title(Item,CO)"))
            {
                this.ColumnSetupInfo.Add("Title(Item,CO)", cm);
            }
            else
            {
                this.ColumnSetupInfo["Title(Item,CO)"] = cm;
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

            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;
            cm.UseNaturalSort = true;
            if (!this.ColumnSetupInfo.ContainsKey("ItemQty_BomRow"))
            {
                this.ColumnSetupInfo.Add("ItemQty_BomRow", cm);
            }
            else
            {
                this.ColumnSetupInfo["ItemQty_BomRow"] = cm;
            }

            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;
            cm.UseNaturalSort = true;
            // PositionNumber_BomRow is configured here, though Reset does not list it among the
            // default columns.
            if (!this.ColumnSetupInfo.ContainsKey("PositionNumber_BomRow"))
            {
                this.ColumnSetupInfo.Add("PositionNumber_BomRow", cm);
            }
            else
            {
                this.ColumnSetupInfo["PositionNumber_BomRow"] = cm;
            }

            // State
            cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = true;
            cm.CanBeMoved = true;
            cm.CanBeSorted = true;

            if (!this.ColumnSetupInfo.ContainsKey("State"))
            {
                this.ColumnSetupInfo.Add("State", cm);
            }
            else
            {
                this.ColumnSetupInfo["State"] = cm;
            }
        }

        override public object CreateUIElement(string propertyKey)
        {
            // The comparison is exact and case-sensitive, so only these two keys get the
            // length-limited editor and every other key gets null.
            if (propertyKey == "Title(Item,CO)" || propertyKey == "Description(Item,CO)")
            {
                // create a textbox that can enter 128 char
                RepositoryItemTextEdit txtcntrl = new RepositoryItemTextEdit();
                if (txtcntrl != null)
                {
                    txtcntrl.MaxLength = TITLE_DETAIL_MAX_LENGTH;
                }
                return txtcntrl;
            }
            return null;
        }

        public override void Reset()
        {
            base.Reset();

            // Clearing first makes the default list exactly these columns, regardless of what
            // base.Reset added.
            this.Columns.Clear();
            this.Columns.Add("Number");
            this.Columns.Add("ControlledByChangeOrder");
            this.Columns.Add("ItemBomOrder_BomRow");
            this.Columns.Add("Title(Item,CO)");
            this.Columns.Add("Revision");
            this.Columns.Add("ItemQty_BomRow");
            this.Columns.Add("State");
            // The sort on ItemBomOrder_BomRow is added after the column list has been rebuilt, and
            // it is the only sort this method adds.
            this.SortedColumns.Add("ItemBomOrder_BomRow", true);
        }
    }
}
