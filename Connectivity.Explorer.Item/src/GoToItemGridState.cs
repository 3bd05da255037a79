/*
 * Defines the column layout for a grid that lists items with a link-type marker column. The
 * constructor registers display metadata for the internal link-type column, including one image
 * per link-type text. Reset then appends that column, plus the icon, number and title columns, to
 * whatever the base reset leaves. The key "ItemAssocFileLinkType{Internal}" appears in both
 * places, and the two copies must stay identical so that the column Reset adds is the one the
 * metadata was registered under.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;

using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.GridState;

namespace Connectivity.Explorer.Item
{
    public class GoToItemGridState : BaseGridState
    {
        public GoToItemGridState()
        {
            // ColumnSetupInfo relation to others
            string PrimaryLinkText = Resource.AssocFileLinkTypePrimary;
            string SecondaryLinkText = Resource.AssocFileLinkTypeSecondary;
            string StandardLinkText = Resource.AssocFileLinkTypeStandard;
            string PrimarySubComponentLinkText = Resource.AssocFileLinkTypePrimarySubcomponent;
            string SecondarySubComponentLinkText = Resource.AssocFileLinkTypeSecondarySubcomponent;
            string BlankLink = Resource.AssocFileLinkTypeBlank;

            // The link-type column is a fixed icon-width marker: it can be sorted but not grouped,
            // filtered or moved.
            ColumnMetaData cm = new ColumnMetaData();
            cm.FixedWidth = ICON_COLUMN_WIDTH;
            cm.CanBeGrouped = false;
            cm.CanBeFiltered = false;
            cm.CanBeSorted = true;
            cm.CanBeMoved = false;
            cm.ExplorerImageList = new ExplorerImageList();
            // Six images are registered, each under the localized text of one link type. They are
            // passed as delegates, so no image is fetched while this constructor runs.
            cm.ExplorerImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.MarkerBlueDot); }, PrimaryLinkText);
            cm.ExplorerImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.MarkerRedDot); }, SecondaryLinkText);
            cm.ExplorerImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.MarkerGreenDot); }, StandardLinkText);
            cm.ExplorerImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.MarkerYellowDot); }, PrimarySubComponentLinkText);
            cm.ExplorerImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.MarkerOrangeDot); }, SecondarySubComponentLinkText);
            cm.ExplorerImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Blank); }, BlankLink);
            this.ColumnSetupInfo.Add("ItemAssocFileLinkType{Internal}", cm);
        }

        public override void Reset()
        {
            base.Reset();

            // Columns is not cleared first, so these four columns are appended, in this order,
            // after any columns base.Reset leaves in place.
            this.Columns.Add("ItemAssocFileLinkType{Internal}");
            this.Columns.Add("EntityIcon");
            this.Columns.Add("Number");
            this.Columns.Add("Title(Item,CO)");
        }
    }
}
