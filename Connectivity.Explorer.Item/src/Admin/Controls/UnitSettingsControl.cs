/*
 * An admin panel with a single button that opens ManageUnitsDialog. When it loads, it probes the
 * units-of-measure service and disables the button if the call fails with error code "303". After
 * the dialog closes with OK, the shared units cache is reloaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Library;

using Connectivity.Common.Utils;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item.Admin.Controls;

public class UnitSettingsControl : UserControl, IAdminInitializer
{
    private Label label3;
    private DevExpress.XtraEditors.SimpleButton m_unitButton;
    private PictureBox m_pictureBox;
    private Common.HeaderLabelControl m_headerLabelControl;
    private Container components;
        
    /// <summary>
    /// Default Constructor of Unit Settings Control.
    /// </summary>
    public UnitSettingsControl()
    {
        this.InitializeComponent();

        // The image is set after InitializeComponent because the picture box exists only from then
        // on.
        this.m_pictureBox.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds32.iManageUnitsAndDisplayPrecision);
        this.Load += new EventHandler(this.UnitSettingsControl_Load);
    }

    private void UnitSettingsControl_Load(object sender, EventArgs e)
    {
        try
        {
            // The returned units are discarded, so this call serves only as a probe whose
            // exception decides the button state.
            var metricMgr = new MetricMgr();
            metricMgr.GetAllUnitsOfMeasure();
        }
        catch (Exception ex)
        {
            var error_Code = ExceptionParser.GetErrorCode(ex);
            // Any other error code is swallowed and leaves the button enabled, as does a
            // successful call.
            if (error_Code == "303")
            {
                this.m_unitButton.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Initialize the admin tool
    /// </summary>
    public bool Initialize(AdminToolRightsTypeEnum rightsType)
    {
        // The rights type is ignored, so initialization always reports success.
        return true;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code
    
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(UnitSettingsControl));
        label3 = new System.Windows.Forms.Label();
        m_unitButton = new DevExpress.XtraEditors.SimpleButton();
        m_pictureBox = new System.Windows.Forms.PictureBox();
        m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
        ((System.ComponentModel.ISupportInitialize)(m_pictureBox)).BeginInit();
        SuspendLayout();
        // 
        // label3
        // 
        resources.ApplyResources(label3, "label3");
        label3.Name = "label3";
        // 
        // m_unitButton
        // 
        resources.ApplyResources(m_unitButton, "m_unitButton");
        m_unitButton.Name = "m_unitButton";
        m_unitButton.Click += new System.EventHandler(m_unitButton_Click);
        // 
        // m_pictureBox
        // 
        resources.ApplyResources(m_pictureBox, "m_pictureBox");
        m_pictureBox.Name = "m_pictureBox";
        m_pictureBox.TabStop = false;
        // 
        // m_headerLabelControl
        // 
        resources.ApplyResources(m_headerLabelControl, "m_headerLabelControl");
        m_headerLabelControl.Name = "m_headerLabelControl";
        m_headerLabelControl.TabStop = false;
        // 
        // UnitSettingsControl
        // 
        Controls.Add(m_headerLabelControl);
        Controls.Add(m_pictureBox);
        Controls.Add(m_unitButton);
        Controls.Add(label3);
        Name = "UnitSettingsControl";
        resources.ApplyResources(this, "$this");
        ((System.ComponentModel.ISupportInitialize)(m_pictureBox)).EndInit();
        ResumeLayout(false);

    }
    #endregion

    private void m_unitButton_Click(object sender, EventArgs e)
    {
        // The wait cursor covers both the dialog and the cache refresh, and disposal restores it
        // even when an exception is caught.
        using (new CurrentCursorChanger(Cursors.WaitCursor))
        {
            try
            {
                using (var dialog = new ManageUnitsDialog())
                {
                    // Cancel or any other result skips the cache refresh.
                    if (dialog.ShowDialog() == DialogResult.OK)
                        UnitsOfMeasureCache.Instance.RefreshUnitsOfMeasure();
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog or the refresh are shown to the user instead of
                // propagating out of the click handler.
                Library.ShowError(ex);
            }
        }
    }
}
