/*
 * Lets the user choose which property definitions are attached. It lists the non-internal
 * definitions that are active or already attached, sorted by display name. The user attaches or
 * detaches the focused row with Add or Remove, or attaches it by double-clicking. The list of
 * attached ids passed in is kept by reference, edited in place, and returned through
 * AttachedPropertyIds. Each grid row is a ModifyAttachPropUIObj holding a back-reference to the
 * form, and its IsAttached value searches that list. So after the list changes, refreshing the
 * grid's data source is enough to update the attach column. The Add and Remove buttons are enabled
 * to match the focused row's state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Connectivity.Explorer.Item
{
    public class ModifyAttachedPropsForm : ExplorerDialog
    {
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private GridStyleAdapter m_gridStyles = new GridStyleAdapter();

        /// <summary>
        /// Holds only the definitions that pass the constructor's filter; one grid row is built
        /// from each in the Load handler.
        /// </summary>
        private List<PropertyDefinition> m_allProperties = new List<PropertyDefinition>();
        /// <summary>
        /// Replaced by the caller's own list in the constructor.
        /// </summary>
        private List<long> m_attachedPropertyIds = new List<long>();

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_helpButton;
        private System.Windows.Forms.Button m_addButton;
        private System.Windows.Forms.Button m_removeButton;
        private System.Windows.Forms.ImageList m_imageListIcon;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl m_gridControl;

        public ModifyAttachedPropsForm(List<PropertyDefinition> allPropDefs, List<long> activePropDefIds)
        {
            this.InitializeComponent();

            // load images
            this.m_imageListIcon.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.ImageList_Attach));

            // load properties
            foreach (PropertyDefinition def in allPropDefs)
            {
                // Example: an inactive definition whose id is in activePropDefIds is still listed,
                // so it can be detached. An inactive definition not in the list is hidden.
                // Internal definitions are never listed.
                if (def.IsInternal == false && (def.Active || activePropDefIds.Contains(def.Id)))
                {
                    this.m_allProperties.Add(def);
                }
            }
            // The caller's list object is stored, not copied, so every add and remove below
            // changes it directly.
            this.m_attachedPropertyIds = activePropDefIds;


            //GridView
            m_gridStyles.Attach(this.m_gridView, false);
        }

        //Interface
        public List<long> AttachedPropertyIds
        {
            get
            {
                return this.m_attachedPropertyIds;
            }
        }
        /// <summary>
        /// Attaches the focused row's definition by adding its id to the shared list. Nothing
        /// happens when no row is focused or the row is already attached.
        /// </summary>
        private void AddPropertyDef()
        {
            bool addToAttachList = false;
            ModifyAttachPropUIObj currentUIObj = this.m_gridView.GetRow(this.m_gridView.FocusedRowHandle) as ModifyAttachPropUIObj;
            if (null == currentUIObj)
                return;
            if (currentUIObj.IsAttached)
                return;
            // make sure not already attached
            foreach (long id in this.m_attachedPropertyIds)
            {
                if (id == currentUIObj.PropDefID)
                {
                    addToAttachList = true;
                    break;
                }
            }

            // attach
            if (false == addToAttachList)
            {
                this.m_attachedPropertyIds.Add(currentUIObj.PropDefID);
            }

            // The row is now attached, so only Remove applies to it.
            this.m_addButton.Enabled = false;
            this.m_removeButton.Enabled = true;

            // The grid reads IsAttached again on refresh, which is how the row's attach state gets
            // redrawn.
            m_gridControl.RefreshDataSource();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyAttachedPropsForm));
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.label1 = new System.Windows.Forms.Label();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_addButton = new System.Windows.Forms.Button();
            this.m_removeButton = new System.Windows.Forms.Button();
            this.m_imageListIcon = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridControl
            // 
            this.m_gridControl.EmbeddedNavigator.Name = "";
            resources.ApplyResources(this.m_gridControl, "m_gridControl");
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_gridControl, ((bool)(resources.GetObject("m_gridControl.ShowHelp"))));
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.Appearance.FocusedCell.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_gridView.Appearance.FocusedCell.BackColor2 = System.Drawing.SystemColors.InactiveCaption;
            this.m_gridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.m_gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_gridView.GridControl = this.m_gridControl;
            resources.ApplyResources(this.m_gridView, "m_gridView");
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.Editable = false;
            this.m_gridView.OptionsNavigation.UseTabKey = false;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_gridView_FocusedRowChanged);
            this.m_gridView.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_addButton
            // 
            resources.ApplyResources(this.m_addButton, "m_addButton");
            this.m_addButton.Name = "m_addButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_addButton, ((bool)(resources.GetObject("m_addButton.ShowHelp"))));
            this.m_addButton.Click += new System.EventHandler(this.m_addButton_Click);
            // 
            // m_removeButton
            // 
            resources.ApplyResources(this.m_removeButton, "m_removeButton");
            this.m_removeButton.Name = "m_removeButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_removeButton, ((bool)(resources.GetObject("m_removeButton.ShowHelp"))));
            this.m_removeButton.Click += new System.EventHandler(this.m_removeButton_Click);
            // 
            // m_imageListIcon
            // 
            this.m_imageListIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_imageListIcon, "m_imageListIcon");
            this.m_imageListIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ModifyAttachedPropsForm
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_removeButton);
            this.Controls.Add(this.m_addButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_gridControl);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_ModifyAttachedProps.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ModifyAttachedPropsForm";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ModifyAttachedPropsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            this.ResumeLayout(false);
        }

        //Event Handler
        private void ModifyAttachedPropsForm_Load(object sender, EventArgs e)
        {
            List<ModifyAttachPropUIObj> uiObjs = new List<ModifyAttachPropUIObj>();

            foreach (PropertyDefinition propDef in m_allProperties)
            {
                ModifyAttachPropUIObj uiObj = new ModifyAttachPropUIObj(this, propDef.DisplayName, propDef.Id);
                uiObjs.Add(uiObj);
            }

            // With no rows, no data source is set and no columns are configured, so the grid stays
            // empty.
            if (0 == uiObjs.Count)
                return;

            // Sorted with String.Compare on PropertyName, which is culture-sensitive and
            // case-sensitive.
            uiObjs.Sort(new PropertyCompare());
            this.m_gridControl.DataSource = uiObjs;

            this.m_gridView.Images = this.m_imageListIcon;

            // Columns are generated from the row type's public properties, IsAttached and
            // PropertyName. The internal PropDefID does not get a column.
            if (this.m_gridView.Columns.Count > 0)
            {
                // Define the IsAttached column. This will have the graphics that show attached or not
                // and is the first column (far left side)
                this.m_gridView.Columns["IsAttached"].VisibleIndex = 0;
                this.m_gridView.Columns["IsAttached"].OptionsColumn.AllowSize = false;
                this.m_gridView.Columns["IsAttached"].OptionsColumn.FixedWidth = true;
                this.m_gridView.Columns["IsAttached"].OptionsColumn.ShowCaption = false;
                // A fixed 34-pixel column that can't be resized and has no caption text, only the
                // attach image and a tooltip.
                this.m_gridView.Columns["IsAttached"].Width = 34;
                this.m_gridView.Columns["IsAttached"].AppearanceHeader.Options.UseImage = true;
                this.m_gridView.Columns["IsAttached"].ImageIndex = 0;
                this.m_gridView.Columns["IsAttached"].ImageAlignment = StringAlignment.Center;
                this.m_gridView.Columns["IsAttached"].ToolTip = Resource.IDS_MODIFYATTACHEDPROPFORM_GRIDCOLUMN_CAPTION_ISATTACHED;
                // Shows the column's bool value through an editor built from the attach image
                // list.
                this.m_gridView.Columns["IsAttached"].ColumnEdit = GridColUtils.CreateCheckMarkRepository(this.m_imageListIcon, this.m_gridControl);

                // Define the properties column (the visible column in the table)
                this.m_gridView.Columns["PropertyName"].Caption = Resource.IDS_MODIFYATTACHEDPROPFORM_GRIDCOLUMN_CAPTION;
            }  
        }

        private void m_addButton_Click(object sender, EventArgs e)
        {
            AddPropertyDef();
        }

        /// <summary>
        /// Detaches the focused row's definition. The loop runs over a copy, so removing from the
        /// live list doesn't change the collection being enumerated. Only the first matching id is
        /// removed.
        /// </summary>
        private void m_removeButton_Click(object sender, EventArgs e)
        {
            ModifyAttachPropUIObj currentUIObj = this.m_gridView.GetRow(this.m_gridView.FocusedRowHandle) as ModifyAttachPropUIObj;
            if (null == currentUIObj)
                return;

            List<long> tmpList = new List<long>(this.m_attachedPropertyIds);

            // detach
            foreach (long id in tmpList)
            {
                if (id == currentUIObj.PropDefID)
                {
                    this.m_attachedPropertyIds.Remove(id);
                    break;
                }
            }

            // The row is now detached, so only Add applies to it.
            this.m_addButton.Enabled = true;
            this.m_removeButton.Enabled = false;

            m_gridControl.RefreshDataSource();
        }

        /// <summary>
        /// With no focused row, both buttons are disabled. Otherwise exactly one is enabled: Remove
        /// for an attached row, Add for one that isn't.
        /// </summary>
        private void m_gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            ModifyAttachPropUIObj currentUIObj = this.m_gridView.GetRow(this.m_gridView.FocusedRowHandle) as ModifyAttachPropUIObj;
            if (null == currentUIObj)
            {
                this.m_addButton.Enabled = false;
                this.m_removeButton.Enabled = false;
                return;
            }

            if (currentUIObj.IsAttached)
            {
                this.m_removeButton.Enabled = true;
                this.m_addButton.Enabled = false;
            }
            else
            {
                this.m_removeButton.Enabled = false;
                this.m_addButton.Enabled = true;
            }

        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Ignores events without mouse data and right-button double-clicks. A double-click inside
        /// a row attaches that row; a click on the header or on empty space does nothing.
        /// </summary>
        private void GridView_DoubleClick(object sender, EventArgs e)
        {
            DevExpress.Utils.DXMouseEventArgs ev = e as DevExpress.Utils.DXMouseEventArgs;
            if (ev == null || ev.Button == MouseButtons.Right)
                return;

            // if double click on row - attach the property.
            Point pt = new Point(ev.X, ev.Y);
            GridHitInfo info = null;

            info = m_gridView.CalcHitInfo(pt);
            if (info.InRow)
            {
                this.AddPropertyDef();
            }
        }

    }

    /// <summary>
    /// One grid row. It holds no attach state of its own and asks its owner form on each read.
    /// </summary>
    internal class ModifyAttachPropUIObj
    {
        private long m_propDefId;
        private ModifyAttachedPropsForm m_owner;
        private string m_propertyName = string.Empty;

        public ModifyAttachPropUIObj(ModifyAttachedPropsForm owner, string propertyName, long propDefId)
        {
            this.m_propertyName = propertyName;
            this.m_propDefId = propDefId;
            this.m_owner = owner;
        }

        /// <summary>
        /// Does a linear search of the owner's attached ids on every read, so the value always
        /// matches the current list.
        /// </summary>
        public bool IsAttached
        {
            get
            {
                bool attached = false;
                foreach (long id in m_owner.AttachedPropertyIds)
                {
                    if (id == this.PropDefID)
                    {
                        attached = true;
                        break;
                    }

                }
                return attached;
            }
        }

        public string PropertyName
        {
            get
            {
                return this.m_propertyName;
            }
            set
            {
                this.m_propertyName = value;
            }
        }

        internal long PropDefID
        {
            get
            {
                return this.m_propDefId;
            }
        }

    }

    /// <summary>
    /// Orders rows by PropertyName with String.Compare, where a null name sorts before any other
    /// name.
    /// </summary>
    internal class PropertyCompare : IComparer<ModifyAttachPropUIObj>
    {
        public int Compare(ModifyAttachPropUIObj x, ModifyAttachPropUIObj y)
        {
            return String.Compare(x.PropertyName, y.PropertyName);
        }
    }
}
