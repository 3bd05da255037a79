/*
 * Wraps a DevExpress BarManager toolbar with Start, Stop and View Report buttons in a user
 * control, and passes their clicks on through three public events. The constructor builds the bar
 * in InitializeComponent and then hides Start. Stop is already hidden there, so a new control
 * shows only View Report. The host uses the properties to change the Stop caption and to enable or
 * disable each button, and ClickViewReportButton runs the View Report path from code. Disposing
 * the control disposes the components container, which the BarManager is created in.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraBars;
using System.ComponentModel;

namespace BulkUpload.Toolbars{
    /// <summary>
    /// Forwards clicks on its three bar buttons to StartButtonClick, StopButtonClick and
    /// ViewReportButtonClick. It passes on the bar item's sender and ItemClickEventArgs unchanged.
    /// </summary>
    public class UploadProgressToolbar : UserControl
    {
        #region Delegates
        /// <summary>
        /// Each event is raised from its button's ItemClick handler, and only when it has at least
        /// one subscriber.
        /// </summary>
        public event ButtonClickHandler StartButtonClick;
        public event ButtonClickHandler StopButtonClick;
        public event ButtonClickHandler ViewReportButtonClick;
        #endregion

        #region Declarations
        /// <summary>
        /// Created in InitializeComponent and passed to the BarManager constructor, so Dispose can
        /// release the manager through this container.
        /// </summary>
        private IContainer components;
        private BarManager toolBarManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar uploadProgressBar;
        private BarButtonItem startBarButtonItem;
        private BarButtonItem stopBarButtonItem;
        private BarButtonItem viewReportBarButtonItem;
        #endregion

        #region Event Handlers
        private void startBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Without subscribers the event is null, so the click is ignored instead of throwing.
            if (StartButtonClick != null)
            {
                StartButtonClick(sender, e);
            }
        }

        private void stopBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same null check as the Start handler: a Stop click with no subscribers is dropped.
            if (StopButtonClick != null)
            {
                StopButtonClick(sender, e);
            }
        }

        private void viewReportBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ViewReportButtonClick != null)
            {
                ViewReportButtonClick(sender, e);
            }
        } 
        #endregion

        #region Methods
        public UploadProgressToolbar()
        {
            // Stop is hidden in InitializeComponent and start is hidden here, so at first only
            // View Report shows.
            InitializeComponent();
            //Initially make Start Button invisible
            startBarButtonItem.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// Title of stop button to support upload and cancel upload.
        /// </summary>
        public string StopButtonText
        {
            // Stop is hidden in InitializeComponent and nothing in this class shows it again, so
            // setting a caption does not make the button appear.
            set
            {
                this.stopBarButtonItem.Caption = value;
            }

            get
            {
                return this.stopBarButtonItem.Caption;
            }
        }

        /// <summary>
        /// Enable/Disable start button
        /// </summary>
        public bool StartButtonEnabled
        {
            // Changes only Enabled. The start button stays hidden while its Visibility is Never.
            set
            {
                this.startBarButtonItem.Enabled = value;
            }

            get
            {
                return this.startBarButtonItem.Enabled;
            }
        }

        /// <summary>
        /// Enable/Disable stop button
        /// </summary>
        public bool StopButtonEnabled
        {
            // Changes only Enabled. Stop keeps its Never visibility whatever this is set to.
            set
            {
                this.stopBarButtonItem.Enabled = value;
            }

            get
            {
                return this.stopBarButtonItem.Enabled;
            }
        }

        /// <summary>
        /// Enable/Disable view report button
        /// </summary>
        public bool ViewReportButtonEnabled
        {
            // View Report is the only button visible after construction, so at first this is the
            // only Enabled setter whose effect the user can see.
            set
            {
                this.viewReportBarButtonItem.Enabled = value;
            }

            get
            {
                return this.viewReportBarButtonItem.Enabled;
            }
        }

        /// <summary>
        /// Clicks the View Report button on this toolbar.
        /// </summary>
        public void ClickViewReportButton()
        {
            // Raises ItemClick in code, so ViewReportButtonClick subscribers run as if the user
            // had clicked.
            viewReportBarButtonItem.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            // By the standard Dispose pattern, disposing is false on a finalizer call. In that
            // case managed members such as the container must not be touched, and only the base
            // class runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The item Ids are 0, 1 and 2, and MaxItemId is 3. An added item must take Id 3 and raise
        /// MaxItemId to keep Ids unique.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadProgressToolbar));
            this.toolBarManager = new BarManager(this.components);
            this.uploadProgressBar = new Bar();
            this.startBarButtonItem = new BarButtonItem();
            this.stopBarButtonItem = new BarButtonItem();
            this.viewReportBarButtonItem = new BarButtonItem();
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
            this.uploadProgressBar});
            this.toolBarManager.DockControls.Add(this.barDockControlTop);
            this.toolBarManager.DockControls.Add(this.barDockControlBottom);
            this.toolBarManager.DockControls.Add(this.barDockControlLeft);
            this.toolBarManager.DockControls.Add(this.barDockControlRight);
            this.toolBarManager.Form = this;
            this.toolBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.startBarButtonItem,
            this.stopBarButtonItem,
            this.viewReportBarButtonItem});
            this.toolBarManager.MaxItemId = 3;
            // 
            // uploadProgressBar
            // 
            this.uploadProgressBar.BarName = "Upload Progress";
            this.uploadProgressBar.DockCol = 0;
            this.uploadProgressBar.DockRow = 0;
            this.uploadProgressBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.uploadProgressBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new LinkPersistInfo(this.startBarButtonItem),
            new LinkPersistInfo(this.stopBarButtonItem),
            new LinkPersistInfo(this.viewReportBarButtonItem)});
            this.uploadProgressBar.OptionsBar.AllowQuickCustomization = false;
            this.uploadProgressBar.OptionsBar.DrawDragBorder = false;
            this.uploadProgressBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.uploadProgressBar, "uploadProgressBar");
            // 
            // startBarButtonItem
            // 
            resources.ApplyResources(this.startBarButtonItem, "startBarButtonItem");
            this.startBarButtonItem.Id = 0;
            this.startBarButtonItem.Name = "startBarButtonItem";
            this.startBarButtonItem.ItemClick += new ItemClickEventHandler(this.startBarButtonItem_ItemClick);
            // 
            // stopBarButtonItem 
            // 
            resources.ApplyResources(this.stopBarButtonItem, "stopBarButtonItem");
            this.stopBarButtonItem.Id = 1;
            this.stopBarButtonItem.Name = "stopBarButtonItem";            
            this.stopBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.stopBarButtonItem.ItemClick += new ItemClickEventHandler(this.stopBarButtonItem_ItemClick);
            // 
            // viewReportBarButtonItem
            // 
            resources.ApplyResources(this.viewReportBarButtonItem, "viewReportBarButtonItem");
            this.viewReportBarButtonItem.Id = 2;
            this.viewReportBarButtonItem.Name = "viewReportBarButtonItem";
            this.viewReportBarButtonItem.ItemClick += new ItemClickEventHandler(this.viewReportBarButtonItem_ItemClick);
            // 
            // UploadProgressToolbar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "UploadProgressToolbar";
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
