/*
 * Shows one static title item, with caption and icon, docked at the top of a user control. The
 * constructor builds the bar, gives the BarManager the shared ImageMgr image list and picks image
 * 18 for the item. The host sets TempRoot to fill the caption from a localized format string. The
 * control has no buttons and raises no events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using BulkUpload.Properties;
using System.ComponentModel;

namespace BulkUpload.Toolbars{
    /// <summary>
    /// A title bar with one borderless static item, painted as caption plus glyph.
    /// </summary>
    public class VaultStructureToolbar : UserControl
    {
        #region Declarations
        private IContainer components;
        private BarManager titleBarManager;
        private Bar titleBar;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        /// <summary>
        /// The only item on titleBar. No resources are applied to it, so its caption stays empty
        /// until TempRoot is set.
        /// </summary>
        private BarStaticItem titleBarStaticItem;
        #endregion

        #region Methods
        public VaultStructureToolbar()
        {
            InitializeComponent();
            // The image list must be set before ImageIndex, because the index selects from the
            // shared ImageMgr collection.
            this.titleBarManager.Images = ImageMgr.Instance.Images;
            //Assign ICON
            this.titleBarStaticItem.ImageIndex = 18;

        }

        /// <summary>
        /// Temp Root folder path to be displayed in the title.
        /// </summary>
        public string TempRoot
        {
            set
            {
                // Write-only property. The resource string is used as the format, with value as
                // argument {0}. A null value formats as empty.
                this.titleBarStaticItem.Caption = String.Format(GeneralUtils.ResourceUtil.GetString("IDS_VAULTSTRUCTURE_TITLE"),value);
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
        /// The static item gets no Caption or image here. Its glyph is assigned in the constructor
        /// after this returns, and its text comes from TempRoot.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VaultStructureToolbar));
            this.titleBarManager = new BarManager(this.components);
            this.titleBar = new Bar();
            this.titleBarStaticItem = new BarStaticItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.titleBarManager)).BeginInit();
            this.SuspendLayout();
            // 
            // titleBarManager
            // 
            this.titleBarManager.AllowShowToolbarsPopup = false;
            this.titleBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.titleBar});
            this.titleBarManager.DockControls.Add(this.barDockControlTop);
            this.titleBarManager.DockControls.Add(this.barDockControlBottom);
            this.titleBarManager.DockControls.Add(this.barDockControlLeft);
            this.titleBarManager.DockControls.Add(this.barDockControlRight);
            this.titleBarManager.Form = this;
            this.titleBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.titleBarStaticItem});
            this.titleBarManager.MaxItemId = 1;
            // 
            // titleBar
            // 
            this.titleBar.BarName = "Title";
            this.titleBar.DockCol = 0;
            this.titleBar.DockRow = 0;
            this.titleBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.titleBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.titleBarStaticItem, BarItemPaintStyle.CaptionGlyph)});
            this.titleBar.OptionsBar.AllowQuickCustomization = false;
            this.titleBar.OptionsBar.DrawDragBorder = false;
            this.titleBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.titleBar, "titleBar");
            // 
            // titleBarStaticItem
            // 
            this.titleBarStaticItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.titleBarStaticItem.Id = 0;
            this.titleBarStaticItem.Name = "titleBarStaticItem";
            this.titleBarStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // VaultStructureToolbar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "VaultStructureToolbar";
            ((System.ComponentModel.ISupportInitialize)(this.titleBarManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
