/*
 * Builds per-column metadata and default column layouts for several item grids. BaseGridState's
 * constructor fills ColumnSetupInfo, keyed by property name, with flags, widths and image lists
 * that pair strings with icons. The derived classes inherit that table, and some of them replace
 * entries for their own grid. Each derived Reset runs the framework reset, empties Columns and
 * adds its own column list. Column layout therefore comes from Reset, while column behaviour comes
 * from the constructor's table. SetDefaultColumnProperties reads the same table back to force
 * fixed widths onto the columns present when it is called.
 */
using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using Connectivity.Application.VaultBase;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;

namespace Connectivity.Explorer.Item
{
  /// <summary>
  /// Holds the metadata inherited by every item grid below and adds no columns itself; the
  /// subclasses' Reset overrides choose which registered keys appear.
  /// </summary>
  public class BaseGridState: Connectivity.Explorer.Framework.GridState
  {
    /// <summary>
    /// Public, static and not readonly, so any code can change it; constructors read it when they
    /// run, so a change affects only grid states built afterwards. Most icon columns use it, but a
    /// few below use a literal 20 and do not follow a changed value.
    /// </summary>
    public static int ICON_COLUMN_WIDTH = 20;
    /// <summary>
    /// Used only as the thumbnail column's InitialWidth, never as a FixedWidth, so
    /// SetDefaultColumnProperties does not force it.
    /// </summary>
    public static int THUMBNAIL_COLUMN_WIDTH = 96;

    public BaseGridState()
    {
      // Each column gets its own ColumnMetaData, filled field by field and stored under a property
      // key. SetDefaultColumnProperties finds entries by a column's PropertyKey, so a key here
      // must match it exactly, parentheses and commas included.
      Connectivity.Explorer.Framework.GridState.ColumnMetaData entityIconMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      entityIconMetaData.FixedWidth = ICON_COLUMN_WIDTH;
      entityIconMetaData.Editable = false;
      entityIconMetaData.CanBeFiltered = false;
      entityIconMetaData.CanBeGrouped = false;
      entityIconMetaData.CanBeMoved = true;
      entityIconMetaData.CanBeSorted = false;
      // The constructor takes one image factory with no string, and each AddImage call pairs a
      // factory with a string. The lambdas are not invoked here, so building the grid state loads
      // no images.
      entityIconMetaData.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList (() => VaultImages.GetImage(VaultImages.ImageIds16.FolderComponent));
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.Part), VaultImages.ImageIds16.Part.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartSubstitute), VaultImages.ImageIds16.PartSubstitute.ToString());
      // These keys are enum member names produced by ToString; for example, ItemUIDiffStates.ADDED
      // gives "ADDED". Renaming an enum member therefore changes the key string.
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartAdd), ItemUIObject.ItemUIDiffStates.ADDED.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartRemove), ItemUIObject.ItemUIDiffStates.DELETED.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartDifference), ItemUIObject.ItemUIDiffStates.PROPCHANGED.ToString());
      // NewRevisions, CurrentRevision and AllRevisions are paired with the NewItemAuto,
      // NewItemNonAuto and AffectedItemAuto images respectively, so image names and key names
      // differ on these three lines.
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.NewItemAuto), Connectivity.Services.Item.ItemRevision.AddToCOTypes.NewRevisions.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.NewItemNonAuto), Connectivity.Services.Item.ItemRevision.AddToCOTypes.CurrentRevision.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.AffectedItemAuto), Connectivity.Services.Item.ItemRevision.AddToCOTypes.AllRevisions.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.Link), VaultImages.ImageIds16.Link.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.LinkLeft), VaultImages.ImageIds16.LinkLeft.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.LinkRight), VaultImages.ImageIds16.LinkRight.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartLocked), VaultImages.ImageIds16.PartLocked.ToString());
      entityIconMetaData.ExplorerImageList.AddImage(() => VaultImages.GetImage(VaultImages.ImageIds16.PartCheckedOut), VaultImages.ImageIds16.PartCheckedOut.ToString());
      // The entity icon column is fixed-width and movable, but sorting, grouping, filtering and
      // editing are all off.
      this.ColumnSetupInfo.Add("EntityIcon", entityIconMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData manualAttachmentsMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      manualAttachmentsMetaData.FixedWidth = ICON_COLUMN_WIDTH;
      manualAttachmentsMetaData.Editable = false;
      manualAttachmentsMetaData.CanBeFiltered = false;
      manualAttachmentsMetaData.CanBeGrouped = true;
      manualAttachmentsMetaData.CanBeMoved = true;
      manualAttachmentsMetaData.CanBeSorted = true;
      manualAttachmentsMetaData.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Attachment));
      // Only "0" has a key, paired with the empty image; the attachment image from the constructor
      // has no key, and other counts have no entry of their own here.
      manualAttachmentsMetaData.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty), "0");
      this.ColumnSetupInfo.Add("NumManualAttachments", manualAttachmentsMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData complianceMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      complianceMetaData.FixedWidth = ICON_COLUMN_WIDTH;
      complianceMetaData.Editable = false;
      complianceMetaData.CanBeFiltered = false;
      complianceMetaData.CanBeGrouped = true;
      complianceMetaData.CanBeMoved = true;
      complianceMetaData.CanBeSorted = true;
      complianceMetaData.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      // These calls pass ComplianceImages members directly instead of factories, and the list is
      // created without a constructor image; the keys are the ComplianceStrings constants.
      complianceMetaData.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.Compliant, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.Compliant);
      complianceMetaData.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.NonCompliantFormat, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantFormat);
      complianceMetaData.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.NonCompliantWriteBack, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantWriteBack);
      complianceMetaData.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.NonCompliantWriteBackAndFormat, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantWriteBackAndFormat);
      complianceMetaData.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.Pending, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.CompliancePending);
      complianceMetaData.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.Error, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.ComplianceError);
      complianceMetaData.ExplorerImageList.AddImage(Connectivity.Explorer.Document.ComplianceImages.NotCalculated, Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NotCalculated);
      this.ColumnSetupInfo.Add("Compliance", complianceMetaData);
      // One complianceMetaData instance is stored under both keys, so a later change to its flags
      // through either key applies to both columns.
      this.ColumnSetupInfo.Add("Compliance(Ver)", complianceMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData categoryNameMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      this.ColumnSetupInfo.Add("CategoryName", categoryNameMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData descriptionMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      this.ColumnSetupInfo.Add("Description(Item,CO)", descriptionMetaData);
      // The width is set as InitialWidth, not FixedWidth, so the fixed-width pass in
      // SetDefaultColumnProperties does not size this column; the ratio is 1.0.
      Connectivity.Explorer.Framework.GridState.ColumnMetaData thumbnailMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      thumbnailMetaData.InitialWidth = THUMBNAIL_COLUMN_WIDTH;
      thumbnailMetaData.AspectHeightToWidthRatio = 1.0;
      thumbnailMetaData.CanBeGrouped = false;
      thumbnailMetaData.CanBeFiltered = false;
      thumbnailMetaData.CanBeSorted = false;
      this.ColumnSetupInfo.Add("Thumbnail", thumbnailMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData modDateMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      modDateMetaData.Editable = false;
      modDateMetaData.CanBeFiltered = true;
      modDateMetaData.CanBeGrouped = true;
      modDateMetaData.CanBeMoved = true;
      // If FormatString is passed to .NET formatting, "g" is the standard general date/time
      // pattern: a short date plus a short time in the current culture.
      modDateMetaData.FormatString = "g";
      modDateMetaData.CanBeSorted = true;
      this.ColumnSetupInfo.Add("ModDate", modDateMetaData);
      // PreviewColumn names the description key registered just above, which uses default
      // metadata.
      this.PreviewColumn = "Description(Item,CO)";
      this.PreviewLineCount = 3;
      Connectivity.Explorer.Framework.GridState.ColumnMetaData controlledByChangeOrderMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      controlledByChangeOrderMetaData.FixedWidth = ICON_COLUMN_WIDTH;
      controlledByChangeOrderMetaData.CanBeGrouped = true;
      controlledByChangeOrderMetaData.CanBeFiltered = true;
      controlledByChangeOrderMetaData.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      // The keys are the trimmed TRUE and FALSE resource strings, so any surrounding whitespace in
      // the resource text does not reach the key; FALSE maps to the empty image.
      controlledByChangeOrderMetaData.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.CheckMarkGreen), Resource.IDS_BOOLVALUE_TRUE.Trim());
      controlledByChangeOrderMetaData.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty), Resource.IDS_BOOLVALUE_FALSE.Trim());
      this.ColumnSetupInfo.Add("ControlledByChangeOrder", controlledByChangeOrderMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData equivalenceMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      equivalenceMetaData.FixedWidth = ICON_COLUMN_WIDTH;
      equivalenceMetaData.CanBeGrouped = true;
      equivalenceMetaData.CanBeFiltered = true;
      equivalenceMetaData.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      // This uses the same TRUE/FALSE key pattern as ControlledByChangeOrder, but TRUE maps to the
      // Alternative image.
      equivalenceMetaData.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Alternative), Resource.IDS_BOOLVALUE_TRUE.Trim());
      equivalenceMetaData.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty), Resource.IDS_BOOLVALUE_FALSE.Trim());
      this.ColumnSetupInfo.Add("Equivalence", equivalenceMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData categoryGlyphMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      // The literal 20 equals ICON_COLUMN_WIDTH's initial value but does not track it; the state
      // glyph and file link state columns do the same.
      categoryGlyphMetaData.FixedWidth = 20;
      categoryGlyphMetaData.CanBeGrouped = false;
      categoryGlyphMetaData.CanBeFiltered = false;
      // The list comes from CategoryImageList.Instance(), and this one metadata object serves both
      // the CategoryGlyph and CategoryGlyph(Ver) keys.
      categoryGlyphMetaData.ExplorerImageList = CategoryImageList.Instance();
      this.ColumnSetupInfo.Add("CategoryGlyph", categoryGlyphMetaData);
      this.ColumnSetupInfo.Add("CategoryGlyph(Ver)", categoryGlyphMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData stateGlyphMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      stateGlyphMetaData.FixedWidth = 20;
      stateGlyphMetaData.CanBeGrouped = false;
      stateGlyphMetaData.CanBeFiltered = false;
      stateGlyphMetaData.ExplorerImageList = LifeCycleStateImageList.Instance();
      this.ColumnSetupInfo.Add("StateGlyph", stateGlyphMetaData);
      // Like the category glyph, one stateGlyphMetaData object backs both the plain and the (Ver)
      // key.
      this.ColumnSetupInfo.Add("StateGlyph(Ver)", stateGlyphMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData vaultStatusMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      vaultStatusMetaData.FixedWidth = ICON_COLUMN_WIDTH;
      vaultStatusMetaData.CanBeGrouped = false;
      vaultStatusMetaData.CanBeFiltered = false;
      // The explicit cast yields the ExplorerImageList type this property holds; it succeeds at
      // run time only if VaultStatusImageList is an ExplorerImageList.
      vaultStatusMetaData.ExplorerImageList = (Connectivity.Explorer.Framework.ExplorerImageList) new Connectivity.Explorer.Document.VaultStatusImageList();
      this.ColumnSetupInfo.Add("File!VaultStatus", vaultStatusMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData numberMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      // For Number, Revision, UnitQty and ItemQty_BomRow, UseNaturalSort is the only field set, so
      // every other field keeps its ColumnMetaData default.
      numberMetaData.UseNaturalSort = true;
      this.ColumnSetupInfo.Add("Number", numberMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData revisionMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      revisionMetaData.UseNaturalSort = true;
      this.ColumnSetupInfo.Add("Revision", revisionMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData unitQtyMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      unitQtyMetaData.UseNaturalSort = true;
      this.ColumnSetupInfo.Add("UnitQty", unitQtyMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData itemQtyMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      itemQtyMetaData.UseNaturalSort = true;
      this.ColumnSetupInfo.Add("ItemQty_BomRow", itemQtyMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData fileLinkStateMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      fileLinkStateMetaData.FixedWidth = 20;
      fileLinkStateMetaData.CanBeGrouped = false;
      fileLinkStateMetaData.CanBeFiltered = false;
      fileLinkStateMetaData.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      // The first two images are Image objects cast from resource members rather than factories,
      // and NotAvailable maps to a deferred empty image. All three keys are the Vault client
      // FileLinkStateStrings constants.
      fileLinkStateMetaData.ExplorerImageList.AddImage((System.Drawing.Image) Resource.File_Link_StateCurrent_16, Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyValueConstants.FileLinkStateStrings.Current);
      fileLinkStateMetaData.ExplorerImageList.AddImage((System.Drawing.Image) Resource.File_Link_StateOutOfDate_16, Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyValueConstants.FileLinkStateStrings.OutOfDate);
      fileLinkStateMetaData.ExplorerImageList.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty), Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyValueConstants.FileLinkStateStrings.NotAvailable);
      this.ColumnSetupInfo.Add("FileLinkState", fileLinkStateMetaData);
      Connectivity.Explorer.Framework.GridState.ColumnMetaData commentMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      commentMetaData.ShowMultipleLines = true;
      this.ColumnSetupInfo.Add("Comment", commentMetaData);
      // Comment and Comments share one object, so ShowMultipleLines and any later change apply to
      // both.
      this.ColumnSetupInfo.Add("Comments", commentMetaData);
    }

    /// <summary> Gives the columns that have a fixed width that width. </summary>
    protected void SetDefaultColumnProperties()
    {
      // This acts only on columns present at call time, so it changes nothing while Columns is
      // empty.
      foreach (Connectivity.Explorer.Framework.GridState.GridColumnData column in Columns)
      {
        // If the lookup yields null or a non-ColumnMetaData value, the as cast gives null and the
        // column keeps its width. For example, an EntityIcon column has FixedWidth 20, so its
        // Width becomes 20 whatever it was before. A Number column sets no FixedWidth here, so it
        // is left alone unless the ColumnMetaData default is above zero.
        Connectivity.Explorer.Framework.GridState.ColumnMetaData metaData = ColumnSetupInfo[column.PropertyKey] as Connectivity.Explorer.Framework.GridState.ColumnMetaData;
        if (metaData != null && metaData.FixedWidth > 0)
          column.Width = metaData.FixedWidth;
      }
    }
  }

  public class ItemMasterGridState : Connectivity.Explorer.Item.BaseGridState
  {
    /// <summary>
    /// AutoColumnResize is set here and again at the end of Reset, so it is true both before and
    /// after any Reset, whatever base.Reset does to it.
    /// </summary>
    public ItemMasterGridState() : base() { this.AutoColumnResize = true; }

    public override void Reset()
    {
      // base.Reset runs first, and the Clear after it removes any columns it left, so Columns
      // holds only the nine added below. The cast needs Columns to be an ArrayList at run time;
      // otherwise it throws InvalidCastException.
      base.Reset();
      ((System.Collections.ArrayList) this.Columns).Clear();
      Connectivity.Explorer.Framework.GridState.GridColumnData gridColumn;
      // Each width is assigned right after Add on the returned column. The widths total
      // 20+100+100+100+150+20+20+20+20 = 550, and the five 20-wide columns match their fixed-width
      // entries in the table.
      gridColumn = this.Columns.Add("File!VaultStatus");
      gridColumn.Width = 20;
      gridColumn = this.Columns.Add("Number");
      gridColumn.Width = 100;
      gridColumn = this.Columns.Add("Revision");
      gridColumn.Width = 100;
      // BaseGridState's constructor registers no metadata for State or Title(Item,CO).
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

      this.AutoColumnResize = true;
    }

  }

  public class ItemRevHistoryGridState: Connectivity.Explorer.Item.BaseGridState
  {
    public ItemRevHistoryGridState() : base() { }

    public override void Reset()
    {
      // This uses the same reset-then-clear order and the same ArrayList requirement as the master
      // grid.
      base.Reset();
      ((System.Collections.ArrayList) this.Columns).Clear();
      Connectivity.Explorer.Framework.GridState.GridColumnData gridColumn;
      // Unlike the master grid, auto resize is turned off here, and only after base.Reset, so this
      // value replaces whatever the reset set.
      this.AutoColumnResize = false;
      // No width is assigned to Thumbnail here; its metadata carries an InitialWidth of 96
      // instead.
      this.Columns.Add("Thumbnail");

      gridColumn = this.Columns.Add("Number");
      gridColumn.Width = 75;
      gridColumn = this.Columns.Add("Revision");
      gridColumn.Width = 75;
      // State(Ver) and Units have no entry in BaseGridState's table. The six explicit widths total
      // 75+75+100+150+100+50 = 550.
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
    /// <summary>
    /// This runs after BaseGridState's constructor, so its entries override the base ones. Number,
    /// ControlledByChangeOrder, Revision and CategoryName already exist and are overwritten, while
    /// Title(Item,CO) and State are added. The ContainsKey check lets each step work either way.
    /// </summary>
    public ItemWhereUsedSelectFromCOGridState() : base() {
      Connectivity.Explorer.Framework.GridState.ColumnMetaData numberMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      // The base Number entry set only UseNaturalSort; this one also explicitly turns off grouping
      // and moving.
      numberMetaData.Editable = false;
      numberMetaData.CanBeFiltered = true;
      numberMetaData.CanBeGrouped = false;
      numberMetaData.CanBeMoved = false;
      numberMetaData.CanBeSorted = true;
      numberMetaData.UseNaturalSort = true;

      if (this.ColumnSetupInfo.ContainsKey("Number") == false) {
        this.ColumnSetupInfo.Add("Number", numberMetaData);
      } else {
        this.ColumnSetupInfo["Number"] = numberMetaData;
      }

      // The width, flags and TRUE/FALSE images are the same as the base entry's, but as a new
      // object it replaces that entry for this grid.
      Connectivity.Explorer.Framework.GridState.ColumnMetaData controlledByChangeOrderMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      controlledByChangeOrderMetaData.FixedWidth = BaseGridState.ICON_COLUMN_WIDTH;
      controlledByChangeOrderMetaData.CanBeGrouped = true;
      controlledByChangeOrderMetaData.CanBeFiltered = true;
      controlledByChangeOrderMetaData.ExplorerImageList = new Connectivity.Explorer.Framework.ExplorerImageList();
      controlledByChangeOrderMetaData.ExplorerImageList.AddImage(() => (Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.CheckMarkGreen)), (Resource.IDS_BOOLVALUE_TRUE.Trim()));
      controlledByChangeOrderMetaData.ExplorerImageList.AddImage(() => (Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Empty)), (Resource.IDS_BOOLVALUE_FALSE.Trim()));

      if (this.ColumnSetupInfo.ContainsKey("ControlledByChangeOrder") == false) {
        this.ColumnSetupInfo.Add("ControlledByChangeOrder", controlledByChangeOrderMetaData);
      } else {
        this.ColumnSetupInfo["ControlledByChangeOrder"] = controlledByChangeOrderMetaData;
      }

      Connectivity.Explorer.Framework.GridState.ColumnMetaData sharedMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      sharedMetaData.Editable = false;
      sharedMetaData.CanBeFiltered = true;
      sharedMetaData.CanBeGrouped = true;
      sharedMetaData.CanBeMoved = true;
      sharedMetaData.CanBeSorted = true;

      // sharedMetaData is registered under "Title(Item,CO)", "State" and "CategoryName". All
      // three keys point at one instance, so changing a flag for one column changes it for all
      // three.
      if (this.ColumnSetupInfo.ContainsKey("Title(Item,CO)") == false) {
        this.ColumnSetupInfo.Add("Title(Item,CO)", sharedMetaData);
      } else {
        this.ColumnSetupInfo["Title(Item,CO)"] = sharedMetaData;
      }

      if (this.ColumnSetupInfo.ContainsKey("State") == false) {
        this.ColumnSetupInfo.Add("State", sharedMetaData);
      } else {
        this.ColumnSetupInfo["State"] = sharedMetaData;
      }

      // CategoryName held the base constructor's own default object, and overwriting it makes that
      // column share sharedMetaData's flags.
      if (this.ColumnSetupInfo.ContainsKey("CategoryName") == false) {
        this.ColumnSetupInfo.Add("CategoryName", sharedMetaData);
      } else {
        this.ColumnSetupInfo["CategoryName"] = sharedMetaData;
      }

      // Revision keeps natural sort and also gains explicit editing, filtering, grouping, moving
      // and sorting flags.
      Connectivity.Explorer.Framework.GridState.ColumnMetaData revisionMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      revisionMetaData.Editable = false;
      revisionMetaData.CanBeFiltered = true;
      revisionMetaData.CanBeGrouped = true;
      revisionMetaData.CanBeMoved = true;
      revisionMetaData.CanBeSorted = true;
      revisionMetaData.UseNaturalSort = true;

      if (this.ColumnSetupInfo.ContainsKey("Revision") == false) {
        this.ColumnSetupInfo.Add("Revision", revisionMetaData);
      } else {
        this.ColumnSetupInfo["Revision"] = revisionMetaData;
      }

    }

    public override void Reset()
    {
      // Columns are added without widths, so sizes come from the metadata or from the framework;
      // ControlledByChangeOrder sits right after Number.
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
    /// <summary>
    /// Only Number is replaced, so every other key keeps BaseGridState's metadata; that table has
    /// no entry for Title(Item,CO) or State.
    /// </summary>
    public ItemWhereUsedGridState() : base() {
      Connectivity.Explorer.Framework.GridState.ColumnMetaData numberMetaData = new Connectivity.Explorer.Framework.GridState.ColumnMetaData();
      numberMetaData.Editable = false;
      numberMetaData.CanBeFiltered = true;
      numberMetaData.CanBeGrouped = false;
      numberMetaData.CanBeMoved = false;
      numberMetaData.CanBeSorted = true;
      numberMetaData.UseNaturalSort = true;

      if (this.ColumnSetupInfo.ContainsKey("Number") == false) {
        this.ColumnSetupInfo.Add("Number", numberMetaData);
      } else {
        this.ColumnSetupInfo["Number"] = numberMetaData;
      }
    }

    public override void Reset()
    {
      // These are the same columns as the select-from-change-order grid minus
      // ControlledByChangeOrder, again added without explicit widths.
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
