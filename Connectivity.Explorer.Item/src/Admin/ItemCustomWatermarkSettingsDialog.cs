/*
 * Edits one watermark parameter object that belongs to a WatermarkSetupController: the property
 * watermark when the selection type is eProperty, otherwise the custom one. The constructor picks
 * that object and shows either the property combo or the free-text box, according to the object's
 * own Type. It then fills the location, font and size combos from the controller's lists and loads
 * the stored color, size, position and font into the editors. While the dialog is open, the text
 * and combo handlers check the input and turn the OK button on or off; the property handler also
 * caches the chosen property ids. The OK handler copies the editor values back into the shared
 * object, so callers read the result from the controller rather than from the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item.Admin
{
    using WatermarkingParameter = Connectivity.Services.Item.WatermarkingParameter;

    public class ItemCustomWatermarkSettingsDialog : XtraExplorerDialog
    {
        #region === Member variables ===
        /// <summary>
        /// Not a copy: it is the controller's PropertyWatermark or CustomWatermark instance, so
        /// every assignment made to it here is visible through the controller.
        /// </summary>
        WatermarkingParameter m_waterMarkParameter;
        private WatermarkSetupController m_watermarkSetupController;
        /// <summary>
        /// One-element arrays that hold the last valid property selection; the OK handler assigns
        /// these array instances themselves to the parameter.
        /// </summary>
        private long[] m_propDefList = new long[1];
        private string[] m_entityClassIdList = new string[1];
        #endregion

        #region === Constructor ===
        // Constructor: ItemCustomWatermarkSettingsDialog
        // Code description:
        //  Initializes all UI and controller references before the hosting dialog is shown.
        public ItemCustomWatermarkSettingsDialog(WatermarkSetupController watermarkSetupController, WatermarkSelectionType selectionType)
        {
            InitializeComponent();
            m_watermarkSetupController = watermarkSetupController;
            // Any selection type other than eProperty, including values not listed, falls through
            // to CustomWatermark.
            m_waterMarkParameter = selectionType == WatermarkSelectionType.eProperty ? m_watermarkSetupController.PropertyWatermark : m_watermarkSetupController.CustomWatermark;
            Text = selectionType == WatermarkSelectionType.eProperty ? Resource.IDS_PROPERTYBASEDWATERMARKSETTINGDIALOGCAPTION : Resource.IDS_CUSTOMWATERMARKSETTINGDIALOGCAPTION;
            HelpKeyword = selectionType == WatermarkSelectionType.eProperty ? "ID_dwfwatermark_property.htm" : "ID_dwfwatermark_custom.htm";

            // The branch tests the stored parameter's Type, not selectionType, so the editor shown
            // follows whatever the controller's object already says.
            if (m_waterMarkParameter.Type == WaterMarkType.ePropertyText)
            {
                m_textBox.Visible = false;
                m_textLabel.Visible = false;

                PopulatePropertiesCombo();
            }
            else
            {
                m_imageComboBoxEdit.Visible = false;
                m_PropertyLabel.Visible = false;

                // Only the first entry of FreeTextArray is shown; any further entries are not
                // loaded into the box.
                if (m_waterMarkParameter.FreeTextArray != null && m_waterMarkParameter.FreeTextArray.Length > 0)
                {
                    m_textBox.Text = m_waterMarkParameter.FreeTextArray[0];
                }

                // An empty starting text leaves OK disabled, so an empty free-text watermark
                // cannot be accepted until something is typed.
                if (m_textBox.Text.Length == 0)
                {
                    m_okButton.Enabled = false;
                }
            }

            // The combos are filled before their EditValue is set below, because the string values
            // assigned there are meant to match entries from these lists.
            AddComboBoxEditItems(m_locationComboBoxEdit, watermarkSetupController.Locations);
            AddComboBoxEditItems(m_fontComboBoxEdit, watermarkSetupController.Fonts);
            AddComboBoxEditItems(m_sizeComboBoxEdit, watermarkSetupController.Sizes);

            // Setup Color
            m_colorEdit.Color = Color.FromArgb(m_waterMarkParameter.Alpha, m_waterMarkParameter.Red, m_waterMarkParameter.Green, m_waterMarkParameter.Blue);

            // Setup Size
            switch (m_waterMarkParameter.Size)
            {
                case WaterMarkSize.eSmall:
                    m_sizeComboBoxEdit.EditValue = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL;
                    break;

                case WaterMarkSize.eMedium:
                    m_sizeComboBoxEdit.EditValue = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM;
                    break;

                case WaterMarkSize.eLarge:
                    m_sizeComboBoxEdit.EditValue = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE;
                    break;

                default:
                    break;
            }

            // Setup Location
            switch (m_waterMarkParameter.Position)
            {
                case WaterMarkPosition.eDiagonal:
                    m_locationComboBoxEdit.EditValue = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL;
                    break;

                case WaterMarkPosition.eHorizontal:
                    m_locationComboBoxEdit.EditValue = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_HORIZONTAL;
                    break;

                case WaterMarkPosition.eBorder:
                    m_locationComboBoxEdit.EditValue = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER;
                    break;

                default:
                    break;
            }

            // Setup Font
            m_fontComboBoxEdit.EditValue = m_waterMarkParameter.FontName;
        }

        // Method: PopulatePropertiesCombo
        // Code description:
        //  Loads any available properties into the combo box for property based watermarking.
        private void PopulatePropertiesCombo()
        {
            // The Item image is added first and the File image second, so they sit at indices 0
            // and 1 of the image list.
            m_propertyBasedImageList.Images.Add(FoundationImages.GetImage(FoundationImages.ImageIds16.Item));
            m_propertyBasedImageList.Images.Add(FoundationImages.GetImage(FoundationImages.ImageIds16.File));
            m_imageComboBoxEdit.Properties.LargeImages = m_propertyBasedImageList;

            m_imageComboBoxEdit.Properties.Items.BeginUpdate();
            m_imageComboBoxEdit.Properties.Items.Clear();
            List<WatermarkPropDef> itemPropertyList = WatermarkUtils.GetWatermarkPropDefs("ITEM");
            List<WatermarkPropDef> filePropertyList = WatermarkUtils.GetWatermarkPropDefs("FILE");
            // The two extra slots are for the header rows. For example, 5 item properties and 3
            // file properties give an initial capacity of 10. This is only a capacity, not a
            // limit.
            int numberOfPropertiesNotInPropertyGroup = 2;
            int initialCount = numberOfPropertiesNotInPropertyGroup + itemPropertyList.Count + filePropertyList.Count;
            List<ImageComboBoxItem> imageComboBoxItemList = new List<ImageComboBoxItem>(initialCount);
            // A header is added only when its list is non-empty. Its value is a plain string, so
            // selecting it makes the selection handler find no WatermarkPropDef and disable OK.
            if (itemPropertyList.Count > 0)
            {
                string itemPropertyHeader = "-- " + Resource.IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_ITEMPROPERTIES + " --";
                ImageComboBoxItem itemPropertyHeaderItem = new ImageComboBoxItem(itemPropertyHeader, itemPropertyHeader);
                imageComboBoxItemList.Add(itemPropertyHeaderItem);
                WatermarkUtils.AddWatermarkPropDefsToComboBox(ref imageComboBoxItemList, itemPropertyList, m_propertyBasedImageList);
            }

            if (filePropertyList.Count > 0)
            {
                string filePropertyHeader = "-- " + Resource.IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_FILEPROPERTIES + " --";
                ImageComboBoxItem filePropertyHeaderItem = new ImageComboBoxItem(filePropertyHeader, filePropertyHeader);
                imageComboBoxItemList.Add(filePropertyHeaderItem);
                WatermarkUtils.AddWatermarkPropDefsToComboBox(ref imageComboBoxItemList, filePropertyList, m_propertyBasedImageList);
            }

            m_imageComboBoxEdit.Properties.Items.AddRange(imageComboBoxItemList);
            // If no item matches the stored parameter, index 0 is selected instead. When
            // properties exist, that is a header row, so OK stays disabled until a real property
            // is chosen.
            ImageComboBoxItem defaultItem = WatermarkUtils.GetDefaultPropDefItem(imageComboBoxItemList, m_waterMarkParameter);
            if (defaultItem != null)
            {
                m_imageComboBoxEdit.SelectedItem = defaultItem;
                m_okButton.Enabled = true;
            }
            else
            {
                m_imageComboBoxEdit.SelectedIndex = 0;
                m_okButton.Enabled = false;
            }

            m_imageComboBoxEdit.Properties.Items.EndUpdate();
        }

        // Method: AddComboBoxEditItems
        // Code description:
        //  Replaces the items of the given combo box with the given strings.
        private void AddComboBoxEditItems(ImageComboBoxEdit cmbEdit, string[] items)
        {
            // A null combo is skipped silently.
            if (cmbEdit != null)
            {
                cmbEdit.Properties.BeginUpdate();
                cmbEdit.Properties.Items.Clear();
                foreach (var item in items)
                {
                    // Each string becomes the item's value, which is why the constructor can
                    // select an entry by assigning the same string to EditValue.
                    ImageComboBoxItem imageComboBoxItem = new ImageComboBoxItem(item);
                    cmbEdit.Properties.Items.Add(imageComboBoxItem);
                }
                cmbEdit.Properties.Items.EndUpdate();
            }
        }

        // Method: m_okButton_Click
        // Code description:
        //  Handles the click event for okbutton.
        private void m_okButton_Click(object sender, EventArgs e)
        {
            // The result is set first; the form closes only after this handler returns, so all the
            // write-back below still takes effect.
            DialogResult = DialogResult.OK;
            // Set up the m_waterMarkParameter, m_waterMarkParameter being a reference
            // to the original watermark object of m_watermarkSetupController
            // being changed in this method, therefore once OK is pressed any
            // interested parties will have the most up to date copy
            // Setup Font
            this.m_waterMarkParameter.FontName = this.m_fontComboBoxEdit.EditValue.ToString();
            // Setup Color
            this.m_waterMarkParameter.Alpha = m_colorEdit.Color.A;
            this.m_waterMarkParameter.Blue = m_colorEdit.Color.B;
            this.m_waterMarkParameter.Green = m_colorEdit.Color.G;
            this.m_waterMarkParameter.Red = m_colorEdit.Color.R;
            // Convert.ToString turns a null EditValue into an empty string, which matches no
            // resource text and leaves Size unchanged.
            string size = Convert.ToString(this.m_sizeComboBoxEdit.EditValue);
            // The comparison ignores case. Only the combo text is trimmed, so the resource strings
            // must not carry surrounding spaces.
            if (size.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL.ToUpper())
            {
                this.m_waterMarkParameter.Size = WaterMarkSize.eSmall;
            }
            else if (size.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM.ToUpper())
            {
                this.m_waterMarkParameter.Size = WaterMarkSize.eMedium;
            }
            else if (size.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE.ToUpper())
            {
                this.m_waterMarkParameter.Size = WaterMarkSize.eLarge;
            }
            // Setup Position
            string position = Convert.ToString(this.m_locationComboBoxEdit.EditValue);
            if (position.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER.ToUpper())
            {
                this.m_waterMarkParameter.Position = WaterMarkPosition.eBorder;
            }
            else if (position.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_HORIZONTAL.ToUpper())
            {
                this.m_waterMarkParameter.Position = WaterMarkPosition.eHorizontal;
            }
            else if (position.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL.ToUpper())
            {
                this.m_waterMarkParameter.Position = WaterMarkPosition.eDiagonal;
            }

            // Only the fields for the stored Type are written. Any other Type gets font, color,
            // size and position only.
            if (this.m_waterMarkParameter.Type == WaterMarkType.ePropertyText)
            {
                // These arrays were filled by the selection handler. The header-row rule keeps OK
                // disabled until a real property is chosen, so they are set before this click can
                // happen.
                m_waterMarkParameter.PropertyDefId = m_propDefList;
                m_waterMarkParameter.EntClassIdArray = m_entityClassIdList;
            }
            else if (this.m_waterMarkParameter.Type == WaterMarkType.eFreeText)
            {
                // The free text is stored as a single-element array, which matches how the
                // constructor reads back only element 0.
                this.m_waterMarkParameter.FreeTextArray = new string[] { this.m_textBox.Text };
            }
        }

        // Method: m_helpButton_Click
        // Code description:
        //  Handles the click event for helpbutton.
        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        // Method: m_textBox_TextChanged
        // Code description:
        //  Responds to text box text changed.
        private void m_textBox_TextChanged(object sender, EventArgs e)
        {
            // This writes a one-element zero array straight into the shared parameter on every
            // text change, whether or not OK is pressed later.
            m_waterMarkParameter.FreeTextRankArray = new int[1];
            // Now, must calculate how long this watermark could be, call GetMaxLength()
            int max = this.m_watermarkSetupController.GetMaxLength(
                enumExtensions.ToLocalizedString(m_waterMarkParameter.Position),
                enumExtensions.ToLocalizedString(m_waterMarkParameter.Size));
            // Clearing first makes the error icon go away as soon as the text is back within the
            // limit.
            m_customWaterMarkErrorProvider.SetError(m_textBox, null);
            bool error = false;

            // For example, with max 20, a 21-character text shows a blinking icon whose message
            // includes the number 20, and OK is disabled.
            if (this.m_textBox.Text.Length > max)
            {
                m_customWaterMarkErrorProvider.SetIconAlignment(m_textBox, ErrorIconAlignment.MiddleLeft);
                m_customWaterMarkErrorProvider.SetIconPadding(m_textBox, 2);
                m_customWaterMarkErrorProvider.BlinkRate = 250;
                m_customWaterMarkErrorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
                // Define a string for an error message.
                string ErrorString = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTLIMIT + "\r\n" + Resource.IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTMAXLEN + " " + max.ToString() + " " + Resource.IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTCHA; ;
                // Set the error message.
                m_customWaterMarkErrorProvider.SetError(m_textBox, ErrorString);
                error = true;
            }

            // empty error
            if (!error && this.m_textBox.Text.Length == 0)
            {
                error = true;
            }

            if (error)
                this.m_okButton.Enabled = false;
            else
                this.m_okButton.Enabled = true;
        }

        private void m_imageComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Header rows carry string values, so the cast yields null. The cached arrays then
            // keep their previous contents while OK is disabled.
            WatermarkPropDef watermarkPropDef = m_imageComboBoxEdit.EditValue as WatermarkPropDef;
            if (watermarkPropDef != null)
            {
                m_okButton.Enabled = true;
                m_propDefList[0] = watermarkPropDef.VaultPropDef.Id;
                m_entityClassIdList[0] = watermarkPropDef.EntityClassId;
            }
            else
            {
                m_okButton.Enabled = false;
            }
        }

        // Method: m_cancelButton_Click
        // Code description:
        //  Handles the click event for cancelbutton.
        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel, so the caller sees Cancel.
            Close();
        }

        #endregion

        #region === Designer ===
        private IContainer components;
        private LabelControl m_locationLabel;
        private LabelControl m_fontLabel;
        private LabelControl m_colorLabel;
        private ImageComboBoxEdit m_locationComboBoxEdit;
        private ImageComboBoxEdit m_fontComboBoxEdit;
        private SimpleButton m_okButton;
        private SimpleButton m_helpButton;
        private TableLayoutPanel m_tableLayoutPanel;
        private TextEdit m_textBox;
        private ErrorProvider m_customWaterMarkErrorProvider;
        private ImageList m_propertyBasedImageList;
        private ImageComboBoxEdit m_sizeComboBoxEdit;
        private LabelControl m_sizeLabel;
        private ImageComboBoxEdit m_imageComboBoxEdit;
        private Panel m_buttonPanel;
        private SimpleButton m_cancelButton;
        private LabelControl m_PropertyLabel;
        private LabelControl m_textLabel;
        private ColorPickEdit m_colorEdit;

        /// <summary>
        /// The components container owns the error provider and the image list, so both are
        /// released here.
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
        /// Designer-generated setup. It wires the Click, TextChanged and SelectedIndexChanged
        /// handlers, so later assignments in the constructor can raise them. It places the property
        /// rows at 0–1, the text rows at 2–3, then location, font, color and size, with the buttons
        /// in row 12. It makes OK the Accept button and Cancel the Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ItemCustomWatermarkSettingsDialog));
            this.m_locationLabel = new LabelControl();
            this.m_fontLabel = new LabelControl();
            this.m_colorLabel = new LabelControl();
            this.m_locationComboBoxEdit = new ImageComboBoxEdit();
            this.m_fontComboBoxEdit = new ImageComboBoxEdit();
            this.m_okButton = new SimpleButton();
            this.m_helpButton = new SimpleButton();
            this.m_tableLayoutPanel = new TableLayoutPanel();
            this.m_sizeComboBoxEdit = new ImageComboBoxEdit();
            this.m_textBox = new TextEdit();
            this.m_sizeLabel = new LabelControl();
            this.m_imageComboBoxEdit = new ImageComboBoxEdit();
            this.m_buttonPanel = new Panel();
            this.m_cancelButton = new SimpleButton();
            this.m_PropertyLabel = new LabelControl();
            this.m_textLabel = new LabelControl();
            this.m_colorEdit = new ColorPickEdit();
            this.m_customWaterMarkErrorProvider = new ErrorProvider(this.components);
            this.m_propertyBasedImageList = new ImageList(this.components);
            ((ISupportInitialize)(this.m_locationComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_fontComboBoxEdit.Properties)).BeginInit();
            this.m_tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.m_sizeComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_textBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_imageComboBoxEdit.Properties)).BeginInit();
            this.m_buttonPanel.SuspendLayout();
            ((ISupportInitialize)(this.m_colorEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_customWaterMarkErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_locationLabel
            // 
            resources.ApplyResources(this.m_locationLabel, "m_locationLabel");
            this.m_locationLabel.Name = "m_locationLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_locationLabel, ((bool)(resources.GetObject("m_locationLabel.ShowHelp"))));
            // 
            // m_fontLabel
            // 
            resources.ApplyResources(this.m_fontLabel, "m_fontLabel");
            this.m_fontLabel.Name = "m_fontLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_fontLabel, ((bool)(resources.GetObject("m_fontLabel.ShowHelp"))));
            // 
            // m_colorLabel
            // 
            resources.ApplyResources(this.m_colorLabel, "m_colorLabel");
            this.m_colorLabel.Name = "m_colorLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_colorLabel, ((bool)(resources.GetObject("m_colorLabel.ShowHelp"))));
            // 
            // m_locationComboBoxEdit
            // 
            resources.ApplyResources(this.m_locationComboBoxEdit, "m_locationComboBoxEdit");
            this.m_locationComboBoxEdit.Name = "m_locationComboBoxEdit";
            this.m_locationComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_locationComboBoxEdit.Properties.Buttons"))))});
            this.m_helpProviderDialog.SetShowHelp(this.m_locationComboBoxEdit, ((bool)(resources.GetObject("m_locationComboBoxEdit.ShowHelp"))));
            // 
            // m_fontComboBoxEdit
            // 
            resources.ApplyResources(this.m_fontComboBoxEdit, "m_fontComboBoxEdit");
            this.m_fontComboBoxEdit.Name = "m_fontComboBoxEdit";
            this.m_fontComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_fontComboBoxEdit.Properties.Buttons"))))});
            this.m_helpProviderDialog.SetShowHelp(this.m_fontComboBoxEdit, ((bool)(resources.GetObject("m_fontComboBoxEdit.ShowHelp"))));
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new EventHandler(this.m_okButton_Click);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new EventHandler(this.m_helpButton_Click);
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_sizeComboBoxEdit, 0, 11);
            this.m_tableLayoutPanel.Controls.Add(this.m_textBox, 0, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_sizeLabel, 0, 10);
            this.m_tableLayoutPanel.Controls.Add(this.m_locationLabel, 0, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_locationComboBoxEdit, 0, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_fontComboBoxEdit, 0, 7);
            this.m_tableLayoutPanel.Controls.Add(this.m_fontLabel, 0, 6);
            this.m_tableLayoutPanel.Controls.Add(this.m_colorLabel, 0, 8);
            this.m_tableLayoutPanel.Controls.Add(this.m_imageComboBoxEdit, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_buttonPanel, 0, 12);
            this.m_tableLayoutPanel.Controls.Add(this.m_PropertyLabel, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_textLabel, 0, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_colorEdit, 0, 9);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_helpProviderDialog.SetShowHelp(this.m_tableLayoutPanel, ((bool)(resources.GetObject("m_tableLayoutPanel.ShowHelp"))));
            // 
            // m_sizeComboBoxEdit
            // 
            resources.ApplyResources(this.m_sizeComboBoxEdit, "m_sizeComboBoxEdit");
            this.m_sizeComboBoxEdit.Name = "m_sizeComboBoxEdit";
            this.m_sizeComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_sizeComboBoxEdit.Properties.Buttons"))))});
            this.m_helpProviderDialog.SetShowHelp(this.m_sizeComboBoxEdit, ((bool)(resources.GetObject("m_sizeComboBoxEdit.ShowHelp"))));
            // 
            // m_textBox
            // 
            resources.ApplyResources(this.m_textBox, "m_textBox");
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.TextChanged += new EventHandler(this.m_textBox_TextChanged);
            // 
            // m_sizeLabel
            // 
            resources.ApplyResources(this.m_sizeLabel, "m_sizeLabel");
            this.m_sizeLabel.Name = "m_sizeLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_sizeLabel, ((bool)(resources.GetObject("m_sizeLabel.ShowHelp"))));
            // 
            // m_imageComboBoxEdit
            // 
            resources.ApplyResources(this.m_imageComboBoxEdit, "m_imageComboBoxEdit");
            this.m_imageComboBoxEdit.Name = "m_imageComboBoxEdit";
            this.m_imageComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_imageComboBoxEdit.Properties.Buttons"))))});
            this.m_imageComboBoxEdit.SelectedIndexChanged += new EventHandler(this.m_imageComboBoxEdit_SelectedIndexChanged);
            // 
            // m_buttonPanel
            // 
            resources.ApplyResources(this.m_buttonPanel, "m_buttonPanel");
            this.m_buttonPanel.Controls.Add(this.m_cancelButton);
            this.m_buttonPanel.Controls.Add(this.m_helpButton);
            this.m_buttonPanel.Controls.Add(this.m_okButton);
            this.m_buttonPanel.Name = "m_buttonPanel";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonPanel, ((bool)(resources.GetObject("m_buttonPanel.ShowHelp"))));
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Click += new EventHandler(this.m_cancelButton_Click);
            // 
            // m_PropertyLabel
            // 
            resources.ApplyResources(this.m_PropertyLabel, "m_PropertyLabel");
            this.m_PropertyLabel.Name = "m_PropertyLabel";
            // 
            // m_textLabel
            // 
            resources.ApplyResources(this.m_textLabel, "m_textLabel");
            this.m_textLabel.Name = "m_textLabel";
            // 
            // m_colorEdit
            // 
            resources.ApplyResources(this.m_colorEdit, "m_colorEdit");
            this.m_colorEdit.Name = "m_colorEdit";
            this.m_colorEdit.Properties.AutomaticColor = Color.Black;
            this.m_colorEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_colorEdit.Properties.Buttons"))))});
            // 
            // m_customWaterMarkErrorProvider
            // 
            this.m_customWaterMarkErrorProvider.ContainerControl = this;
            // 
            // m_propertyBasedImageList
            // 
            this.m_propertyBasedImageList.ColorDepth = ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_propertyBasedImageList, "m_propertyBasedImageList");
            this.m_propertyBasedImageList.TransparentColor = Color.Transparent;
            // 
            // ItemCustomWatermarkSettingsDialog
            // 
            this.AcceptButton = this.m_okButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.HelpKeyword = "";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ItemCustomWatermarkSettingsDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((ISupportInitialize)(this.m_locationComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.m_fontComboBoxEdit.Properties)).EndInit();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this.m_sizeComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.m_textBox.Properties)).EndInit();
            ((ISupportInitialize)(this.m_imageComboBoxEdit.Properties)).EndInit();
            this.m_buttonPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.m_colorEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.m_customWaterMarkErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
