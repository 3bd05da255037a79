/*
 * Defines grid layouts for change-order lists. BaseGridState registers setup metadata for the icon
 * columns (vault status, entity icon, attachment count, review status) and sets the preview
 * column. Subclasses add metadata for their own columns in their constructors, and in Reset they
 * choose which columns appear and at what widths. Each Reset calls the base Reset first and then
 * clears and rebuilds Columns. FileLinkedCOGridState relies on this by inserting its two columns
 * in front of the master layout.
 */
using System.Collections;

using Connectivity.Explorer.Framework;
using GridState = Connectivity.Explorer.Framework.GridState;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Item;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document.Objects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class BaseGridState : GridState
    {
        /// <summary>
        /// Shared fixed width for the icon columns. It is a public static field, not a constant, so
        /// changing it affects every grid state built afterwards.
        /// </summary>
        public static int ICON_COLUMN_WIDTH = 20;

        public BaseGridState()
        {
            // ColumnMetaData only describes how a column behaves; whether the column is shown is
            // decided by Columns in each Reset.
            ColumnMetaData vaultStatusGridColumnMetadata = new ColumnMetaData();
            vaultStatusGridColumnMetadata.FixedWidth = ICON_COLUMN_WIDTH;
            vaultStatusGridColumnMetadata.Editable = false;
            vaultStatusGridColumnMetadata.CanBeFiltered = false;
            vaultStatusGridColumnMetadata.CanBeGrouped = false;
            vaultStatusGridColumnMetadata.CanBeMoved = true;
            vaultStatusGridColumnMetadata.CanBeSorted = true;
            vaultStatusGridColumnMetadata.ExplorerImageList = new VaultStatusImageList();
            base.ColumnSetupInfo.Add("File!VaultStatus", vaultStatusGridColumnMetadata);

            ColumnMetaData changeOrderIconGridColumnMetadata = new ColumnMetaData();
            changeOrderIconGridColumnMetadata.FixedWidth = ICON_COLUMN_WIDTH;
            changeOrderIconGridColumnMetadata.Editable = false;
            changeOrderIconGridColumnMetadata.CanBeFiltered = true;
            changeOrderIconGridColumnMetadata.CanBeGrouped = true;
            changeOrderIconGridColumnMetadata.CanBeMoved = true;
            changeOrderIconGridColumnMetadata.CanBeSorted = true;
            changeOrderIconGridColumnMetadata.ExplorerImageList = new ExplorerImageList();
            // The image is passed as a delegate paired with the change-order text resource.
            changeOrderIconGridColumnMetadata.ExplorerImageList.AddImage(() => {             
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.ChangeOrder);             
                }, Resource.IDS_CHANGE_ORDERS_CHANGEORDER);
            base.ColumnSetupInfo.Add("EntityIcon", changeOrderIconGridColumnMetadata);

            ColumnMetaData attachmentsGridColumnMetadata = new ColumnMetaData();
            attachmentsGridColumnMetadata.FixedWidth = ICON_COLUMN_WIDTH;
            attachmentsGridColumnMetadata.Editable = false;
            attachmentsGridColumnMetadata.CanBeFiltered = false;
            attachmentsGridColumnMetadata.CanBeGrouped = true;
            attachmentsGridColumnMetadata.CanBeMoved = true;
            attachmentsGridColumnMetadata.CanBeSorted = true;
            // This column gets two images: one passed to the ExplorerImageList constructor and one
            // registered with AddImage for the value "0".
            attachmentsGridColumnMetadata.ExplorerImageList = new ExplorerImageList(()=>{ 
                    return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Attachment); 
            });
            attachmentsGridColumnMetadata.ExplorerImageList.AddImage(() => {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.DocWindowVisible);
            }, "0");
            base.ColumnSetupInfo.Add("NumFileAttachments", attachmentsGridColumnMetadata);


            // Only the fixed width is set for review status; its other options keep the
            // ColumnMetaData defaults.
            ColumnMetaData reviewStatus = new ColumnMetaData();
            reviewStatus.FixedWidth = ICON_COLUMN_WIDTH;
            base.ColumnSetupInfo.Add("ReviewStatus", reviewStatus);

            // PreviewColumn names the column that supplies preview text, and PreviewLineCount
            // limits it to 3 lines.
            PreviewColumn = "Description(Item,CO)";
            PreviewLineCount = 3;
        }
    }

    public class COMasterGridState : BaseGridState
    {
        /// <summary>
        /// One width used for the number, state and deadline columns, and as the initial width in
        /// the number column's metadata.
        /// </summary>
        private const int NumberColumnWidth = 100;

        public COMasterGridState()
        {
            AutoColumnResize = true;
 
            ColumnMetaData changeOrderNumberGridColumnMetadata = new ColumnMetaData();
            // Natural sort compares digit runs inside the number text as numbers, so "CO-9" sorts
            // before "CO-10", and the sort is flagged as custom.
            changeOrderNumberGridColumnMetadata.UseNaturalSort = true;
            changeOrderNumberGridColumnMetadata.IsSortCustom = true;
            changeOrderNumberGridColumnMetadata.InitialWidth = NumberColumnWidth;
            base.ColumnSetupInfo.Add("Number", changeOrderNumberGridColumnMetadata);
        }

        /// <summary>
        /// Rebuilds the default master layout. After base.Reset, Columns is cleared and seven
        /// columns are added in display order: the three icon columns first, each at width 20
        /// (matching ICON_COLUMN_WIDTH's starting value), then number, state, title at 150, and
        /// approval deadline.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            Columns.Clear();      
            
            GridColumnData columnData = null;

            columnData = Columns.Add("File!VaultStatus");
            columnData.Width = 20;

            columnData = Columns.Add("NumFileAttachments");
            columnData.Width = 20;

            columnData = Columns.Add("ReviewStatus");
            columnData.Width = 20;

            columnData = Columns.Add("Number");
            columnData.Width = NumberColumnWidth;

            columnData = Columns.Add("State");
            columnData.Width = NumberColumnWidth;

            columnData = Columns.Add("Title(Item,CO)");
            columnData.Width = 150;

            columnData = Columns.Add("ApproveDeadline");
            columnData.Width = NumberColumnWidth;

            // Set in both the constructor and Reset, so the layout still resizes its columns after
            // a reset.
            AutoColumnResize = true;         
        }
    }

    public class COWorklistGridState : BaseGridState
    {
        public COWorklistGridState()
            : base()
        {
        }

        /// <summary>
        /// Builds a compact layout: grid lines off, only the entity icon and number columns, sorted
        /// on number. SortedColumns is cast to ArrayList to clear it, so its runtime type must be
        /// ArrayList or the cast throws InvalidCastException.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            GridLines = false;          
            Columns.Clear();

            Columns.Add("EntityIcon");
            Columns.Add("Number");

            ((ArrayList)SortedColumns).Clear();
            SortedColumns.Add("Number", true);
        }
    }
    /// <summary>
    /// Extends the master layout with a revision column and a version-state column; neither can be
    /// grouped, filtered, sorted or moved.
    /// </summary>
    public class FileLinkedCOGridState : COMasterGridState
    {
        public FileLinkedCOGridState()
        {
            ColumnMetaData revisionColumn = new ColumnMetaData();
            revisionColumn.CanBeGrouped = false;
            revisionColumn.CanBeFiltered = false;
            revisionColumn.CanBeSorted = false;
            revisionColumn.CanBeMoved = false;
            base.ColumnSetupInfo.Add("Revision", revisionColumn);
            ColumnMetaData stateVerisonColumn = new ColumnMetaData();
            stateVerisonColumn.CanBeGrouped = false;
            stateVerisonColumn.CanBeFiltered = false;
            stateVerisonColumn.CanBeSorted = false;
            stateVerisonColumn.CanBeMoved = false;
            base.ColumnSetupInfo.Add("State(Ver)", stateVerisonColumn);
        }

        /// <summary>
        /// base.Reset must run first because it clears and rebuilds Columns. The inserts at 0 and 1
        /// then place Revision and State(Ver) before the vault status column and shift the master
        /// columns right.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            Columns.Insert(0, "Revision");
            Columns.Insert(1, "State(Ver)");
        }
    }
}
