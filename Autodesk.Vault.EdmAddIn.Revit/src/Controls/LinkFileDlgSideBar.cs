using System;
using System.Windows.Forms;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.ViewModels;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Services;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Controls
{
    public partial class LinkFileDlgSideBar : UserControl, ISelectEntityExtensionControl
    {
        #region Class Data Members

        private SelectEntityExtensionViewModel m_selectEntityModel = null;
        /// <summary>
        /// Size in pixels applied to the side bar in the constructor.
        /// </summary>
        private const int OPTION_PANEL_WIDTH = 180;
        private const int OPTION_PANEL_HEIGHT = 480;

        private LinkOptionType m_currentLinkOptionType = LinkOptionType.TypeUndefine;
        private Autodesk.Revit.DB.View m_activeView = null;

        #endregion

        #region Constructor

        public LinkFileDlgSideBar(bool isImportCommand = false)
        {
            InitializeComponent();

            // Set after InitializeComponent so this fixed size overrides the size applied from
            // resources.
            this.Size = new System.Drawing.Size(OPTION_PANEL_WIDTH, OPTION_PANEL_HEIGHT);
            // Reset Control Default value based on revit document dependency
            ResetControl(isImportCommand);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the control that contains the user interface.
        /// </summary>
        public Control ExtensionControl
        {
            // The host embeds this user control directly as its extension UI.
            get { return this; }
        }

        /// <summary>
        /// Gets or sets the model associated with this select entity extension. Any user data
        /// associated with this extension can be associated with the extension using the
        /// UserData property of the view model.
        /// </summary>
        public SelectEntityExtensionViewModel SelectEntityViewModel
        {
            set
            {
                // From here, selection changes in the picker decide which options panel is shown.
                m_selectEntityModel = value;
                // Responds to the event change
                m_selectEntityModel.SelectedEntitiesChanged += new EventHandler<SelectionChangedEventArgs>(m_selectEntityModel_SelectedEntitiesChanged);
            }
        }

        /// <summary>
        /// Get back properties structure to caller.
        /// Return the LinkOption mapped from current control value
        /// </summary>
        public Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption CurrentLinkOption
        {
            get
            {
                Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption oLinkOption = new Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption();
                // TypeNonLinkable and TypeUndefine return a newly constructed LinkOption, with
                // none of the CAD or RVT fields set here.
                switch (m_currentLinkOptionType)
                {
                    case LinkOptionType.TypeCAD:
                        oLinkOption = GetCADLinkOption();
                        break;
                    case LinkOptionType.TypeRvt:
                        oLinkOption = GetRVTLinkOption();
                        break;
                    case LinkOptionType.TypeNonLinkable:
                        break;
                    case LinkOptionType.TypeUndefine:
                        break;
                }

                return oLinkOption;
            }

        }

        /// <summary>
        /// Set Link Active view
        /// </summary>
        public Autodesk.Revit.DB.View ActiveView
        {
            set
            {
                if (value == null)
                {
                    // A CAD link needs a view to be placed in, so null is rejected here rather
                    // than at link time.
                    throw new RevitException("You cannot link without active view");
                }

                m_activeView = value;
                // The place box always holds exactly one entry, the active view name, and it is
                // selected.
                m_cadPlaceComboBox.Items.Clear();
                m_cadPlaceComboBox.Items.Add(m_activeView.Name);
                m_cadPlaceComboBox.SelectedIndex = 0;
            }
        }
        #endregion

        #region Class Methods and Callbacks

        /// <summary>
        /// Responds to the user selecting a file.
        /// </summary>
        private void m_selectEntityModel_SelectedEntitiesChanged(object sender, SelectionChangedEventArgs e)
        {
            // Current Selected is Null, none or more than 2 items
            if (e.SelectedEntities == null || e.SelectedEntities.Count() <= 0 || e.SelectedEntities.Count() > 1)
            {
                // The side bar only supports exactly one selected entity. Zero, several, or a null
                // list all disable it.
                m_currentLinkOptionType = LinkOptionType.TypeUndefine;
                DisableSideBar();
                return;
            }

            // Current Selected item is not FileIteration
            IEntity entity = e.SelectedEntities.First();
            // Folders and other non-file entities cannot be linked.
            if (!(entity is Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration))
            {
                m_currentLinkOptionType = LinkOptionType.TypeUndefine;
                DisableSideBar();
                return;
            }

            // Check the selected file's extension type on the Vault
            string sExtenstion = ClassFactory.Resolve<IFileSystem>().GetFileExtension(entity.EntityName);
            // Extensions are compared ignoring case, so ".RVT" and ".Dwg" also match.
            if (string.Compare(sExtenstion, @".rvt", true) == 0)
            {
                m_currentLinkOptionType = LinkOptionType.TypeRvt;
                // Add Controls to be linked for RVT choise
                EnableSideBar(m_linkRVTOptionPanel);
            }
            else if ((string.Compare(sExtenstion, @".dwg", true) == 0)
                || (string.Compare(sExtenstion, @".dxf", true) == 0)
                || (string.Compare(sExtenstion, @".dgn", true) == 0)
                || (string.Compare(sExtenstion, @".sat", true) == 0)
                || (string.Compare(sExtenstion, @".skp", true) == 0))
            {
                m_currentLinkOptionType = LinkOptionType.TypeCAD;
                // Add Controls to be linked for CAD choise
                EnableSideBar(m_linkCADOptionPanel);
            }
            else
            {
                // Any other extension, including none, disables the bar. CurrentLinkOption then
                // returns an unfilled LinkOption.
                m_currentLinkOptionType = LinkOptionType.TypeNonLinkable;
                // Not Supported Link Type
                DisableSideBar();
            }
        }

        /// <summary>
        /// Respond to the Combobox SelectedIndex changed event
        /// </summary>
        private void m_cadUnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the last unit entry enables the custom scale box. GetCADLinkOption maps index 7
            // to CustomInch, so that entry must stay last and at index 7.
            if (m_cadUnitComboBox.SelectedIndex == m_cadUnitComboBox.Items.Count - 1)
            {
                m_cadUnitTextBox.Enabled = true;
            }
            else
            {
                m_cadUnitTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// When the control hosted dialog opens, set the control values accroding to Current RVT Doc Dependency
        /// If it is Import CAD dialog, Force the control right panel to display CAD Option, and the control will be dicabled
        /// </summary>
        private void ResetControl(bool isImportCommand)
        {
            // Reset the Default Value
            m_rvtPositionPanelComboBox.SelectedIndex = 0;
            m_rvtWorksetComboBox.SelectedIndex = 0;

            // Index 1 maps to BlackGrey in GetCADLinkOption, so this is the default colour
            // setting.
            m_cadColorsComboBox.SelectedIndex = 1;
            m_cadLayerComboBox.SelectedIndex = 0;
            // The designer gives this box a single resource item. The ActiveView setter later
            // replaces it with the view name.
            m_cadPlaceComboBox.SelectedIndex = 0;
            m_cadPoistionComboBox.SelectedIndex = 0;
            m_cadUnitComboBox.SelectedIndex = 0;
            m_cadUnitTextBox.Enabled = false;

            // The handler is attached after the default indexes are set, so setting the unit index
            // above does not fire it. This is why the custom scale box is disabled explicitly just
            // before.
            m_cadUnitComboBox.SelectedIndexChanged += new EventHandler(m_cadUnitComboBox_SelectedIndexChanged);

            if (isImportCommand)
            {
                // Force the sidebar to display CAD option properly
                m_linkCADOptionGroupBox.Text = Resources.Resources.ImportCADOption;
                // The CAD panel is placed before the control is disabled, so an import dialog
                // shows CAD options greyed out instead of an empty sidebar.
                EnableSideBar(m_linkCADOptionPanel);
                // Disable to adjust in Import command
                DisableSideBar();
            }
        }

        /// <summary>
        /// Disable the control on sidebar
        /// When no selection in the client explorer,
        /// this program can not support more than one selection
        /// or if selected xmp is non-Revit and CAD dependency
        /// </summary>
        private void DisableSideBar()
        {
            this.Enabled = false;
        }

        /// <summary>
        /// Add Controls that can to be adjusted for CAD and RVT linkage depenedency
        /// </summary>
        private void EnableSideBar(Panel targetPanel)
        {
            // This re-enables the bar after a previous selection disabled it.
            this.Enabled = true;

            // Check if Docking attribute has been ever set
            if (targetPanel.Dock != DockStyle.Fill)
            {
                // Fill makes the single visible panel take the whole side bar.
                targetPanel.Dock = DockStyle.Fill;
            }

            // Removing every child and adding only the target panel swaps the RVT and CAD panels.
            // Controls.Clear does not dispose the removed panel, so it can be added back on a
            // later selection.
            this.Controls.Clear();
            this.Controls.Add(targetPanel);
        }

        /// <summary>
        /// Get the CAD link Option as set
        /// And build the LinkOption Struct and send to Client Explorer
        /// The Linkage will depend on client envinronment and control parameter

        /// Get the ComboxBox as default and set correspondingly to back-end
        /// </summary>
        private Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption GetCADLinkOption()
        {
            Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption oLinkOption = new Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption();
            // Set as CAD type
            oLinkOption.LinkOpType = LinkOptionType.TypeCAD;

            // Set CAD linked position
            // Same as CAD origin
            if (m_cadPoistionComboBox.SelectedIndex == 0)
            {
                // Each index-to-enum chain relies on the order of the combo box items loaded from
                // resources. An index outside the handled range, such as -1, leaves that field at
                // its default.
                oLinkOption.CADLinkPos = CADLinkPosition.OriginToOrigin;
            }
            // Auto - By shared coodinates
            else if (m_cadPoistionComboBox.SelectedIndex == 1)
            {
                oLinkOption.CADLinkPos = CADLinkPosition.AutoByShared;
            }
            // Auto - By Center
            else if (m_cadPoistionComboBox.SelectedIndex == 2)
            {
                oLinkOption.CADLinkPos = CADLinkPosition.AutoByCenter;
            }
            // Auto - By Origin
            else if (m_cadPoistionComboBox.SelectedIndex == 3)
            {
                oLinkOption.CADLinkPos = CADLinkPosition.AutoByOrigin;
            }
            // Auto - First Corner to First Corner
            else if (m_cadPoistionComboBox.SelectedIndex == 4)
            {
                oLinkOption.CADLinkPos = CADLinkPosition.AutoByCorner;
            }
            // Manually
            else if (m_cadPoistionComboBox.SelectedIndex == 5)
            {
                oLinkOption.CADLinkPos = CADLinkPosition.Manually;
            }

            // Set CAD linked color settings
            // Black and White
            if (m_cadColorsComboBox.SelectedIndex == 0)
            {
                oLinkOption.CADLinkColor = CADLinkColors.BlackWhite;
            }
            // Black and Gray
            else if (m_cadColorsComboBox.SelectedIndex == 1)
            {
                oLinkOption.CADLinkColor = CADLinkColors.BlackGrey;
            }
            // Preserve Color
            else if (m_cadColorsComboBox.SelectedIndex == 2)
            {
                oLinkOption.CADLinkColor = CADLinkColors.Preserve;
            }

            // Set CAD linked layers to be imported
            // Filter Defined
            if (m_cadLayerComboBox.SelectedIndex == 0)
            {
                oLinkOption.CADLinkLayer = CADLinkLayer.Filtered;
            }
            // Visible In View
            else if (m_cadLayerComboBox.SelectedIndex == 1)
            {
                oLinkOption.CADLinkLayer = CADLinkLayer.Visible;
            }
            // All
            else if (m_cadLayerComboBox.SelectedIndex == 2)
            {
                oLinkOption.CADLinkLayer = CADLinkLayer.All;
            }

            // Set CAD Linked Place View
            if (m_activeView != null)
            {
                // If ActiveView was never set, CADLinkPlaceView is not assigned here.
                oLinkOption.CADLinkPlaceView = m_activeView;
            }

            // Set CAD unit
            // Auto
            if (m_cadUnitComboBox.SelectedIndex == 0)
            {
                oLinkOption.CADLinkUnit = CADLinkUnit.Auto;
            }
            //  Feet
            else if (m_cadUnitComboBox.SelectedIndex == 1)
            {
                oLinkOption.CADLinkUnit = CADLinkUnit.Foot;
            }
            // Feet and Fractional Inches
            else if (m_cadUnitComboBox.SelectedIndex == 2)
            {
                oLinkOption.CADLinkUnit = CADLinkUnit.FractionalInch;
            }
            // Meter
            else if (m_cadUnitComboBox.SelectedIndex == 3)
            {
                oLinkOption.CADLinkUnit = CADLinkUnit.Meters;
            }
            // Decimal feet
            else if (m_cadUnitComboBox.SelectedIndex == 4)
            {
                oLinkOption.CADLinkUnit = CADLinkUnit.DecimalFeet;
            }
            // Decimal Inch
            else if (m_cadUnitComboBox.SelectedIndex == 5)
            {
                oLinkOption.CADLinkUnit = CADLinkUnit.DecimalInch;
            }
            // Milimeter
            else if (m_cadUnitComboBox.SelectedIndex == 6)
            {
                oLinkOption.CADLinkUnit = CADLinkUnit.Milimeter;
            }
            // Custom Inch
            else if (m_cadUnitComboBox.SelectedIndex == 7)
            {
                oLinkOption.CADLinkUnit = CADLinkUnit.CustomInch;
            }

            // Get Custom Inch value
            try
            {
                // The scale is parsed whatever unit is chosen, using the current culture. Empty or
                // non-numeric text, or a value too large for a double, falls back to 1.0. Zero and
                // negative values are kept as parsed.
                oLinkOption.CADLinkCustomScale = Double.Parse(m_cadUnitTextBox.Text);
            }
            catch
            {
                // IF error occurs when extracting the input, set A default value
                oLinkOption.CADLinkCustomScale = 1.0;
            }

            // Both check boxes start checked in the designer, so these are true unless the user
            // clears them.
            oLinkOption.CADLinkCorrectLine = m_cadCorrectLineCheckBox.Checked;
            oLinkOption.CADLinkOrientToView = m_cadOrientViewCheckBox.Checked;

            return oLinkOption;
        }
        /// <summary>
        /// Get the RVT link Option as set
        /// And build the LinkOption Struct and send to Client Explorer
        /// The Linkage will depend on client envinronment and control parameter

        /// Get the ComboxBox as default and set correspondingly to back-end
        /// </summary>
        private Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption GetRVTLinkOption()
        {
            Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption oLinkOption = new Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.LinkOption();

            // Set as RVT type
            oLinkOption.LinkOpType = LinkOptionType.TypeRvt;

            // Set RVT position
            // Same as Source
            if (m_rvtPositionPanelComboBox.SelectedIndex == 0)
            {
                oLinkOption.RVTLinkPos = RVTLinkPosition.OriginToOrigin;
            }
            // Shared Coordinates
            else if (m_rvtPositionPanelComboBox.SelectedIndex == 1)
            {
                oLinkOption.RVTLinkPos = RVTLinkPosition.AutoByShared;
            }
            // Auto - By Centers
            else if (m_rvtPositionPanelComboBox.SelectedIndex == 2)
            {
                oLinkOption.RVTLinkPos = RVTLinkPosition.AutoByCenter;
            }
            // Auto - Origin
            else if (m_rvtPositionPanelComboBox.SelectedIndex == 3)
            {
                oLinkOption.RVTLinkPos = RVTLinkPosition.AutoByOrigin;
            }
            // Manually
            else if (m_rvtPositionPanelComboBox.SelectedIndex == 4)
            {
                oLinkOption.RVTLinkPos = RVTLinkPosition.Manually;
            }

            // Set RVT Worksets
            // Open In Preview Mode
            if (m_rvtWorksetComboBox.SelectedIndex == 0)
            {
                oLinkOption.RVTLinkWS = RVTLinkWorkSet.OpenPreset;
            }
            // All
            else if (m_rvtWorksetComboBox.SelectedIndex == 1)
            {
                oLinkOption.RVTLinkWS = RVTLinkWorkSet.OpenAll;
            }


            return oLinkOption;
        }
        #endregion

    }
}
