/*
 * A panel that groups five watermark editors under one captioned group box. Its constructor builds
 * the controls, then fills only the font list from the installed font families. The owning dialog
 * fills the location, orientation and size lists, and reads, writes and watches their EditValue
 * through the exposed editors. Font and colour are exposed as a string and a Color instead. Text
 * redirects to the group box caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using DevExpress.XtraEditors.Controls;
using static Connectivity.Common.BatchPlot.Watermark;

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// Editors for a stamp watermark's location, orientation, font, colour and size. Only the font
    /// list is filled here. The owner fills the other item lists and reads their values.
    /// </summary>
    public class StampWatermarkProperties : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds every label and editor. Its caption is what this control's Text property reads and
        /// writes.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl m_propertiesGroupBox;
        private System.Windows.Forms.Label m_locationLabel;
        /// <summary>
        /// Item list stays empty until the owner fills it through LocationEdit.
        /// </summary>
        private DevExpress.XtraEditors.ImageComboBoxEdit m_locationComboBoxEdit;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_sizeComboBoxEdit;
        private System.Windows.Forms.Label m_sizeLabel;
        private System.Windows.Forms.Label m_colorLabel;
        /// <summary>
        /// The only list filled here, by Init. SelectedFont reads and writes its EditValue.
        /// </summary>
        private DevExpress.XtraEditors.ImageComboBoxEdit m_fontComboBoxEdit;
        private System.Windows.Forms.Label m_fontLabel;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_orientationComboBoxEdit;
        private System.Windows.Forms.Label m_orientationLabel;
        /// <summary>
        /// Read and written only through SelectColor.
        /// </summary>
        private DevExpress.XtraEditors.ColorEdit m_colorEdit;

        public StampWatermarkProperties()
        {	
				
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must follow InitializeComponent, because it fills the font editor created there.
            Init(); //controls init
        }

        /// <summary>
        /// Lists every installed font family, so a saved font name can match an item.
        /// </summary>
        private void Init()
        {
            //init font family list
            m_fontComboBoxEdit.Properties.Items.AddRange(PlotOptionSettings.GetInstalledFontFamilies());
        }

        /// <summary>
        /// Exposed so the owning dialog can fill the items, read EditValue and hook
        /// EditValueChanged. The list stays empty until the owner fills it.
        /// </summary>
        [Browsable(false)]
        public DevExpress.XtraEditors.ImageComboBoxEdit LocationEdit
        {
            get { return m_locationComboBoxEdit; }
        }
        
        /// <summary>
        /// Browsable(false) keeps these editor references out of the Windows Forms property grid.
        /// The designer therefore shows no nested editor objects for this control.
        /// </summary>
        [Browsable(false)]
        public DevExpress.XtraEditors.ImageComboBoxEdit OrientationEdit
        {
            // Exposed so the owner can force a value and switch Enabled, for example to lock it at
            // Horizontal for a title block.
            get { return m_orientationComboBoxEdit; }
        }

        [Browsable(false)]
        public string SelectedFont
        {
            // Requires a font to be set. A null EditValue makes this throw.
            get { return m_fontComboBoxEdit.EditValue.ToString(); }
            // Stores the string as it is, without checking it against the installed fonts in the
            // list.
            set { m_fontComboBoxEdit.EditValue = value; }
        }

        [Browsable(false)]
        public Color SelectColor
        {
            // Returns the ColorEdit's current Color directly. It can be Color.Empty if nothing was
            // assigned.
            get { return m_colorEdit.Color; }
            set { m_colorEdit.Color = value; }
        }

        [Browsable(false)]
        public DevExpress.XtraEditors.ImageComboBoxEdit SizeEdit
        {
            // Like LocationEdit, the owner fills this list and casts its EditValue to a
            // WatermarkSize.
            get { return m_sizeComboBoxEdit; }
        }

        #region Public Properties


        /// <summary>
        /// Forwards to the group box caption, so the title set at design time or in resources shows
        /// as the group header.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // The override sends Text to the group caption, so a caption set in resources or by
            // the owner appears as the group header and not as the UserControl's own text.
            get { return m_propertiesGroupBox.Text; }
            set { m_propertiesGroupBox.Text = value; }
        }

        #endregion Public Properties


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // InitializeComponent here never assigns components, so the null check decides whether
            // there is anything to release before base.Dispose.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StampWatermarkProperties));
            this.m_propertiesGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_colorEdit = new DevExpress.XtraEditors.ColorEdit();
            this.m_sizeComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_sizeLabel = new System.Windows.Forms.Label();
            this.m_colorLabel = new System.Windows.Forms.Label();
            this.m_fontComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_fontLabel = new System.Windows.Forms.Label();
            this.m_orientationComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_orientationLabel = new System.Windows.Forms.Label();
            this.m_locationComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_locationLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertiesGroupBox)).BeginInit();
            this.m_propertiesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_colorEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sizeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_fontComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_orientationComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_locationComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_propertiesGroupBox
            // 
            this.m_propertiesGroupBox.Controls.Add(this.m_colorEdit);
            this.m_propertiesGroupBox.Controls.Add(this.m_sizeComboBoxEdit);
            this.m_propertiesGroupBox.Controls.Add(this.m_sizeLabel);
            this.m_propertiesGroupBox.Controls.Add(this.m_colorLabel);
            this.m_propertiesGroupBox.Controls.Add(this.m_fontComboBoxEdit);
            this.m_propertiesGroupBox.Controls.Add(this.m_fontLabel);
            this.m_propertiesGroupBox.Controls.Add(this.m_orientationComboBoxEdit);
            this.m_propertiesGroupBox.Controls.Add(this.m_orientationLabel);
            this.m_propertiesGroupBox.Controls.Add(this.m_locationComboBoxEdit);
            this.m_propertiesGroupBox.Controls.Add(this.m_locationLabel);
            resources.ApplyResources(this.m_propertiesGroupBox, "m_propertiesGroupBox");
            this.m_propertiesGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Title;
            this.m_propertiesGroupBox.Name = "m_propertiesGroupBox";
            // 
            // m_colorEdit
            // 
            resources.ApplyResources(this.m_colorEdit, "m_colorEdit");
            this.m_colorEdit.Name = "m_colorEdit";
            this.m_colorEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_colorEdit.Properties.Buttons"))))});
            // 
            // m_sizeComboBoxEdit
            // 
            resources.ApplyResources(this.m_sizeComboBoxEdit, "m_sizeComboBoxEdit");
            this.m_sizeComboBoxEdit.Name = "m_sizeComboBoxEdit";
            this.m_sizeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_sizeComboBoxEdit.Properties.Buttons"))))});
            // 
            // m_sizeLabel
            // 
            resources.ApplyResources(this.m_sizeLabel, "m_sizeLabel");
            this.m_sizeLabel.Name = "m_sizeLabel";
            // 
            // m_colorLabel
            // 
            resources.ApplyResources(this.m_colorLabel, "m_colorLabel");
            this.m_colorLabel.Name = "m_colorLabel";
            // 
            // m_fontComboBoxEdit
            // 
            resources.ApplyResources(this.m_fontComboBoxEdit, "m_fontComboBoxEdit");
            this.m_fontComboBoxEdit.Name = "m_fontComboBoxEdit";
            this.m_fontComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_fontComboBoxEdit.Properties.Buttons"))))});
            // 
            // m_fontLabel
            // 
            resources.ApplyResources(this.m_fontLabel, "m_fontLabel");
            this.m_fontLabel.Name = "m_fontLabel";
            // 
            // m_orientationComboBoxEdit
            // 
            resources.ApplyResources(this.m_orientationComboBoxEdit, "m_orientationComboBoxEdit");
            this.m_orientationComboBoxEdit.Name = "m_orientationComboBoxEdit";
            this.m_orientationComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_orientationComboBoxEdit.Properties.Buttons"))))});
            // 
            // m_orientationLabel
            // 
            resources.ApplyResources(this.m_orientationLabel, "m_orientationLabel");
            this.m_orientationLabel.Name = "m_orientationLabel";
            // 
            // m_locationComboBoxEdit
            // 
            resources.ApplyResources(this.m_locationComboBoxEdit, "m_locationComboBoxEdit");
            this.m_locationComboBoxEdit.Name = "m_locationComboBoxEdit";
            this.m_locationComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_locationComboBoxEdit.Properties.Buttons"))))});
            // 
            // m_locationLabel
            // 
            resources.ApplyResources(this.m_locationLabel, "m_locationLabel");
            this.m_locationLabel.Name = "m_locationLabel";
            // 
            // StampWatermarkProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_propertiesGroupBox);
            this.Name = "StampWatermarkProperties";
            ((System.ComponentModel.ISupportInitialize)(this.m_propertiesGroupBox)).EndInit();
            this.m_propertiesGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_colorEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sizeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_fontComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_orientationComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_locationComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

      
	}
}
