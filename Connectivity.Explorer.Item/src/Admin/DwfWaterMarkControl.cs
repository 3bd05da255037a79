/*
 * Admin panel for choosing how watermarking is applied: none, lifecycle, property or custom. It
 * also lets the user configure the chosen mode. Initialize builds a WatermarkSetupController, and
 * the property setter refreshes its cache and works out the starting choice. Load then fills the
 * combo box, selects that choice, and attaches the change handlers only afterwards, so the initial
 * selection sends nothing to the server. A later change may open a configuration dialog, switch
 * the controller's Enabled flag and activate a watermark type. If any step is refused, the combo
 * box goes back to the last accepted choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Admin;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Explorer.Framework;
using Connectivity.Common;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Utils;


namespace Connectivity.Explorer.Item.Admin
{
    public class DwfWaterMarkControl : System.Windows.Forms.UserControl, IAdminInitializer
    {
        /// <summary>
        /// Set only through the WatermarkSetupController property. Every handler reads it, so
        /// Initialize must succeed before the control loads with permission.
        /// </summary>
        private WatermarkSetupController m_watermarkSetupController;
        /// <summary>
        /// Last accepted choice. RevertSelection restores it, and the change handler compares
        /// against it to decide whether Enabled must be switched.
        /// </summary>
        private WatermarkSelectionType m_previousSelection; 

        private System.Windows.Forms.ToolTip m_toolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Stops repeated hover events from showing the tooltip again while it is already visible.
        /// HideToolTip clears it.
        /// </summary>
        private bool m_bToolTipShown = false;
        /// <summary>
        /// Cleared by Initialize on error code "303". Load then disables both editors and leaves
        /// the list empty.
        /// </summary>
        private bool m_bPermisson = true; 

        private System.ComponentModel.IContainer components = null;
        private Connectivity.Common.HeaderLabelControl m_dwfWaterMarkHeaderLabel;
        private DevExpress.XtraEditors.SimpleButton m_configureButton;
        private System.Windows.Forms.PictureBox m_pictureBox;
        private DevExpress.XtraEditors.ComboBoxEdit m_comboBox;

        #region User Control

        public DwfWaterMarkControl()
        {
            InitializeComponent();
            m_pictureBox.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds32.ItemFile);
        }

        public WatermarkSetupController WatermarkSetupController
        {
            set
            {
                // Cache is refreshed before the watermark definitions are read below, so the
                // starting choice reflects the current server state.
                m_watermarkSetupController = value;
                m_watermarkSetupController.RefreshWatermarkCache();

                // If watermarking is disabled the choice stays eNone. If it is enabled, an active
                // property watermark wins over an active custom one, and when neither is active
                // the choice is eLifecycle.
                m_previousSelection = WatermarkSelectionType.eNone;
                if (m_watermarkSetupController.Enabled)
                {
                    if (m_watermarkSetupController.PropertyWatermark != null && m_watermarkSetupController.PropertyWatermark.Active)
                    {
                        m_previousSelection = WatermarkSelectionType.eProperty;
                    }
                    else if (m_watermarkSetupController.CustomWatermark != null && m_watermarkSetupController.CustomWatermark.Active)
                    {
                        m_previousSelection = WatermarkSelectionType.eCustom;
                    }
                    else
                    {
                        m_previousSelection = WatermarkSelectionType.eLifecycle;
                    }
                }
            }
        }

        private WatermarkSelectionType Selection
        {
            get
            {
                // Needs a selected item. With nothing selected, the `as` cast yields null and
                // reading SelectionType throws.
                return (m_comboBox.SelectedItem as WatermarkingTypeItem).SelectionType;
            }
            set
            {
                // Matches by SelectionType, not by index. If no item matches, FirstOrDefault gives
                // null and the selection is cleared. Setting SelectedItem raises
                // SelectedIndexChanged whenever the handler is attached.
                m_comboBox.SelectedItem = m_comboBox.Properties.Items.Cast<WatermarkingTypeItem>().FirstOrDefault(i => i.SelectionType.Equals(value));

                // Reads back through the getter, so the button follows the item actually selected.
                m_configureButton.Enabled = (Selection != WatermarkSelectionType.eNone);
            }
        }

        #endregion

        #region Utility Functions

        /// <summary>
        /// Lifecycle opens CustomizeWatermarkDialog, and the other types open
        /// ItemCustomWatermarkSettingsDialog for that type. Returns false when the dialog is not
        /// closed with OK, or when saving the definitions fails. Callers then revert the combo box.
        /// </summary>
        private bool Configure(WatermarkSelectionType selectionType)
        {
            DialogResult res = DialogResult.OK;

            if (selectionType == WatermarkSelectionType.eLifecycle)
            {
                using (CustomizeWatermarkDialog dialog = new CustomizeWatermarkDialog(m_watermarkSetupController))
                {
                    dialog.ShowDialog();
                    res = dialog.DialogResult;
                }
            }
            else
            {
                using (ItemCustomWatermarkSettingsDialog custom = new ItemCustomWatermarkSettingsDialog(m_watermarkSetupController, selectionType))
                {
                    custom.ShowDialog();
                    res = custom.DialogResult;
                }
            }

            if (res != DialogResult.OK)
            {
                return false;
            }

            // Definitions are saved only after an OK result; this returns whatever the save
            // reports.
            return m_watermarkSetupController.UpdateWatermarkDefinitions();
        }

        #endregion


        #region "Event Handlers"
        private void m_configureButton_Click(object sender, System.EventArgs e)
        {
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                // A cancelled or failed configuration rolls the combo box back to the last
                // accepted choice.
                if (!Configure(this.Selection))
                {
                    this.RevertSelection();
                }
            }
        }

        #endregion

        #region IAdminInitializer Members

        /// <summary>
        /// Returns true on success and also on the access-denied code "303", in which case the
        /// panel loads disabled. Any other error is shown and false is returned, which stops
        /// ItemPropertyPage.Initialize.
        /// </summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            try
            {
                // Assigning through the property also refreshes the cache and computes
                // m_previousSelection.
                WatermarkSetupController = new WatermarkSetupController();
            }
            catch (Exception ex)
            {
                string errorMessage = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex);
                // 303 is error for access denied 
                if (errorMessage == "303")
                {
                    m_bPermisson = false;
                }
                else
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                    return false;
                }
            }
            return true;
        }
        #endregion 

        private void DwfWaterMarkControl_Load(object sender, EventArgs e)
        {
            // No permission: leave the list empty and attach no handlers, so nothing can change.
            if (!m_bPermisson)
            {
                m_comboBox.Enabled = false;
                m_configureButton.Enabled = false;
                return;
            }
            m_comboBox.Properties.Items.Add(new WatermarkingTypeItem(WatermarkSelectionType.eNone));
            m_comboBox.Properties.Items.Add(new WatermarkingTypeItem(WatermarkSelectionType.eLifecycle));
            m_comboBox.Properties.Items.Add(new WatermarkingTypeItem(WatermarkSelectionType.eProperty));
            m_comboBox.Properties.Items.Add(new WatermarkingTypeItem(WatermarkSelectionType.eCustom));

            // Set while the change handlers are still detached, so selecting the starting value
            // calls nothing on the controller.
            this.Selection = m_previousSelection;

            // Add events handler after loading the combo box.
            m_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_comboBox_SelectedIndexChanged);
            m_comboBox.MouseLeave += new System.EventHandler(m_comboBox_MouseLeave);
            m_comboBox.MouseHover += new System.EventHandler(m_comboBox_MouseHover);
            m_comboBox.Popup += new System.EventHandler(m_comboBox_DropDown);
            m_comboBox.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(m_comboBox_DropDownClosed);
        }

        void m_comboBox_DropDownClosed(object sender, System.EventArgs e)
        {
            HideToolTip();
        }

        void m_comboBox_DropDown(object sender, System.EventArgs e)
        {
            HideToolTip();
        }

        private void m_comboBox_MouseHover(object sender, System.EventArgs e)
        {
            // Converts the screen cursor position into combo box client coordinates for the
            // tooltip position.
            System.Drawing.Point point = this.m_comboBox.PointToClient(System.Windows.Forms.Cursor.Position);
            this.ShowToolTip(point);
        }

        void m_comboBox_MouseLeave(object sender, System.EventArgs e)
        {
            HideToolTip();
        }

        /// <summary>
        /// Shows the full text only when its measured width exceeds the combo box's display width.
        /// For example, text 180 px wide in a 150 px box gets a tooltip; 120 px text does not.
        /// </summary>
        void ShowToolTip(System.Drawing.Point p)
        {
            if (m_bToolTipShown == false)
            {
                string strText = this.m_comboBox.SelectedItem.ToString();
                strText = strText.Trim();

                using (Graphics graphics = Graphics.FromHwnd(this.Handle))
                {
                    int length = FrameworkUtils.MeasureDisplayStringWidth(graphics, strText, this.Font, 0);
                    if (length > m_comboBox.DisplayRectangle.Width)
                    {

                        this.m_toolTip.Show(strText, this, p);
                        m_bToolTipShown = true;
                    }
                }
            }
        }

        void HideToolTip()
        {
            this.m_toolTip.Hide(this);
            // Reset so the next hover can show the tooltip again.
            m_bToolTipShown = false;
        }

        private void m_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.HideToolTip();
            m_configureButton.Enabled = (Selection != WatermarkSelectionType.eNone);

            System.Nullable<WaterMarkType> watermarkType = null;

            // Property and custom choices need valid watermarking parameters. An invalid one
            // forces the configuration dialog before anything is enabled or activated.
            if (Selection == WatermarkSelectionType.eProperty || Selection == WatermarkSelectionType.eCustom)
            {
                // Make sure the watermarking database options are valid.
                Connectivity.Services.Item.WatermarkingParameter selectedParameter = 
                    ((Selection == WatermarkSelectionType.eProperty)
                    ? m_watermarkSetupController.PropertyWatermark 
                    : m_watermarkSetupController.CustomWatermark);

                if (!WatermarkSetupController.IsValidWatermarkingParameter(selectedParameter))
                {
                    // If configuration is cancelled or fails, the combo box reverts and the
                    // handler returns before Enabled or activation is touched.
                    if (!this.Configure(this.Selection))
                    {
                        this.RevertSelection();
                        return;
                    }
                    watermarkType = null;
                }
                // Reached once the parameters are valid or have just been configured.
                watermarkType = (Selection == WatermarkSelectionType.eProperty) ? WaterMarkType.WatermarkFromProperty : WaterMarkType.WatermarkFromCustom;
            }
            else if (Selection == WatermarkSelectionType.eLifecycle)
            {
                // The lifecycle choice activates WaterMarkType.WatermarkDisabled. An eNone choice
                // leaves watermarkType null, so nothing is activated.
                watermarkType = WaterMarkType.WatermarkDisabled;
            }

            // Enabled is switched only when the choice moves to or from eNone. Moving between two
            // enabled modes leaves it as it is.
            if (m_previousSelection != Selection)
            {
                // Attempt to enable or disable watermarking.
                if (Selection == WatermarkSelectionType.eNone && m_watermarkSetupController.Enabled == true)
                {
                    // The setter is read back right away; if the value did not take, the combo box
                    // reverts to the previous choice.
                    m_watermarkSetupController.Enabled = false;
                    if (m_watermarkSetupController.Enabled == true)
                    {
                        this.RevertSelection();
                    }
                }
                else if (Selection != WatermarkSelectionType.eNone && m_watermarkSetupController.Enabled == false)
                {
                    m_watermarkSetupController.Enabled = true;
                    if (m_watermarkSetupController.Enabled == false)
                    {
                        this.RevertSelection();
                    }
                }
            }
            // After a revert, Selection already equals the old value, so this assignment keeps the
            // two in step.
            m_previousSelection = Selection;

            if (watermarkType != null)
            {
                m_watermarkSetupController.ActivateWatermarking(watermarkType.Value);
            }
        }

        private void RevertSelection()
        {
            // The handler is detached so the programmatic Selection change does not re-enter it.
            // Removing a new delegate works because delegates compare equal by target and method.
            m_comboBox.SelectedIndexChanged -= new System.EventHandler(this.m_comboBox_SelectedIndexChanged);
            Selection = m_previousSelection;
            m_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_comboBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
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
        /// Layout and text come from the resource file. The Load handler is attached here, while
        /// the combo box handlers are attached in Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DwfWaterMarkControl));
            this.m_dwfWaterMarkHeaderLabel = new Connectivity.Common.HeaderLabelControl();
            this.m_configureButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_comboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_dwfWaterMarkHeaderLabel
            // 
            resources.ApplyResources(this.m_dwfWaterMarkHeaderLabel, "m_dwfWaterMarkHeaderLabel");
            this.m_dwfWaterMarkHeaderLabel.Name = "m_dwfWaterMarkHeaderLabel";
            this.m_dwfWaterMarkHeaderLabel.TabStop = false;
            // 
            // m_configureButton
            // 
            resources.ApplyResources(this.m_configureButton, "m_configureButton");
            this.m_configureButton.Name = "m_configureButton";
            this.m_configureButton.Click += new System.EventHandler(this.m_configureButton_Click);
            // 
            // m_pictureBox
            // 
            resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.TabStop = false;
            // 
            // m_comboBox
            // 
            resources.ApplyResources(this.m_comboBox, "m_comboBox");
            this.m_comboBox.Name = "m_comboBox";
            this.m_comboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_comboBox.Properties.Buttons"))))});
            this.m_comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // DwfWaterMarkControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_comboBox);
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.m_configureButton);
            this.Controls.Add(this.m_dwfWaterMarkHeaderLabel);
            this.Name = "DwfWaterMarkControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.DwfWaterMarkControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
