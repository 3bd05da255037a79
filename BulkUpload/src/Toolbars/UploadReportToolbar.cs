/*
 * Hosts a one-button DevExpress toolbar and passes each Print click to PrintBtnClick subscribers,
 * with the original sender and arguments. The button starts enabled. IsPrintEnabled stores a flag
 * and applies it to the button. Disposing the control also disposes the container the BarManager
 * was created in.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using System.ComponentModel;

namespace BulkUpload.Toolbars{
    /// <summary>
    /// Shows a single print button and raises PrintBtnClick when it is clicked.
    /// </summary>
    public class UploadReportToolbar : UserControl
    {
        #region Delegates
        public event ButtonClickHandler PrintBtnClick;
        #endregion

        #region Declarations
        /// <summary>
        /// Owns the BarManager through the constructor call in InitializeComponent, and is disposed
        /// in Dispose.
        /// </summary>
        private IContainer components;
        private BarManager toolBarManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar uploadReportBar;
        private BarButtonItem printBarButtonItem;
        /// <summary>
        /// Starts true and is updated only through IsPrintEnabled.
        /// </summary>
        private bool m_isPrintEnabled = true;
        #endregion

        #region Event Handlers
        private void printBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clicking with no subscribers does nothing.
            if (PrintBtnClick != null)
            {
                PrintBtnClick(sender, e);
            }
        }
        #endregion

        #region Methods
        public UploadReportToolbar()
        {
            // Builds the bar and wires the Print click handler. Nothing is hidden or disabled
            // afterwards, so Print starts visible and enabled.
            InitializeComponent();
        }

        /// <summary>
        /// Get/set Print Button enable flag.
        /// </summary>
        public bool IsPrintEnabled
        {
            // The property is write-only. The setter stores the flag and then applies it to the
            // button's Enabled state.
            set
            {
                m_isPrintEnabled = value;
                // The flag and the button's Enabled state are equal after every set. Setting the
                // same value again changes neither.
                this.printBarButtonItem.Enabled = m_isPrintEnabled;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The print item has Id 0 and MaxItemId is 1. An added item must take Id 1 and raise
        /// MaxItemId to 2.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadReportToolbar));
            this.toolBarManager = new BarManager(this.components);
            this.uploadReportBar = new Bar();
            this.printBarButtonItem = new BarButtonItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManager)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBarManager
            // 
            this.toolBarManager.AllowShowToolbarsPopup = false;
            this.toolBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.uploadReportBar});
            this.toolBarManager.DockControls.Add(this.barDockControlTop);
            this.toolBarManager.DockControls.Add(this.barDockControlBottom);
            this.toolBarManager.DockControls.Add(this.barDockControlLeft);
            this.toolBarManager.DockControls.Add(this.barDockControlRight);
            this.toolBarManager.Form = this;
            this.toolBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.printBarButtonItem});
            this.toolBarManager.MaxItemId = 1;
            // 
            // uploadReportBar
            // 
            this.uploadReportBar.BarName = "Upload Report";
            this.uploadReportBar.DockCol = 0;
            this.uploadReportBar.DockRow = 0;
            this.uploadReportBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.uploadReportBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new LinkPersistInfo(this.printBarButtonItem)});
            this.uploadReportBar.OptionsBar.AllowQuickCustomization = false;
            this.uploadReportBar.OptionsBar.DrawDragBorder = false;
            this.uploadReportBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.uploadReportBar, "uploadReportBar");
            // 
            // printBarButtonItem
            // 
            resources.ApplyResources(this.printBarButtonItem, "printBarButtonItem");
            this.printBarButtonItem.Id = 0;
            this.printBarButtonItem.Name = "printBarButtonItem";
            this.printBarButtonItem.ItemClick += new ItemClickEventHandler(this.printBarButtonItem_ItemClick);
            // 
            // UploadReportToolbar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "UploadReportToolbar";
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
