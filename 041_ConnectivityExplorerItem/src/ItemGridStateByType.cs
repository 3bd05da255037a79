using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using Connectivity.Application.VaultBase;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;

namespace Connectivity.Explorer.Item
{
  public class BaseGridState: Connectivity.Explorer.Framework.GridState
  {
    /// <summary>
    /// Both fields are public, static and writable. Constructors read them when they run, so a
    /// change affects only grid states built afterwards.
    /// </summary>
    public static int ICON_COLUMN_WIDTH = 20;
    public static int THUMBNAIL_COLUMN_WIDTH = 96;

    public BaseGridState()
    {
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo1 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo1.FixedWidth = ICON_COLUMN_WIDTH;
      columnSetupInfo1.Editable = false;
      columnSetupInfo1.CanBeFiltered = false;
      columnSetupInfo1.CanBeGrouped = false;
      columnSetupInfo1.CanBeMoved = true;
      columnSetupInfo1.CanBeSorted = false;
      columnSetupInfo1.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList (() => VaultImages.GetImage(VaultImages.ImageIds16.FolderComponent));
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.Part), VaultImages.ImageIds16.Part.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartSubstitute), VaultImages.ImageIds16.PartSubstitute.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartAdd), ItemUIObject.ItemUIDiffStates.ADDED.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartRemove), ItemUIObject.ItemUIDiffStates.DELETED.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartDifference), ItemUIObject.ItemUIDiffStates.PROPCHANGED.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.NewItemAuto), Connectivity.Services.Item.ItemRevision.AddToCOTypes.NewRevisions.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.NewItemNonAuto), Connectivity.Services.Item.ItemRevision.AddToCOTypes.CurrentRevision.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.AffectedItemAuto), Connectivity.Services.Item.ItemRevision.AddToCOTypes.AllRevisions.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.Link), VaultImages.ImageIds16.Link.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.LinkLeft), VaultImages.ImageIds16.LinkLeft.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.LinkRight), VaultImages.ImageIds16.LinkRight.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartLocked), VaultImages.ImageIds16.PartLocked.ToString());
      columnSetupInfo1.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartCheckedOut), VaultImages.ImageIds16.PartCheckedOut.ToString());
      // Each image is stored under a string key. A cell shows the glyph whose key equals its
      // value's string form, such as ItemUIDiffStates.ADDED.ToString(). Renaming an enum member
      // therefore changes its key. Images are passed as Func<Image>, so each bitmap is fetched
      // only when the delegate is called.
      this.ColumnSetupInfo.Add("EntityIcon", columnSetupInfo1);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo2 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo2.FixedWidth = ICON_COLUMN_WIDTH;
      columnSetupInfo2.Editable = false;
      columnSetupInfo2.CanBeFiltered = false;
      columnSetupInfo2.CanBeGrouped = true;
      columnSetupInfo2.CanBeMoved = true;
      columnSetupInfo2.CanBeSorted = true;
      columnSetupInfo2.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Attachment));
      columnSetupInfo2.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty), "0");
      this.ColumnSetupInfo.Add("NumManualAttachments", columnSetupInfo2);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo3 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo3.FixedWidth = ICON_COLUMN_WIDTH;
      columnSetupInfo3.Editable = false;
      columnSetupInfo3.CanBeFiltered = false;
      columnSetupInfo3.CanBeGrouped = true;
      columnSetupInfo3.CanBeMoved = true;
      columnSetupInfo3.CanBeSorted = true;
      columnSetupInfo3.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      columnSetupInfo3.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.Compliant, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.Compliant);
      columnSetupInfo3.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.NonCompliantFormat, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantFormat);
      columnSetupInfo3.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.NonCompliantWriteBack, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantWriteBack);
      columnSetupInfo3.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.NonCompliantWriteBackAndFormat, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantWriteBackAndFormat);
      columnSetupInfo3.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.Pending, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.CompliancePending);
      columnSetupInfo3.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.Error, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.ComplianceError);
      columnSetupInfo3.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.NotCalculated, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NotCalculated);
      this.ColumnSetupInfo.Add("Compliance", columnSetupInfo3);
      // The same metadata object serves both "Compliance" and "Compliance(Ver)". Any later change
      // to one key's settings also applies to the other. Give the second key its own instance if
      // the two columns must differ.
      this.ColumnSetupInfo.Add("Compliance(Ver)", columnSetupInfo3);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo4 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      // These two entries use default metadata only, which registers the keys with no special
      // settings.
      this.ColumnSetupInfo.Add("CategoryName", columnSetupInfo4);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo5 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      this.ColumnSetupInfo.Add("Description(Item,CO)", columnSetupInfo5);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo6 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo6.InitialWidth = THUMBNAIL_COLUMN_WIDTH;
      // A ratio of 1.0 makes the thumbnail cell as tall as it is wide, starting at 96 by 96.
      columnSetupInfo6.AspectHeightToWidthRatio = 1.0;
      columnSetupInfo6.CanBeGrouped = false;
      columnSetupInfo6.CanBeFiltered = false;
      columnSetupInfo6.CanBeSorted = false;
      this.ColumnSetupInfo.Add("Thumbnail", columnSetupInfo6);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo7 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo7.Editable = false;
      columnSetupInfo7.CanBeFiltered = true;
      columnSetupInfo7.CanBeGrouped = true;
      columnSetupInfo7.CanBeMoved = true;
      // "g" is the .NET general short date and time pattern, for example a date plus hours and
      // minutes with no seconds. It follows the current culture.
      columnSetupInfo7.FormatString = "g";
      columnSetupInfo7.CanBeSorted = true;
      this.ColumnSetupInfo.Add("ModDate", columnSetupInfo7);
      // The description is shown as a preview row under each record, limited to 3 lines.
      this.PreviewColumn = "Description(Item,CO)";
      this.PreviewLineCount = 3;
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo8 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo8.FixedWidth = ICON_COLUMN_WIDTH;
      columnSetupInfo8.CanBeGrouped = true;
      columnSetupInfo8.CanBeFiltered = true;
      columnSetupInfo8.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      // The localized true and false strings are trimmed before use as keys, so padding in the
      // resource text does not stop them matching.
      columnSetupInfo8.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.CheckMarkGreen), Resource.IDS_BOOLVALUE_TRUE.Trim());
      columnSetupInfo8.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty), Resource.IDS_BOOLVALUE_FALSE.Trim());
      this.ColumnSetupInfo.Add("ControlledByChangeOrder", columnSetupInfo8);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo9 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo9.FixedWidth = ICON_COLUMN_WIDTH;
      columnSetupInfo9.CanBeGrouped = true;
      columnSetupInfo9.CanBeFiltered = true;
      columnSetupInfo9.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      columnSetupInfo9.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Alternative), Resource.IDS_BOOLVALUE_TRUE.Trim());
      columnSetupInfo9.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty), Resource.IDS_BOOLVALUE_FALSE.Trim());
      this.ColumnSetupInfo.Add("Equivalence", columnSetupInfo9);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo10 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      // The literal 20 equals ICON_COLUMN_WIDTH today. However, this column and the ones at 114
      // and 139 won't follow a change to that field.
      columnSetupInfo10.FixedWidth = 20;
      columnSetupInfo10.CanBeGrouped = false;
      columnSetupInfo10.CanBeFiltered = false;
      columnSetupInfo10.ExplorerImageList = CategoryImageList.Instance();
      this.ColumnSetupInfo.Add("CategoryGlyph", columnSetupInfo10);
      // "CategoryGlyph" and "CategoryGlyph(Ver)" share one metadata object, so edits to either
      // column apply to both.
      this.ColumnSetupInfo.Add("CategoryGlyph(Ver)", columnSetupInfo10);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo11 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo11.FixedWidth = 20;
      columnSetupInfo11.CanBeGrouped = false;
      columnSetupInfo11.CanBeFiltered = false;
      columnSetupInfo11.ExplorerImageList = LifeCycleStateImageList.Instance();
      this.ColumnSetupInfo.Add("StateGlyph", columnSetupInfo11);
      // "StateGlyph" and "StateGlyph(Ver)" share one metadata object, the same way the category
      // glyph columns do.
      this.ColumnSetupInfo.Add("StateGlyph(Ver)", columnSetupInfo11);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo12 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo12.FixedWidth = ICON_COLUMN_WIDTH;
      columnSetupInfo12.CanBeGrouped = false;
      columnSetupInfo12.CanBeFiltered = false;
      columnSetupInfo12.ExplorerImageList = (Connectivity.Explorer.Framework.ExplorerImageList) new Connectivity.Explorer.Document.VaultStatusImageList();
      this.ColumnSetupInfo.Add("File!VaultStatus", columnSetupInfo12);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo13 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      // Natural sort orders embedded numbers by value, so "A2" comes before "A10". "Revision",
      // "UnitQty" and "ItemQty_BomRow" use the same setting.
      columnSetupInfo13.UseNaturalSort = true;
      this.ColumnSetupInfo.Add("Number", columnSetupInfo13);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo14 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo14.UseNaturalSort = true;
      this.ColumnSetupInfo.Add("Revision", columnSetupInfo14);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo15 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo15.UseNaturalSort = true;
      this.ColumnSetupInfo.Add("UnitQty", columnSetupInfo15);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo16 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo16.UseNaturalSort = true;
      this.ColumnSetupInfo.Add("ItemQty_BomRow", columnSetupInfo16);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo17 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo17.FixedWidth = 20;
      columnSetupInfo17.CanBeGrouped = false;
      columnSetupInfo17.CanBeFiltered = false;
      columnSetupInfo17.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      columnSetupInfo17.ExplorerImageList.AddImage((System.Drawing.Image) Resource.File_Link_StateCurrent_16, Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyValueConstants.FileLinkStateStrings.Current);
      columnSetupInfo17.ExplorerImageList.AddImage((System.Drawing.Image) Resource.File_Link_StateOutOfDate_16, Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyValueConstants.FileLinkStateStrings.OutOfDate);
      columnSetupInfo17.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty), Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyValueConstants.FileLinkStateStrings.NotAvailable);
      this.ColumnSetupInfo.Add("FileLinkState", columnSetupInfo17);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnSetupInfo18 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnSetupInfo18.ShowMultipleLines = true;
      this.ColumnSetupInfo.Add("Comment", columnSetupInfo18);
      // "Comment" and "Comments" share one metadata object, so both columns show multiple lines
      // and change together.
      this.ColumnSetupInfo.Add("Comments", columnSetupInfo18);
    }

    /// <summary> Gives the columns that have a fixed width that width. </summary>
    protected void SetDefaultColumnProperties()
    {
      foreach (Connectivity.Explorer.Framework.GridState.GridColumnData column in Columns)
      {
        Connectivity.Explorer.Framework.GridState.ColumnMetaData metaData = ColumnSetupInfo[column.PropertyKey] as Connectivity.Explorer.Framework.GridState.ColumnMetaData;
        if (metaData != null && metaData.FixedWidth > 0)
          column.Width = metaData.FixedWidth;
      }
    }
  }

  public class ItemMasterGridState : Connectivity.Explorer.Item.BaseGridState
  {
    public ItemMasterGridState() : base() { this.AutoColumnResize = true; }

    /// <summary>
    /// base.Reset runs first and the column list is cleared next, so only the columns added below
    /// remain. The order of the Add calls is the order of the default columns.
    /// </summary>
    public override void Reset()
    {
      base.Reset();
      ((System.Collections.ArrayList) this.Columns).Clear();
      Connectivity.Explorer.Framework.GridState.GridColumnData gridColumn;
      // A width of 20 matches the fixed icon width this column gets from BaseGridState.
      gridColumn = this.Columns.Add("File!VaultStatus");
      gridColumn.Width = 20;
      gridColumn = this.Columns.Add("Number");
      gridColumn.Width = 100;
      gridColumn = this.Columns.Add("Revision");
      gridColumn.Width = 100;
      gridColumn = this.Columns.Add("State");
      gridColumn.Width = 100;
      gridColumn = this.Columns.Add("Title(Item,CO)");
      gridColumn.Width = 150;
      gridColumn = this.Columns.Add("FileLinkState");
      gridColumn.Width = 20;
      gridColumn = this.Columns.Add("CategoryGlyph");
      gridColumn.Width = 20;
      gridColumn = this.Columns.Add("Compliance");
      gridColumn.Width = 20;
      gridColumn = this.Columns.Add("ControlledByChangeOrder");
      gridColumn.Width = 20;

      // AutoColumnResize is set again after base.Reset, so a reset always leaves it on whatever
      // base.Reset does. It is already set in the constructor.
      this.AutoColumnResize = true;
    }

  }

  public class ItemRevHistoryGridState: Connectivity.Explorer.Item.BaseGridState
  {
    public ItemRevHistoryGridState() : base() { }

    /// <summary>
    /// The columns are replaced with the revision history set. Auto resize is off, so the widths
    /// below are used as given: 75+75+100+150+100+50 = 550 pixels, plus the thumbnail.
    /// </summary>
    public override void Reset()
    {
      base.Reset();
      ((System.Collections.ArrayList) this.Columns).Clear();
      Connectivity.Explorer.Framework.GridState.GridColumnData gridColumn;
      this.AutoColumnResize = false;
      // No width is set here, so the thumbnail column starts from the metadata's InitialWidth of
      // 96.
      this.Columns.Add("Thumbnail");

      gridColumn = this.Columns.Add("Number");
      gridColumn.Width = 75;
      gridColumn = this.Columns.Add("Revision");
      gridColumn.Width = 75;
      // "State(Ver)" is used here rather than "State", which the other views use.
      gridColumn = this.Columns.Add("State(Ver)");
      gridColumn.Width = 100;
      gridColumn = this.Columns.Add("Title(Item,CO)");
      gridColumn.Width = 150;
      gridColumn = this.Columns.Add("CategoryName");
      gridColumn.Width = 100;
      gridColumn = this.Columns.Add("Units");
      gridColumn.Width = 50;
    }

  }

  public class ItemWhereUsedSelectFromCOGridState: Connectivity.Explorer.Item.BaseGridState
  {
    public ItemWhereUsedSelectFromCOGridState() : base() {
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnMetaData1 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnMetaData1.Editable = false;
      columnMetaData1.CanBeFiltered = true;
      columnMetaData1.CanBeGrouped = false;
      columnMetaData1.CanBeMoved = false;
      columnMetaData1.CanBeSorted = true;
      columnMetaData1.UseNaturalSort = true;

      // The base constructor always registers "Number", so this view replaces that entry here. Add
      // would throw on a key that is already present, which is why the key is checked first. In
      // this view the column can't be moved or grouped, so it stays in place as the row
      // identifier.
      if (this.ColumnSetupInfo.ContainsKey("Number") == false) {
        this.ColumnSetupInfo.Add("Number", columnMetaData1);
      } else {
        this.ColumnSetupInfo["Number"] = columnMetaData1;
      }

      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnMetaData2 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnMetaData2.FixedWidth = BaseGridState.ICON_COLUMN_WIDTH;
      columnMetaData2.CanBeGrouped = true;
      columnMetaData2.CanBeFiltered = true;
      columnMetaData2.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      columnMetaData2.ExplorerImageList.AddImage(() => (Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.CheckMarkGreen)), (Resource.IDS_BOOLVALUE_TRUE.Trim()));
      columnMetaData2.ExplorerImageList.AddImage(() => (Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty)), (Resource.IDS_BOOLVALUE_FALSE.Trim()));

      // This entry replaces the base "ControlledByChangeOrder" entry with a fresh instance.
      // Changes here therefore leave the base view's object untouched. The check-mark and
      // empty-glyph keys must still match the trimmed true and false strings.
      if (this.ColumnSetupInfo.ContainsKey("ControlledByChangeOrder") == false) {
        this.ColumnSetupInfo.Add("ControlledByChangeOrder", columnMetaData2);
      } else {
        this.ColumnSetupInfo["ControlledByChangeOrder"] = columnMetaData2;
      }

      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnMetaData3 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnMetaData3.Editable = false;
      columnMetaData3.CanBeFiltered = true;
      columnMetaData3.CanBeGrouped = true;
      columnMetaData3.CanBeMoved = true;
      columnMetaData3.CanBeSorted = true;

      // columnMetaData3 is registered under "Title(Item,CO)", "State" and "CategoryName". All
      // three keys point at one instance, so changing a flag for one column changes it for all
      // three.
      if (this.ColumnSetupInfo.ContainsKey("Title(Item,CO)") == false) {
        this.ColumnSetupInfo.Add("Title(Item,CO)", columnMetaData3);
      } else {
        this.ColumnSetupInfo["Title(Item,CO)"] = columnMetaData3;
      }

      if (this.ColumnSetupInfo.ContainsKey("State") == false) {
        this.ColumnSetupInfo.Add("State", columnMetaData3);
      } else {
        this.ColumnSetupInfo["State"] = columnMetaData3;
      }

      if (this.ColumnSetupInfo.ContainsKey("CategoryName") == false) {
        this.ColumnSetupInfo.Add("CategoryName", columnMetaData3);
      } else {
        this.ColumnSetupInfo["CategoryName"] = columnMetaData3;
      }

      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnMetaData4 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnMetaData4.Editable = false;
      columnMetaData4.CanBeFiltered = true;
      columnMetaData4.CanBeGrouped = true;
      columnMetaData4.CanBeMoved = true;
      columnMetaData4.CanBeSorted = true;
      columnMetaData4.UseNaturalSort = true;

      // "Revision" gets its own instance, separate from the shared one above, because it also
      // needs natural sort.
      if (this.ColumnSetupInfo.ContainsKey("Revision") == false) {
        this.ColumnSetupInfo.Add("Revision", columnMetaData4);
      } else {
        this.ColumnSetupInfo["Revision"] = columnMetaData4;
      }

    }

    /// <summary>
    /// The where-used views add columns without setting widths, so the widths come from the column
    /// metadata or the grid.
    /// </summary>
    public override void Reset()
    {
      base.Reset();
      ((System.Collections.ArrayList) this.Columns).Clear();

      this.Columns.Add("Number");
      this.Columns.Add("ControlledByChangeOrder");
      this.Columns.Add("Title(Item,CO)");
      this.Columns.Add("Revision");
      this.Columns.Add("State");
      this.Columns.Add("CategoryName");
    }
  }

  public class ItemWhereUsedGridState: Connectivity.Explorer.Item.BaseGridState
  {
    public ItemWhereUsedGridState() : base() {
      Connectivity.Explorer.Framework.GridState.ColumnMetaData columnMetaData1 = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      columnMetaData1.Editable = false;
      columnMetaData1.CanBeFiltered = true;
      columnMetaData1.CanBeGrouped = false;
      columnMetaData1.CanBeMoved = false;
      columnMetaData1.CanBeSorted = true;
      columnMetaData1.UseNaturalSort = true;

      // As in the change-order view, the base "Number" entry is replaced with one that can't be
      // moved or grouped.
      if (this.ColumnSetupInfo.ContainsKey("Number") == false) {
        this.ColumnSetupInfo.Add("Number", columnMetaData1);
      } else {
        this.ColumnSetupInfo["Number"] = columnMetaData1;
      }
    }

    public override void Reset()
    {
      base.Reset();
      ((System.Collections.ArrayList) this.Columns).Clear();

      this.Columns.Add("Number");
      this.Columns.Add("Title(Item,CO)");
      this.Columns.Add("Revision");
      this.Columns.Add("State");
      this.Columns.Add("CategoryName");

    }

  }


}
