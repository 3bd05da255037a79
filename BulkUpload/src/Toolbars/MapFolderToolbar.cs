/*
 * A WinForms user control that hosts one DevExpress bar docked across the top, built in code with
 * its caption and layout taken from the class's resources.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using System.ComponentModel;

namespace BulkUpload.Toolbars{
    public class MapFolderToolbar : UserControl
    {
        #region Declarations
        private IContainer components;
        private BarManager toolBarManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar mapFolderBar;
        #endregion

        #region Methods
        public MapFolderToolbar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposing the container also disposes the bar manager, which was registered with it at
        /// construction.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bar manager's BeginInit/EndInit pair and SuspendLayout defer layout until the bar
        /// and all four dock controls are attached.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapFolderToolbar));
            this.toolBarManager = new BarManager(this.components);
            this.mapFolderBar = new Bar();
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
            this.mapFolderBar});
            this.toolBarManager.DockControls.Add(this.barDockControlTop);
            this.toolBarManager.DockControls.Add(this.barDockControlBottom);
            this.toolBarManager.DockControls.Add(this.barDockControlLeft);
            this.toolBarManager.DockControls.Add(this.barDockControlRight);
            this.toolBarManager.Form = this;
            this.toolBarManager.MaxItemId = 3;
            // 
            // mapFolderBar
            // 
            this.mapFolderBar.BarName = "Map Folder";
            this.mapFolderBar.DockCol = 0;
            this.mapFolderBar.DockRow = 0;
            this.mapFolderBar.DockStyle = BarDockStyle.Top;
            this.mapFolderBar.OptionsBar.AllowQuickCustomization = false;
            this.mapFolderBar.OptionsBar.DrawDragBorder = false;
            this.mapFolderBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.mapFolderBar, "mapFolderBar");
            // 
            // MapFolderToolbar
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MapFolderToolbar";
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
