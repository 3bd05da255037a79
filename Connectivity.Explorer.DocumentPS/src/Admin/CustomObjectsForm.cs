/*
 * Shows the custom entity definitions held by a ConfigureCustomEntityDefinition view model in a
 * read-only grid, with toolbar buttons to add, edit and delete them. The constructor builds the
 * controls, loads the view model and binds the grid to its CustomEntityDefs collection, and the
 * Load handler adds the toolbar and header images afterwards. Add and edit open
 * CustomObjectsEditForm with this form's own view model instance, while delete asks for
 * confirmation and then calls the view model directly. Custom draw handlers paint icons centered
 * in cells and headers, and on closing the view model's change flags decide which notices are
 * shown.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    public class CustomObjectsForm : XtraExplorerDialog
    {
        #region Public

        public CustomObjectsForm()
        {
            // Must run first because the ToolTip assignment, InitData and the BarManager
            // assignment all use controls this method creates.
            InitializeComponent();
            m_iconGridColumn.ToolTip = Connectivity.Request.Foundation.Resource.propDefEntityIconDisplayName;
            // m_viewmodel already exists here because field initializers run before the
            // constructor body.
            InitData();

            Load += new EventHandler(CustomObjectsForm_Load);
            // Hands the toolbar manager built in InitializeComponent to the base dialog's
            // BarManager property.
            BarManager = m_customObjectsBarManager;
        }

        #endregion

        #region Private

        /// <summary>
        /// Host form load event handler.
        /// </summary>
        private void CustomObjectsForm_Load(object sender, EventArgs e)
        {
            // Load up the images
            m_imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Document));

            // Index 0 is the document image added just above, the only entry placed in
            // m_imageList.
            m_deleteCustomObjectBarButton.ImageIndex = 0;
            m_newCustomObjectBarButton.ImageOptions.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.New);
            m_editCustomObjectBarButton.ImageOptions.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Edit);
            // This header image is what m_mainGridView_CustomDrawColumnHeader detects and paints,
            // since that handler only acts on columns whose header has an image.
            m_iconGridColumn.AppearanceHeader.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.DocumentIcon);
        }

        /// <summary>
        /// Load the existing custom entity definitions
        /// </summary>
        private void InitData()
        {
            // Loading comes before binding so the grid and the Count read by UpdateButtons both
            // see the loaded definitions.
            m_viewmodel.Load();
            m_customObjectsGridControl.DataSource = m_viewmodel.CustomEntityDefs;
            UpdateButtons();
        }

        /// <summary>
        /// Create a new custom object definition
        /// </summary>
        private void m_newCustomObjectBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            NewCustomObject();
        }

        /// <summary>
        /// Edit the currently selected custom object definition
        /// </summary>
        private void m_editCustomObjectBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditCustomObject();
        }

        /// <summary>
        /// Delete the currently selected custom object definition
        /// </summary>
        private void m_deleteCustomObjectBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteCustomObject();
        }

        /// <summary>
        /// Delete the currently selected custom object definition.
        /// </summary>
        private void DeleteCustomObject()
        {
            // No current selection
            if (m_mainGridView.SelectedRowsCount != 1)
                return;

            // Get the current selection
            int selectedIndex = m_mainGridView.GetSelectedRows()[0];
            // The as-cast yields null for a handle with no CustomEntitySubtype row, and the method
            // then does nothing.
            CustomEntitySubtype customObject = m_mainGridView.GetRow(selectedIndex) as CustomEntitySubtype;
            if (customObject == null)
                return;

            // Confirm the deletion
            if (Library.ShowMessage(string.Format(Resource.ConfirmCustomObjectDelete, customObject.DisplayName), Resource.CustomObjectDefDeleteConfirmTitleText, ButtonConfiguration.YesNo) == DialogResult.Yes)
            {
                // On failure the error is shown and the method returns before UpdateButtons, so
                // the button state is left unchanged.
                try
                {
                    // Delete it
                    m_viewmodel.DeleteCustomEntityDef(customObject);
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex, Text);
                    return;
                }
            }
            // Also reached when the user answers No. Deleting the last definition brings the count
            // to 0 and disables Edit and Delete.
            UpdateButtons();
        }

        /// <summary>
        /// Create a new/custom entity definition.
        /// </summary>
        private void NewCustomObject()
        {
            // The dialog gets the same view model, so anything it adds lands in m_viewmodel; the
            // dialog result is not checked.
            using (CustomObjectsEditForm dialog = new CustomObjectsEditForm(m_viewmodel))
            {
                dialog.ShowDialog();
            }
            // Recomputed after every add attempt, so adding the first definition enables Edit and
            // Delete.
            UpdateButtons();
        }

        /// <summary>
        /// Edit a custom entity definition.
        /// </summary>
        private void EditCustomObject()
        {
            // No current selection
            if (m_mainGridView.SelectedRowsCount != 1)
                return;

            // Get the current selection
            int selectedIndex = m_mainGridView.GetSelectedRows()[0];
            // Same selection guard as DeleteCustomObject: exactly one selected row holding a
            // CustomEntitySubtype.
            CustomEntitySubtype customObject = m_mainGridView.GetRow(selectedIndex) as CustomEntitySubtype;
            if (customObject == null)
                return;

            // Open the edit dialog
            using (CustomObjectsEditForm dialog = new CustomObjectsEditForm(m_viewmodel, customObject))
            {
                // Go ahead and select the current item
                m_mainGridView.FocusedRowHandle = selectedIndex;
                // Modal; the button state is not recomputed afterwards because editing does not
                // change the count.
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Draw the icon cells as a centered bitmap
        /// </summary>
        private void m_mainGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Negative row handles are not data rows, so they keep the grid's default drawing.
            if (e.RowHandle < 0) return;

            if (e.Column == m_iconGridColumn && e.CellValue != null)
            {
                // Cleared before the type check, so a non-Icon value in this column still shows no
                // text.
                e.DisplayText = string.Empty;
                Icon bmp = e.CellValue as Icon;
                if (bmp != null)
                {
                    FrameworkUtils.DrawCenteredImage(e.Graphics, e.Bounds, bmp.ToBitmap(), true);
                    // Handled stops the grid from drawing the cell again over the centered image.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Double-click opens the editor only for a left click that lands inside a row while
        /// exactly one row is selected.
        /// </summary>
        private void m_customObjectsGridControl_DoubleClick(object sender, EventArgs e)
        {
            // No current selection
            if (m_mainGridView.SelectedRowsCount != 1)
                return;

            DXMouseEventArgs ea = e as DXMouseEventArgs;
            if (ea.Button != MouseButtons.Left) return;

            GridView view = m_customObjectsGridControl.MainView as GridView;
            view.GetViewInfo();
            // Double-clicks on headers or on empty grid space are ignored.
            if (!view.CalcHitInfo(ea.X, ea.Y).InRow)
                return;

            // Get the current selection
            EditCustomObject();
        }

        /// <summary>
        /// Headers without an image keep default drawing. For the icon column the painter draws the
        /// normal header first and the image is then centered on top.
        /// </summary>
        private void m_mainGridView_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column != null && e.Column.AppearanceHeader.Image != null)
            {
                Image image = e.Column.AppearanceHeader.Image;
                // Must come before the image is drawn, otherwise the header background would cover
                // it.
                e.Painter.DrawObject(e.Info);
                FrameworkUtils.DrawCenteredImage(e.Graphics, e.Bounds, image, false);
                // Prevents the default header drawing from running again over the custom result.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Host form closing
        /// </summary>
        private void CustomObjectsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A display-name change shows both notices, one after the other. Other edits or an add
            // or remove show only the restart notice, and with no flags set nothing is shown.
            // Closing is never cancelled here.
            if (m_viewmodel.DefinitionDisplayNameEdited)
            {
                Library.ShowMessage(Resource.CustomObjectRestartNotice,
                    Resource.CustomObjectWarningDialogTitle, ButtonConfiguration.Ok);
                Library.ShowMessage(Resource.CustomObjectEditChangeNotice,
                    Resource.CustomObjectWarningDialogTitle, ButtonConfiguration.Ok);
            }
            else if (m_viewmodel.DefinitionEdited || m_viewmodel.DefinitionAddRemove)
            {
                Library.ShowMessage(Resource.CustomObjectRestartNotice,
                    Resource.CustomObjectWarningDialogTitle, ButtonConfiguration.Ok);
            }
        }

        /// <summary>
        /// Update the buttons
        /// </summary>
        private void UpdateButtons()
        {
            // Depends only on whether any definitions exist, not on the selection; Edit and Delete
            // themselves return unless exactly one row is selected.
            m_editCustomObjectBarButton.Enabled = (m_viewmodel.CustomEntityDefs.Count == 0) ? false : true;
            m_deleteCustomObjectBarButton.Enabled = (m_viewmodel.CustomEntityDefs.Count == 0) ? false : true;
        }

        /// <summary>
        /// Set the tool tip shown when hovering over cells.
        /// </summary>
        private void customObjectsGridToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The controller may serve other controls, so this grid is the only one handled.
            if (e.SelectedControl != m_customObjectsGridControl) return;

            ToolTipControlInfo info = null;
            GridView view = m_customObjectsGridControl.GetViewAt(e.ControlMousePosition) as GridView;
            if (view == null) return;

            GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
            // Only data cells in the icon column get a tooltip, and it shows that row's
            // DisplayName.
            if (hitInfo.HitTest == GridHitTest.RowCell)
                if (hitInfo.Column == m_iconGridColumn)
                {
                    // The key is unique per row, for example row handle 3 gives "Icon3", so moving
                    // to another row's icon counts as a new object and the tooltip text changes.
                    object o = "Icon" + hitInfo.RowHandle.ToString();
                    CustomEntitySubtype custom = m_mainGridView.GetRow(hitInfo.RowHandle) as CustomEntitySubtype;
                    if (custom != null)
                    {
                        string s = custom.DisplayName;
                        info = new ToolTipControlInfo(o, s);
                    }
                }
            // When no tooltip was built, e.Info is left as it came in.
            if (info != null) e.Info = info;
        }

        /// <summary>
        /// Event handler for Help button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_helpButton_Click(object sender, EventArgs e)
        {
            // Uses the base dialog's help, with HelpKeyword set in InitializeComponent.
            ShowHelp();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the bar manager and tooltip controller created with it, so disposing
            // it releases both.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomObjectsForm));
            this.m_customObjectsBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_customObjectEditBar = new DevExpress.XtraBars.Bar();
            this.m_newCustomObjectBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_editCustomObjectBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_deleteCustomObjectBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_customObjectsGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_mainGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_iconGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_nameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_customObjectsGridToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_customObjectsBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_customObjectsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mainGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_customObjectsBarManager
            // 
            this.m_customObjectsBarManager.AllowCustomization = false;
            this.m_customObjectsBarManager.AllowQuickCustomization = false;
            this.m_customObjectsBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_customObjectEditBar});
            this.m_customObjectsBarManager.DockControls.Add(this.barDockControlTop);
            this.m_customObjectsBarManager.DockControls.Add(this.barDockControlBottom);
            this.m_customObjectsBarManager.DockControls.Add(this.barDockControlLeft);
            this.m_customObjectsBarManager.DockControls.Add(this.barDockControlRight);
            this.m_customObjectsBarManager.Form = this;
            this.m_customObjectsBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_newCustomObjectBarButton,
            this.m_editCustomObjectBarButton,
            this.m_deleteCustomObjectBarButton});
            this.m_customObjectsBarManager.MaxItemId = 3;
            // 
            // m_customObjectEditBar
            // 
            this.m_customObjectEditBar.BarName = "Tools";
            this.m_customObjectEditBar.DockCol = 0;
            this.m_customObjectEditBar.DockRow = 0;
            this.m_customObjectEditBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_customObjectEditBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_newCustomObjectBarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_editCustomObjectBarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_deleteCustomObjectBarButton, true)});
            this.m_customObjectEditBar.OptionsBar.AllowQuickCustomization = false;
            this.m_customObjectEditBar.OptionsBar.DisableClose = true;
            this.m_customObjectEditBar.OptionsBar.DisableCustomization = true;
            this.m_customObjectEditBar.OptionsBar.DrawDragBorder = false;
            this.m_customObjectEditBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.m_customObjectEditBar, "m_customObjectEditBar");
            // 
            // m_newCustomObjectBarButton
            // 
            resources.ApplyResources(this.m_newCustomObjectBarButton, "m_newCustomObjectBarButton");
            this.m_newCustomObjectBarButton.Id = 0;
            this.m_newCustomObjectBarButton.Name = "m_newCustomObjectBarButton";
            this.m_newCustomObjectBarButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_newCustomObjectBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_newCustomObjectBarButton_ItemClick);
            // 
            // m_editCustomObjectBarButton
            // 
            resources.ApplyResources(this.m_editCustomObjectBarButton, "m_editCustomObjectBarButton");
            this.m_editCustomObjectBarButton.Id = 1;
            this.m_editCustomObjectBarButton.Name = "m_editCustomObjectBarButton";
            this.m_editCustomObjectBarButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_editCustomObjectBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_editCustomObjectBarButton_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // m_deleteCustomObjectBarButton
            // 
            resources.ApplyResources(this.m_deleteCustomObjectBarButton, "m_deleteCustomObjectBarButton");
            this.m_deleteCustomObjectBarButton.Id = 2;
            this.m_deleteCustomObjectBarButton.Name = "m_deleteCustomObjectBarButton";
            this.m_deleteCustomObjectBarButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_deleteCustomObjectBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_deleteCustomObjectBarButton_ItemClick);
            // 
            // m_closeButton
            // 
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Name = "m_closeButton";
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_customObjectsGridControl
            // 
            resources.ApplyResources(this.m_customObjectsGridControl, "m_customObjectsGridControl");
            this.m_customObjectsGridControl.MainView = this.m_mainGridView;
            this.m_customObjectsGridControl.MenuManager = this.m_customObjectsBarManager;
            this.m_customObjectsGridControl.Name = "m_customObjectsGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_customObjectsGridControl, ((bool)(resources.GetObject("m_customObjectsGridControl.ShowHelp"))));
            this.m_customObjectsGridControl.ToolTipController = this.m_customObjectsGridToolTipController;
            this.m_customObjectsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_mainGridView});
            this.m_customObjectsGridControl.DoubleClick += new System.EventHandler(this.m_customObjectsGridControl_DoubleClick);
            // 
            // m_mainGridView
            // 
            this.m_mainGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_iconGridColumn,
            this.m_nameGridColumn});
            this.m_mainGridView.GridControl = this.m_customObjectsGridControl;
            this.m_mainGridView.Name = "m_mainGridView";
            this.m_mainGridView.OptionsBehavior.Editable = false;
            this.m_mainGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.m_mainGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_mainGridView.OptionsCustomization.AllowFilter = false;
            this.m_mainGridView.OptionsCustomization.AllowGroup = false;
            this.m_mainGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_mainGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_mainGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_mainGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_mainGridView.OptionsView.ShowGroupPanel = false;
            this.m_mainGridView.OptionsView.ShowIndicator = false;
            this.m_mainGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_nameGridColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.m_mainGridView.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.m_mainGridView_CustomDrawColumnHeader);
            this.m_mainGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_mainGridView_CustomDrawCell);
            // 
            // m_iconGridColumn
            // 
            this.m_iconGridColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_iconGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_iconGridColumn.AppearanceHeader.Options.UseImage = true;
            this.m_iconGridColumn.FieldName = "Icon";
            resources.ApplyResources(this.m_iconGridColumn, "m_iconGridColumn");
            this.m_iconGridColumn.ImageOptions.ImageIndex = ((int)(resources.GetObject("m_iconGridColumn.ImageOptions.ImageIndex")));
            this.m_iconGridColumn.MinWidth = 22;
            this.m_iconGridColumn.Name = "m_iconGridColumn";
            this.m_iconGridColumn.OptionsColumn.AllowEdit = false;
            this.m_iconGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.m_iconGridColumn.OptionsColumn.AllowMove = false;
            this.m_iconGridColumn.OptionsColumn.AllowShowHide = false;
            this.m_iconGridColumn.OptionsColumn.AllowSize = false;
            this.m_iconGridColumn.OptionsColumn.FixedWidth = true;
            this.m_iconGridColumn.OptionsColumn.ShowCaption = false;
            this.m_iconGridColumn.OptionsFilter.AllowFilter = false;
            // 
            // m_nameGridColumn
            // 
            resources.ApplyResources(this.m_nameGridColumn, "m_nameGridColumn");
            this.m_nameGridColumn.FieldName = "DisplayName";
            this.m_nameGridColumn.Name = "m_nameGridColumn";
            this.m_nameGridColumn.OptionsColumn.AllowMove = false;
            this.m_nameGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_nameGridColumn.OptionsFilter.AllowFilter = false;
            // 
            // m_customObjectsGridToolTipController
            // 
            this.m_customObjectsGridToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.customObjectsGridToolTipController_GetActiveObjectInfo);
            // 
            // CustomObjectsForm
            // 
            this.AcceptButton = this.m_closeButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_closeButton;
            this.Controls.Add(this.m_customObjectsGridControl);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_CUSTOM_OBJECT_CONFIGURE.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "CustomObjectsForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomObjectsForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_customObjectsBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_customObjectsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mainGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Members...

        /// <summary>
        /// Current instance of the viewmodel
        /// </summary>
        private ConfigureCustomEntityDefinition m_viewmodel = new ConfigureCustomEntityDefinition();

        /// <summary>
        /// Image list.
        /// </summary>
        private ImageList m_imageList = new System.Windows.Forms.ImageList();

        /// <summary>
        /// Toolbar for the custom objects.
        /// </summary>
        private DevExpress.XtraBars.BarManager m_customObjectsBarManager;
        /// <summary>
        /// Toolbar docked at the top; the delete link starts a new group, which places a separator
        /// before it.
        /// </summary>
        private DevExpress.XtraBars.Bar m_customObjectEditBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Buttons whose click handlers call NewCustomObject, EditCustomObject and
        /// DeleteCustomObject. Edit and Delete are enabled or disabled by UpdateButtons.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem m_newCustomObjectBarButton;
        private DevExpress.XtraBars.BarButtonItem m_editCustomObjectBarButton;
        private DevExpress.XtraBars.BarButtonItem m_deleteCustomObjectBarButton;


        /// <summary>
        /// Close button.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton m_closeButton;
        /// <summary>
        /// Help button.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton m_helpButton;

        /// <summary>
        /// Custom objects grid control.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_customObjectsGridControl;
        /// <summary>
        /// The main grid view
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView m_mainGridView;
        /// <summary>
        /// Icon column
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_iconGridColumn;
        /// <summary>
        /// Name column
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_nameGridColumn;

        /// <summary>
        /// Supplies row tooltips through customObjectsGridToolTipController_GetActiveObjectInfo and
        /// is disposed through components.
        /// </summary>
        private DevExpress.Utils.ToolTipController m_customObjectsGridToolTipController;
        #endregion

        #endregion

    }
}
