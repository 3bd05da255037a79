/*
 * Drives a scan toolbar. One command button swaps its click handler between scan and stop. A
 * drop-down menu of two check items, each tagged with a command type, picks the command, next to
 * remove, export and a file-type filter. SelectScanMenuItem stores the checked item's Tag in
 * m_scanCommandType, and ShowDropDownButton, ScanCommandEnabled and ValidateDropDownButton all
 * find the current item again by comparing tags against that shared field. The public
 * OnScanControl handlers take file-selection and tree-node changes and enable or disable the scan
 * item and the button. Filter text flows from the combo editor into the bar item and then out
 * through FilterValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace BulkUpload.Toolbars
{
    /// <summary>
    /// Toolbar with one command button that runs the selected scan command or stops it, plus
    /// remove, export and a file-type filter. Which command runs is chosen from the button's
    /// drop-down menu.
    /// </summary>
    public class DataScanReportFixToolbar : UserControl
    {
        /// <summary>
        /// Holds the Tag of the checked menu item. Only SelectScanMenuItem sets it, and the
        /// matching lookups compare against it.
        /// </summary>
        private Type m_scanCommandType;
        /// <summary>
        /// Every lookup by command type walks this list in insertion order, so a new command item
        /// has to be tagged and added here or it can never become current or be restored.
        /// </summary>
        private readonly List<BarCheckItem> m_scanMenuItemList = new List<BarCheckItem>();

        public DataScanReportFixToolbar()
        {
            InitializeComponent();

            // Images come from the shared ImageMgr list, and the remove button's ImageIndex below
            // indexes into that list.
            m_toolBarManager.Images = ImageMgr.Instance.Images;
            m_removeBarButtonItem.ImageIndex = 4;

            // Clearing first drops any designer-set entries, so the combo lists exactly these six
            // resource strings in this order.
            filterRepositoryItemComboBox.Items.Clear();
            filterRepositoryItemComboBox.Items.AddRange(new object[]
                                                            {
                                                                GeneralUtils.ResourceUtil.GetString("IDS_SCAN_FILTER_PARTFILES"),
                                                                GeneralUtils.ResourceUtil.GetString(
                                                                    "IDS_SCAN_FILTER_ASSEMBLYFILES"),
                                                                GeneralUtils.ResourceUtil.GetString(
                                                                    "IDS_SCAN_FILTER_PRESENTATIONFILES"),
                                                                GeneralUtils.ResourceUtil.GetString(
                                                                    "IDS_SCAN_FILTER_DRAWINGFILES"),
                                                                GeneralUtils.ResourceUtil.GetString(
                                                                    "IDS_SCAN_FILTER_ALLAUTOCADFILES"),
                                                                GeneralUtils.ResourceUtil.GetString("IDS_SCAN_FILTER_ALLFILES")
                                                            });

            // The Tag carries the command type. ScanCommandType, ScanCommandEnabled and
            // ValidateDropDownButton find the current item by comparing Tag to m_scanCommandType.
            m_scanCheckItem.Tag = typeof (ScanFilesCommand);
            m_findDuplicateCheckItem.Tag = typeof (FindDuplicateCommand);

            // SelectScanMenuItem only checks and unchecks items it finds in this list, so both
            // must be added before the call below.
            m_scanMenuItemList.Add(m_scanCheckItem);
            m_scanMenuItemList.Add(m_findDuplicateCheckItem);

            // Must run after the tags and the list are filled, because it copies the Tag into
            // m_scanCommandType. The file scan starts out selected.
            SelectScanMenuItem(m_scanCheckItem);
        }

        /// <summary>
        /// Write-only. True puts the button in scan mode and false in stop mode.
        /// InitializeComponent already attached the scan handler, so the first set removes that one
        /// before attaching again.
        /// </summary>
        public bool ShowDropDownButton
        {
            set
            {
                // Both handlers are detached first, so repeated sets never stack handlers.
                // Otherwise one click could raise both scan and stop, or raise either one twice.
                m_dropDownCommandButton.ItemClick -= scanBarButtonItem_ItemClick;
                m_dropDownCommandButton.ItemClick -= stopBarButtonItem_ItemClick;

                if (value)
                {
                    // The stop state overwrote the caption, so it is restored from the item of the
                    // current command. The hint was never changed.
                    foreach (var item in m_scanMenuItemList)
                    {
                        if ((item.Tag as Type) == m_scanCommandType)
                        {
                            m_dropDownCommandButton.Caption = item.Caption;
                            break;
                        }
                    }
                    m_dropDownCommandButton.ButtonStyle = BarButtonStyle.DropDown;
                    // Exactly one handler is attached after each set. PerformClick and user clicks
                    // reach it.
                    m_dropDownCommandButton.ItemClick += scanBarButtonItem_ItemClick;
                }
                else
                {
                    m_dropDownCommandButton.Caption = GeneralUtils.ResourceUtil.GetString("IDS_TOOLBAR_STOP_BUTTON");
                    m_dropDownCommandButton.ButtonStyle = BarButtonStyle.Default;
                    m_dropDownCommandButton.ItemClick += stopBarButtonItem_ItemClick;
                }
            }
        }

        /// <summary>
        /// The tree-node handler writes the same Enabled flag, so whichever writes last decides.
        /// </summary>
        public bool DropDownButtonEnabled
        {
            set { m_dropDownCommandButton.Enabled = value; }
        }

        public bool RemoveButtonEnabled
        {
            get { return m_removeBarButtonItem.Enabled; }
            set { m_removeBarButtonItem.Enabled = value; }
        }

        public bool ExportButtonEnabled
        {
            set { m_exportBarButtonItem.Enabled = value; }
        }

        /// <summary>
        /// Callers can set EditValue on this item, which raises FilterValueChanged through
        /// filterBarEditItem_EditValueChanged just as a user choice does.
        /// </summary>
        public BarEditItem FilterEditItem
        {
            get { return m_filterBarEditItem; }
        }

        /// <summary>
        /// ReadOnly is set on the repository item, so it applies to the combo editor shown in the
        /// bar.
        /// </summary>
        public bool SetFilterBoxReadOnly
        {
            set { filterRepositoryItemComboBox.ReadOnly = value; }
        }

        /// <summary>
        /// After the constructor this is typeof(ScanFilesCommand) until another menu item is
        /// chosen.
        /// </summary>
        public Type ScanCommandType
        {
            get { return m_scanCommandType; }
        }

        /// <summary>
        /// False when no menu item carries the current command type.
        /// </summary>
        private bool ScanCommandEnabled
        {
            get
            {
                // The two tags differ, so at most one item matches and its Enabled is returned.
                foreach (var item in m_scanMenuItemList)
                {
                    if ((item.Tag as Type) == m_scanCommandType)
                    {
                        return item.Enabled;
                    }
                }

                return false;
            }
        }

        #region Events
        /// <summary>
        /// Each click event passes the bar item's sender and ItemClickEventArgs through unchanged.
        /// </summary>
        public event ButtonClickHandler ScanButtonClick;
        public event ButtonClickHandler StopButtonClick;
        public event ButtonClickHandler RemoveButtonClick;
        public event ButtonClickHandler ExportButtonClick;
        public event EventHandler FilterValueChanged;
        #endregion

        #region Event Handling
        private void scanBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // While the selected command's menu item is disabled, clicks in scan mode do nothing.
            // For example, no file is selected for a scan.
            if (ScanCommandEnabled && ScanButtonClick != null)
            {
                ScanButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Unlike scan, stop has no enabled check. It fires whenever the button is clicked in stop
        /// mode.
        /// </summary>
        private void stopBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (StopButtonClick != null)
            {
                StopButtonClick(sender, e);
            }
        }

        private void removeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (RemoveButtonClick != null)
            {
                RemoveButtonClick(sender, e);
            }
        }

        private void exportBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ExportButtonClick != null)
            {
                ExportButtonClick(sender, e);
            }
        }

        /// <summary>
        /// FilterValueChanged is raised even when the hint ends up null.
        /// </summary>
        private void filterBarEditItem_EditValueChanged(object sender, EventArgs e)
        {
            // The hint mirrors the chosen filter text. It is null when EditValue is not a string.
            m_filterBarEditItem.Hint = m_filterBarEditItem.EditValue as string;
            if (FilterValueChanged != null)
            {
                FilterValueChanged(sender, e);
            }
        }

        private void filterRepositoryItemComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // The repository item raises this with the active editor as sender. Any other sender
            // is ignored.
            var editBox = sender as DevExpress.XtraEditors.ComboBoxEdit;
            if (editBox == null)
            {
                return;
            }

            // Only non-empty text is copied to the bar item, which then raises FilterValueChanged
            // through filterBarEditItem_EditValueChanged.
            var _filterCommandText = editBox.EditValue.ToString();
            if (!string.IsNullOrEmpty(_filterCommandText))
            {
                m_filterBarEditItem.EditValue = _filterCommandText;
            }
        }

        private void scanCommand_Selected(object sender, ItemClickEventArgs e)
        {
            // Both menu check items route their clicks here, and the clicked item becomes the
            // current command.
            var selectedItem = e.Item as BarCheckItem;

            SelectScanMenuItem(selectedItem);
        }

        /// <summary>
        /// Only the scan item depends on the selection. Zero files disables it and one file enables
        /// it. Two or more leave its state unchanged. Senders other than DataScanReportFixControl
        /// throw ArgumentException.
        /// </summary>
        public void OnScanControlFileSelectionChanged(object sender, FileSelectionChangedEventArgs e)
        {
            if (sender is DataScanReportFixControl)
            {
                // Two or more files keep the previous state. For example, going from 1 file to 3
                // keeps the scan item enabled, while going from 0 files to 3 keeps it disabled.
                int fileCount = e.SelectedFiles.Count;

                if (fileCount == 0)
                {
                    m_scanCheckItem.Enabled = false;
                }
                else if (fileCount == 1)
                {
                    m_scanCheckItem.Enabled = true;
                }

                // This only affects the button when the file scan is the current command. With
                // find-duplicate selected, the scan item's tag does not match and nothing changes.
                ValidateDropDownButton(m_scanCheckItem);

                return;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Throws ArgumentException unless the sender is a TreeList. The button is enabled only
        /// while the tree has nodes. Other change types leave it as it is.
        /// </summary>
        public void OnScanControlTreeListNodesChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
        {
            var tree = sender as DevExpress.XtraTreeList.TreeList;
            if (tree == null)
            {
                throw new ArgumentException();
            }

            if (e.ChangeType == DevExpress.XtraTreeList.NodeChangeTypeEnum.NodeCountChanged ||
                e.ChangeType == DevExpress.XtraTreeList.NodeChangeTypeEnum.StructureChanged)
            {
                // For example, when the tree is emptied, Nodes.Count is 0 and the button is
                // disabled in scan and stop mode alike.
                m_dropDownCommandButton.Enabled = (tree.Nodes.Count != 0);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Exactly one menu item is checked at a time. The button caption, the hint and
        /// m_scanCommandType follow that item.
        /// </summary>
        private void SelectScanMenuItem(BarCheckItem selectedItem)
        {
            foreach (var item in m_scanMenuItemList)
            {
                if (item == selectedItem)
                {
                    // The else branch clears every other item, so after the loop only the item
                    // passed in is checked.
                    item.Checked = true;

                    // adapt button
                    m_dropDownCommandButton.Caption = item.Caption;
                    m_dropDownCommandButton.Hint = item.Hint;
                    // This is the single place m_scanCommandType is written, and it is what the
                    // shared lookups compare against.
                    m_scanCommandType = item.Tag as Type;
                }
                else
                {
                    item.Checked = false;
                }
            }

            // The item passed here now carries the tag just stored, so ValidateDropDownButton
            // always acts on this call.
            ValidateDropDownButton(selectedItem);
        }

        /// <summary>
        /// Acts only when checkItem is the current command. If that command is disabled, clicking
        /// the button opens the menu, so the user can pick another command. Otherwise the button
        /// runs the command and its arrow still opens the menu.
        /// </summary>
        private void ValidateDropDownButton(BarItem checkItem)
        {
            // If the tags differ, the button's drop-down behavior is left untouched.
            if ((checkItem.Tag as Type) == m_scanCommandType)
            {
                if (!checkItem.Enabled)
                {
                    // The early return leaves DropDownEnabled at whatever it was before.
                    m_dropDownCommandButton.ActAsDropDown = true;
                    return;
                }
                m_dropDownCommandButton.ActAsDropDown = false;
                m_dropDownCommandButton.DropDownEnabled = true;
            }
        }

        /// <summary>
        /// Raises whichever handler ShowDropDownButton last attached: scan or stop.
        /// </summary>
        public void ClickDropDownButton()
        {
            // In scan mode the click still goes through the ScanCommandEnabled check, so it may
            // raise nothing.
            m_dropDownCommandButton.PerformClick();
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private BarManager m_toolBarManager;
        private Bar dataScanBar;
        private BarButtonItem m_dropDownCommandButton;
        private BarButtonItem m_removeBarButtonItem;
        private BarButtonItem m_exportBarButtonItem;
        private BarStaticItem filterBarStaticItem;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarEditItem m_filterBarEditItem;
        private PopupMenu scanButtonDropDownMenu;
        private BarCheckItem m_scanCheckItem;
        private BarCheckItem m_findDuplicateCheckItem;
        private RepositoryItemComboBox filterRepositoryItemComboBox;

        /// <summary>
        /// The bar manager and popup menu were created with the components container, so disposing
        /// it releases them too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. It attaches scanBarButtonItem_ItemClick to the command button, so the
        /// toolbar starts in scan mode before ShowDropDownButton is ever set. It also wires every
        /// other click and value-change handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (DataScanReportFixToolbar));
            m_toolBarManager = new BarManager(components);
            dataScanBar = new Bar();
            m_dropDownCommandButton = new BarButtonItem();
            scanButtonDropDownMenu = new PopupMenu(components);
            m_scanCheckItem = new BarCheckItem();
            m_findDuplicateCheckItem = new BarCheckItem();
            m_removeBarButtonItem = new BarButtonItem();
            m_exportBarButtonItem = new BarButtonItem();
            filterBarStaticItem = new BarStaticItem();
            m_filterBarEditItem = new BarEditItem();
            filterRepositoryItemComboBox = new RepositoryItemComboBox();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize) m_toolBarManager).BeginInit();
            ((System.ComponentModel.ISupportInitialize) scanButtonDropDownMenu).BeginInit();
            ((System.ComponentModel.ISupportInitialize) filterRepositoryItemComboBox).BeginInit();
            SuspendLayout();

            m_toolBarManager.AllowShowToolbarsPopup = false;
            m_toolBarManager.Bars.AddRange(new[] {dataScanBar});
            m_toolBarManager.DockControls.Add(barDockControlTop);
            m_toolBarManager.DockControls.Add(barDockControlBottom);
            m_toolBarManager.DockControls.Add(barDockControlLeft);
            m_toolBarManager.DockControls.Add(barDockControlRight);
            m_toolBarManager.Form = this;
            m_toolBarManager.Items.AddRange(new BarItem[]
                                                {
                                                    m_dropDownCommandButton,
                                                    m_removeBarButtonItem,
                                                    m_exportBarButtonItem,
                                                    filterBarStaticItem,
                                                    m_filterBarEditItem,
                                                    m_scanCheckItem,
                                                    m_findDuplicateCheckItem
                                                });
            m_toolBarManager.MaxItemId = 15;
            m_toolBarManager.RepositoryItems.AddRange(new RepositoryItem[] {filterRepositoryItemComboBox});

            dataScanBar.BarName = "Data Scan";
            dataScanBar.DockCol = 0;
            dataScanBar.DockRow = 0;
            dataScanBar.DockStyle = BarDockStyle.Top;
            dataScanBar.LinksPersistInfo.AddRange(new[]
                                                      {
                                                          new LinkPersistInfo(m_dropDownCommandButton),
                                                          new LinkPersistInfo(BarLinkUserDefines.PaintStyle,
                                                                              m_removeBarButtonItem, "", true, true,
                                                                              true, 0, null,
                                                                              BarItemPaintStyle.CaptionGlyph),
                                                          new LinkPersistInfo(m_exportBarButtonItem, true),
                                                          new LinkPersistInfo(filterBarStaticItem, true),
                                                          new LinkPersistInfo(BarLinkUserDefines.Width,
                                                                              m_filterBarEditItem, "", false, true,
                                                                              true, 176)
                                                      });
            dataScanBar.OptionsBar.AllowQuickCustomization = false;
            dataScanBar.OptionsBar.DrawDragBorder = false;
            dataScanBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(dataScanBar, "dataScanBar");

            m_dropDownCommandButton.Alignment = BarItemLinkAlignment.Left;
            m_dropDownCommandButton.ButtonStyle = BarButtonStyle.DropDown;
            resources.ApplyResources(m_dropDownCommandButton, "m_dropDownCommandButton");
            m_dropDownCommandButton.DropDownControl = scanButtonDropDownMenu;
            m_dropDownCommandButton.Id = 0;
            m_dropDownCommandButton.Name = "m_dropDownCommandButton";
            m_dropDownCommandButton.ItemClick += scanBarButtonItem_ItemClick;

            scanButtonDropDownMenu.LinksPersistInfo.AddRange(new[]
                                                                 {
                                                                     new LinkPersistInfo(m_scanCheckItem),
                                                                     new LinkPersistInfo(m_findDuplicateCheckItem)
                                                                 });
            scanButtonDropDownMenu.Manager = m_toolBarManager;
            scanButtonDropDownMenu.Name = "scanButtonDropDownMenu";

            resources.ApplyResources(m_scanCheckItem, "m_scanCheckItem");
            m_scanCheckItem.Id = 14;
            m_scanCheckItem.Name = "m_scanCheckItem";
            m_scanCheckItem.ItemClick += scanCommand_Selected;

            resources.ApplyResources(m_findDuplicateCheckItem, "m_findDuplicateCheckItem");
            m_findDuplicateCheckItem.Id = 13;
            m_findDuplicateCheckItem.Name = "m_findDuplicateCheckItem";
            m_findDuplicateCheckItem.ItemClick += scanCommand_Selected;

            resources.ApplyResources(m_removeBarButtonItem, "m_removeBarButtonItem");
            m_removeBarButtonItem.Id = 1;
            m_removeBarButtonItem.Name = "m_removeBarButtonItem";
            m_removeBarButtonItem.ItemClick += removeBarButtonItem_ItemClick;

            resources.ApplyResources(m_exportBarButtonItem, "m_exportBarButtonItem");
            m_exportBarButtonItem.Id = 2;
            m_exportBarButtonItem.Name = "m_exportBarButtonItem";
            m_exportBarButtonItem.ItemClick += exportBarButtonItem_ItemClick;

            filterBarStaticItem.Border = BorderStyles.NoBorder;
            resources.ApplyResources(filterBarStaticItem, "filterBarStaticItem");
            filterBarStaticItem.Id = 4;
            filterBarStaticItem.Name = "filterBarStaticItem";
            filterBarStaticItem.TextAlignment = StringAlignment.Near;

            resources.ApplyResources(m_filterBarEditItem, "m_filterBarEditItem");
            m_filterBarEditItem.Edit = filterRepositoryItemComboBox;
            m_filterBarEditItem.Id = 5;
            m_filterBarEditItem.Name = "m_filterBarEditItem";
            m_filterBarEditItem.EditValueChanged += filterBarEditItem_EditValueChanged;

            resources.ApplyResources(filterRepositoryItemComboBox, "filterRepositoryItemComboBox");
            filterRepositoryItemComboBox.Buttons.AddRange(new[]
                                                              {
                                                                  new EditorButton(ButtonPredefines.Combo)
                                                              });
            filterRepositoryItemComboBox.Name = "filterRepositoryItemComboBox";
            filterRepositoryItemComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
            filterRepositoryItemComboBox.SelectedValueChanged += filterRepositoryItemComboBox_SelectedValueChanged;

            AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "DataScanReportFixToolbar";
            ((System.ComponentModel.ISupportInitialize) m_toolBarManager).EndInit();
            ((System.ComponentModel.ISupportInitialize) scanButtonDropDownMenu).EndInit();
            ((System.ComponentModel.ISupportInitialize) filterRepositoryItemComboBox).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
