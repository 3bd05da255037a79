/*
 * Edits one watermark's settings through an embedded properties panel and hands the result to an
 * extender. The constructor builds the controls, then Init fills the location, orientation and
 * size lists from their enum types and loads each editor from the extender's current values. A
 * change of location runs the handler that forces and locks the orientation for a title block. OK
 * casts the three combo values back to their enums and passes them, with the font and colour, to
 * the extender's Save. Cancel closes through the DialogResult set in InitializeComponent and does
 * not call Save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using DevExpress.XtraEditors.Controls;
using static Connectivity.Common.BatchPlot.Watermark;
using Connectivity.Common.BatchPlot;
namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// Dialog that edits the watermark settings held by an extender. It loads them on open and
    /// writes them back only on OK.
    /// </summary>
    public class CustomWatermarkSettingsDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Supplies the caption and starting values, and receives Save on OK. It is set once in the
        /// constructor and not replaced afterwards.
        /// </summary>
        private IWatermarkSettingsDialogExtender m_watermarkSettingsExtender;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        /// <summary>
        /// Panel that holds the editors. It fills only its own font list, so Init must fill the
        /// location, orientation and size lists here before it assigns their values.
        /// </summary>
        private StampWatermarkProperties m_watermarkProperties;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        public CustomWatermarkSettingsDialog(IWatermarkSettingsDialogExtender watermarkSettingsExtender)
        {	
			
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must be assigned before Init, which reads the title and current values from the
            // extender.
            m_watermarkSettingsExtender = watermarkSettingsExtender;
            Init();
        }

        private void m_okButton_Click(object sender, System.EventArgs e)
        {
            // The OK button has no DialogResult of its own. Setting it here closes the modal
            // dialog once the handler returns. Each cast needs its editor to hold a value, or it
            // throws.
            DialogResult = DialogResult.OK;
            // Arguments go in the order location, orientation, font, colour, size. With Titleblock
            // selected, the orientation passed is Horizontal, because the location handler put
            // that value into the locked editor.
            m_watermarkSettingsExtender.Save((WatermarkLocation)m_watermarkProperties.LocationEdit.EditValue,
                                             (WatermarkOrientation)m_watermarkProperties.OrientationEdit.EditValue,
                                             m_watermarkProperties.SelectedFont, m_watermarkProperties.SelectColor,
                                             (WatermarkSize)m_watermarkProperties.SizeEdit.EditValue);              
        }

        /// <summary>
        /// Runs whenever LocationEdit.EditValue changes, including the first assignment in Init. A
        /// value set through code is handled the same way as a choice made by the user.
        /// </summary>
        private void LocationEdit_EditValueChanged(object sender, System.EventArgs e)
        {
            // Any other location leaves orientation as it is.
            switch((WatermarkLocation) m_watermarkProperties.LocationEdit.EditValue)
            {
                case WatermarkLocation.DrawingArea:
                    // Switching back keeps the orientation last forced, which may be Horizontal.
                    m_watermarkProperties.OrientationEdit.Enabled = true;
                    break;
                case WatermarkLocation.Titleblock:
                    // A title block stamp is always horizontal, so the value is forced and the
                    // editor locked.
                    m_watermarkProperties.OrientationEdit.EditValue = WatermarkOrientation.Horizontal;
                    m_watermarkProperties.OrientationEdit.Enabled = false;
                    break;
            }
        }


        /// <summary>
        /// Help is shown without the dialog closing. The help keyword and navigator for this form
        /// are set in InitializeComponent.
        /// </summary>
        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }
     

        private void Init()
        {
            // The caption comes from the extender, not from resources.
            Text = m_watermarkSettingsExtender.Title;
          
            // Subscribed before the initial location is assigned, so opening with Titleblock
            // already locks the orientation editor.
            m_watermarkProperties.LocationEdit.EditValueChanged += LocationEdit_EditValueChanged;
            // The item lists are filled before the initial values below are assigned.
            m_watermarkProperties.LocationEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(WatermarkLocation)));
            m_watermarkProperties.OrientationEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(WatermarkOrientation)));    
            m_watermarkProperties.SizeEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(WatermarkSize)));           
                      
          
            //show edit properties
            m_watermarkProperties.LocationEdit.EditValue = m_watermarkSettingsExtender.Location;
            // Set after Location, so a value forced by the location handler is then replaced by
            // the extender's stored orientation.
            m_watermarkProperties.OrientationEdit.EditValue = m_watermarkSettingsExtender.Orientation;
            // Passes the extender's font name as the editor value. The panel's constructor has
            // already filled the list with installed families, so a matching name can show as a
            // listed item.
            m_watermarkProperties.SelectedFont = m_watermarkSettingsExtender.FontName; 
            // The designer sets the colour to Color.Empty first. The extender's colour replaces it
            // here.
            m_watermarkProperties.SelectColor = m_watermarkSettingsExtender.Color;                      
            m_watermarkProperties.SizeEdit.EditValue = m_watermarkSettingsExtender.Size;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // When disposing is false, the call comes from a finalizer, so only the base class
            // runs. Child controls in Controls are disposed by the base Form.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomWatermarkSettingsDialog));
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_watermarkProperties = new StampWatermarkProperties();
            this.SuspendLayout();
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_watermarkProperties
            // 
            resources.ApplyResources(this.m_watermarkProperties, "m_watermarkProperties");
            this.m_watermarkProperties.Name = "m_watermarkProperties";
            this.m_watermarkProperties.SelectColor = System.Drawing.Color.Empty;
            // 
            // CustomWatermarkSettingsDialog
            // 
            this.AcceptButton = this.m_okButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_watermarkProperties);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpKeyword = "ID_plotcustomwatermark.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.LookAndFeel.SkinName = "DevExpress Style";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.LookAndFeel.UseWindowsXPTheme = true;
            this.Name = "CustomWatermarkSettingsDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
