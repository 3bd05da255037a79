/*
 * Lays out a grid for choosing BOM rows of an item revision, showing change-order control, title,
 * revision, quantity and state. The constructor writes display metadata for six columns, replacing
 * any entries the base state already holds. Reset replaces the visible column list with its
 * default. CreateUIElement supplies a length-limited text editor for the title and description
 * properties, and nothing for any other key.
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
    public class ItemRevBomSelectFromCOGridState : BaseGridState
    {
        /// <summary>
        /// Caps, at 128, the number of characters a user can type into the text editor returned for
        /// title and description.
        /// </summary>
        private const int TITLE_DETAIL_MAX_LENGTH = 128;

        public ItemRevBomSelectFromCOGridState()
        {
            // ColumnSetupInfo relation to others
            ColumnMetaData cm = new ColumnMetaData();
            cm.Editable = false;
            cm.CanBeFiltered = true;
            cm.CanBeGrouped = false;
            cm.CanBeMoved = false;
            cm.CanBeSorted = true;
            cm.UseNaturalSort = true;
            // Number can be sorted and filtered using natural sort, but it cannot be grouped or
            // moved. Each block below uses the same add-or-overwrite check, so these settings
            // replace any earlier ones.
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
            // Title sorts as plain text without natural sort, unlike Number, Revision, quantity
            // and position number.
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
            // Quantity and position number use natural sort, so values such as 2 and 10 are
            // ordered by number rather than character by character.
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
            // PositionNumber_BomRow gets metadata here but is not among the columns Reset shows.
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

            // State uses plain sorting and can be grouped, moved and filtered.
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
            // Only the two keys compared here get an editor. The comparison is exact and
            // case-sensitive, so any other key, including one that differs only in case, gets
            // null.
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

            // Clear discards whatever base.Reset placed in Columns, so the seven columns below, in
            // this order, are the full default.
            this.Columns.Clear();
            this.Columns.Add("EntityIcon");
            this.Columns.Add("Number");
            this.Columns.Add("ControlledByChangeOrder");
            this.Columns.Add("Title(Item,CO)");
            this.Columns.Add("Revision");
            this.Columns.Add("ItemQty_BomRow");
            this.Columns.Add("State");
        }
    }
}
