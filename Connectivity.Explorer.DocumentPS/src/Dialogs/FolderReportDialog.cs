/*
 * Collects the settings for a folder report: a report template path, plus whether to include
 * subfolders, dependents and links, and which link entity classes to use. The constructors restore
 * the last opened template and the remembered browse mode. The Load handler then fills the entity
 * class combo and, if initial settings were given, overwrites the path and checkboxes with them.
 * On OK, a path starting with "$/" is looked up in the vault and downloaded into a new temp
 * folder. PhysicalTemplateName then holds the local file and LogicalTemplateName holds what the
 * user typed. GetFolderReportSettings reads both names, so it relies on okButton_Click having run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Connectivity.Common;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Explorer.Document;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Util;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Request.Document.Currency;

namespace Connectivity.Explorer.DocumentPS.Dialogs
{
    public class FolderReportDialog : XtraExplorerDialog
    {
        #region Constants

        /// <summary>
        /// Key passed to ReportingUtils.GetLastOpenedTemplate, which supplies the text box's
        /// starting path.
        /// </summary>
        public const string Context = "FolderReport";

        /// <summary>
        /// Preference section for the browse mode; also used as the persistence key of the vault
        /// file selector.
        /// </summary>
        public const string PreferenceSection = "FolderReportDialog";
        /// <summary>
        /// Preference key under which the browse mode is stored as an int.
        /// </summary>
        public const string BrowseOption = "BrowseOption";

        // control usage
        private EBrowseOption m_browseOption;
        #endregion

        #region Fields

        // specified physicals
        public string m_physicalTemplateName;
        /// <summary>
        /// Trimmed text from the location box. It differs from m_physicalTemplateName only when a
        /// "$/" vault path was downloaded to a temp file.
        /// </summary>
        public string m_logicalTemplateName;
        // when true, lets calling method know that it should delete the file
        public bool m_isTempFile;

        /// <summary>
        /// Stays null when the parameterless constructor is used; Load and
        /// InitializeEntityClassCombo then keep the defaults.
        /// </summary>
        private FolderReportItem m_initialSettings;

        #endregion

        #region ctors 

        /// <summary>
        /// InitializeComponent must come first, because every control used below is created there.
        /// setBrowseButtonOption also writes the option it reads straight back to preferences.
        /// </summary>
        public FolderReportDialog()
        {
            InitializeComponent();

            ctlReportLocationTextBox.Text = ReportingUtils.Instance.GetLastOpenedTemplate(Context);
            // Defaults to BrowseFiles (0) when no preference has been saved yet.
            EBrowseOption option = (EBrowseOption) Library.ApplicationPreferences.Get(PreferenceSection, BrowseOption, (int) EBrowseOption.BrowseFiles);
            setBrowseButtonOption(option);

            this.BarManager = barManager1;
        }

        /// <summary>
        /// The settings are only stored here. They are applied in FolderReportDialog_Load, which
        /// runs after construction.
        /// </summary>
        public FolderReportDialog(FolderReportItem initialSettings, bool showOptions)
            : this()
        {
            m_initialSettings = initialSettings;

            // Adjust dialog appearance
            if (!showOptions)
            {
                this.m_optionsGroupBox.Visible = false;
                // For example, with a 300-pixel dialog and a 120-pixel options group, height,
                // minimum and maximum all become 180. The dialog then cannot be resized
                // vertically.
                int newHeight = this.Height - this.m_optionsGroupBox.Height;
                this.MinimumSize = new Size(this.MinimumSize.Width, newHeight);
                this.MaximumSize = new Size(this.MaximumSize.Width, newHeight);
                this.Height = newHeight;
            }
        }

        public FolderReportDialog(FolderReportItem initialSettings) : this(initialSettings, true) { }

        #endregion

        #region Accessors

        /// <summary>
        /// Builds a new FolderReportItem from the current control states and the template names set
        /// by okButton_Click. If OK has not run, LogicalTemplateName is null and new FileInfo
        /// throws ArgumentNullException.
        /// </summary>
        public FolderReportItem GetFolderReportSettings()
        {
            FolderReportItem frt = new FolderReportItem();

            frt.IncludeSubfolders = IncludeSubfolders;
            frt.IncludeDependents = IncludeDependents;
            frt.IncludeLinks = IncludeLinks;
            frt.LinkTypes = LinkTypesAsString;
            frt.LogicalTemplateLocation = LogicalTemplateName;
            frt.PhysicalTemplateLocation = this.PhysicalTemplateName;

            // derive the name
            FileInfo fi = new FileInfo(this.LogicalTemplateName);
            // "$/Templates/Folder.rdlc" gives Name "Folder.rdlc" and Extension ".rdlc", so
            // ReportName becomes "Folder".
            frt.ReportName = fi.Name.Replace(fi.Extension, string.Empty);
            return frt;
        }

        #endregion

        #region Properties

        public string PhysicalTemplateName
        {
            get { return m_physicalTemplateName; }
        }

        public string LogicalTemplateName
        {
            get { return m_logicalTemplateName; }
        }

        public bool IsTemplateTempFile
        {
            get { return m_isTempFile; }
        }

        public bool IncludeSubfolders
        {
            get { return checkBoxIncludeChildren.Checked; }
        }

        public bool IncludeDependents
        {
            get { return checkBoxIncludeDependents.Checked; }
        }

        public bool IncludeLinks
        {
            get { return checkBoxIncludeLinks.Checked; }
        }

        /// <summary>
        /// Returns the checked combo items in list order; an empty list when none are checked.
        /// </summary>
        public List<EntityClass> LinkTypes
        {
            get
            {
                List<EntityClass> entityClassList = new List<EntityClass>();
                foreach (CheckedListBoxItem item in m_entityClassCombo.Properties.Items)
                {
                    if (item.CheckState == CheckState.Checked)
                    {
                        entityClassList.Add(item.Value as EntityClass);
                    }
                }

                return entityClassList;
            }
        }
        /// <summary>
        /// Joins the Id of each checked entity class with commas: two checked classes with Ids A
        /// and B give "A,B", and none gives an empty string.
        /// </summary>
        public string LinkTypesAsString
        {
            get
            {
                List<string> strList = new List<string>();
                foreach (CheckedListBoxItem item in m_entityClassCombo.Properties.Items)
                {
                    if (item.CheckState == CheckState.Checked)
                    {
                        strList.Add((item.Value as EntityClass).Id);
                    }
                }

                return string.Join(",", strList.ToArray());
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Without initial settings, the combo is initialised with true. Otherwise it is
        /// initialised with the stored link type entity classes.
        /// </summary>
        private void InitializeEntityClassCombo()
        {
            // if there was no initial setting
            if (m_initialSettings == null)
            {
                m_entityClassCombo.Initialize(true);
                return;
            }

            m_entityClassCombo.Initialize(m_initialSettings.LinkTypeEntityClasses);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Runs after the constructors, so initial settings replace the last opened template path
        /// that the constructor put in the text box.
        /// </summary>
        private void FolderReportDialog_Load(object sender, EventArgs e)
        {
            InitializeEntityClassCombo();

            if (m_initialSettings != null)
            {
                this.ctlReportLocationTextBox.Text = m_initialSettings.LogicalTemplateLocation;
                this.checkBoxIncludeChildren.Checked = m_initialSettings.IncludeSubfolders;
                this.checkBoxIncludeDependents.Checked = m_initialSettings.IncludeDependents;
                this.checkBoxIncludeLinks.Checked = m_initialSettings.IncludeLinks;
            }

            // Resize the heights
            MaximumSize = new Size(MaximumSize.Width, Math.Max(Size.Height, MaximumSize.Height));
            // Raising both limits to at least the loaded height keeps the dialog from starting
            // outside its own size limits.
            MinimumSize = new Size(MinimumSize.Width, Math.Max(Size.Height, MinimumSize.Height));

        }

        private void btnBrowseReportTemplate_Click(object sender, EventArgs e)
        {
            this.ctlReportLocationTextBox.Text = ReportingUtils.Instance.SelectReportTemplate();
        }

        /// <summary>
        /// okButton already has DialogResult.OK. Setting DialogResult.None here is what keeps the
        /// dialog open on failure.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // remove any leading or trailing whitespace from string
            m_physicalTemplateName = ctlReportLocationTextBox.Text.Trim();

            // Both names start equal, and m_isTempFile starts false on every OK click. A second
            // attempt then does not keep values from the first.
            m_logicalTemplateName = m_physicalTemplateName;
            m_isTempFile = false;

            // resolve path to the file, if not already resolved
            if (m_logicalTemplateName.StartsWith("$/"))
            {
                // find the file
                Connectivity.Services.Document.File foundFile = DocServices.Instance.FindFilebyPath(ConnectionManager.Instance.Connection, m_logicalTemplateName);
                // A "$/" path that the vault cannot resolve shows an error and leaves the dialog
                // open, with the fields still set as above.
                if (foundFile == null)
                {
                    string message = string.Format(Resource.vaultTemplateNotFound, m_logicalTemplateName);
                    Library.ShowError(message, Text);

                    // exit early, do not close the dialog
                    DialogResult = DialogResult.None;
                    return;
                }



                // download file to temp directory
                string physicalTempDir = Utilities.GetTemporaryDirName();

                //always add a guid to the temp path
                string physicalDir = Path.Combine(physicalTempDir, Guid.NewGuid().ToString());
                
                // Each OK click makes a new GUID-named folder, so downloading a template with the
                // same file name twice never lands in the same directory.
                m_physicalTemplateName = Path.Combine(physicalDir, foundFile.Name);

                // Set only on the vault branch; local paths never set it.
                m_isTempFile = true;

                //disable setting gap cashe as this is manipulated at the end of the multisite download due to modified folder paths
                Connectivity.Request.Document.Currency.FileResolutionSettings fileResolutionSettings = new Connectivity.Request.Document.Currency.FileResolutionSettings();
                fileResolutionSettings.CreateResolveCache = false;

                // Downloads the found file's version to m_physicalTemplateName, using the
                // resolution settings above.
                Connectivity.Explorer.Document.RequestWrapper.DownloadFileVersionRequestWrapper(
                    foundFile.FileVersion,
                    m_physicalTemplateName,
                    new MultiSiteSyncProvider(null, true), fileResolutionSettings);
            }

            // Ensure the template exists
            if (!ReportingUtils.Instance.EnsureTemplateExists(m_physicalTemplateName))
            {
                // EnsureTemplateExists checks the local or freshly downloaded path. A false result
                // keeps the dialog open instead of returning OK.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }
        #region Browse related
        /// <summary>
        /// The main part of the drop-down button repeats the last chosen mode. It tells which mode
        /// that is by comparing its caption with the vault menu item's caption.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (btnBrowse.Text == barButtonBrowseVault.Caption)
                btnBrowseVault_Click(this, null);
            else
                btnBrowseFiles_Click(this, null);
        }
        /// <summary>
        /// Updates the button caption and saves the option to preferences on every call, including
        /// the one made by the constructor.
        /// </summary>
        private void setBrowseButtonOption(EBrowseOption option)
        {
            m_browseOption = option;
            if (m_browseOption == EBrowseOption.BrowseFiles)
                btnBrowse.Text = barButtonBrowseFiles.Caption;
            else
                btnBrowse.Text = barButtonBrowseVault.Caption;
             
            Library.ApplicationPreferences.Set(PreferenceSection, BrowseOption, (int) m_browseOption);
        }
        /// <summary>
        /// Switches to file browsing, remembers that mode, and puts the selected template path in
        /// the location box.
        /// </summary>
        private void btnBrowseFiles_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            setBrowseButtonOption(EBrowseOption.BrowseFiles);
            this.ctlReportLocationTextBox.Text = ReportingUtils.Instance.SelectReportTemplate();
        }
        private void btnBrowseVault_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            setBrowseButtonOption(EBrowseOption.BrowseVault);

            Connectivity.Services.Document.Folder currentFolder;
            try
            {
                // Starts the vault selector in the cached template folder. Any exception while
                // resolving it falls back to the vault root "$/".
                currentFolder = RequestWrapper.GetFolderByPathRequestWrapper(Connectivity.ClientShared.Doc.API.ReportOptionCache.GetReportTemplateLocation(true));
            }
            catch
            {
                currentFolder = RequestWrapper.GetFolderByPathRequestWrapper("$/");
            }

            // Show the custom filter
            List<Filter> filterList = new List<Filter>
            {
                new Filter(Connectivity.Explorer.Document.Resource.ReportRdlcText, Connectivity.Explorer.Document.Resource.ReportRdlcFilter, ".rdlc")
            };

            // Set the settings for the form and show it
            SelectVaultEntityWrapper.Settings settings = new SelectVaultEntityWrapper.Settings
            {                
                Title = Resource.SelectReportTemplateCaption,
                FilterList = filterList,
                CurrentFolder = currentFolder,
                DisplayRestrictionsFormAction = DuplicateFileUtil.DisplayRestrictionsForm,
                Multiselect = false,
                PersistenceKey = PreferenceSection
            };

            // Shows the vault selector for a single .rdlc file; a cancelled selection leaves the
            // text box unchanged.
            SelectVaultEntityWrapper.Results results = new SelectVaultEntityWrapper().SelectVaultFiles(settings);

            if (!results.Cancelled)
            {
                Connectivity.Services.Document.FileVersion[] fileVersionArray;
                fileVersionArray = results.GetSelectedFilesAsFileVersionArray();
                // Combines the first parent folder and the file name; "$/Templates" and
                // "Folder.rdlc" give "$/Templates/Folder.rdlc". okButton_Click recognises that
                // form by its "$/" prefix.
                string path = fileVersionArray[0].File.ParentFolders[0].FullName + "/" + fileVersionArray[0].File.Name;

                // Stores the chosen folder so the next vault browse opens there.
                Connectivity.ClientShared.Doc.API.ReportOptionCache.UpdateReportTemplateLocation((fileVersionArray[0].File.ParentFolders[0].FullName), true);

                this.ctlReportLocationTextBox.Text = path;
            }
        }
        #endregion


        private void checkBoxIncludeLinks_CheckedChanged(object sender, EventArgs e)
        {
            // The link type combo can be edited only while Include Links is checked.
            m_entityClassCombo.Enabled = checkBoxIncludeLinks.Checked;
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Saved to preferences as an int, so renumbering these members would change the meaning of
        /// stored values.
        /// </summary>
        enum EBrowseOption
        {
            BrowseFiles = 0,
            BrowseVault = 1
        }

        private void ctlReportLocationTextBox_TextChanged(object sender, EventArgs e)
        {
            // Shows the full path as a tooltip, since a long path may not fit in the box.
            m_toolTipController.SetToolTip(ctlReportLocationTextBox, ctlReportLocationTextBox.Text);
        }
        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit ctlReportLocationTextBox;
        private DevExpress.XtraEditors.GroupControl m_optionsGroupBox;
        private DevExpress.XtraEditors.CheckEdit checkBoxIncludeLinks;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton button4;
        private DevExpress.XtraEditors.DropDownButton btnBrowse;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonBrowseFiles;
        private DevExpress.XtraBars.BarButtonItem barButtonBrowseVault;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private LinksEntityClassCombo m_entityClassCombo;
        private DevExpress.XtraEditors.CheckEdit checkBoxIncludeChildren;
        private DevExpress.XtraEditors.CheckEdit checkBoxIncludeDependents;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.Utils.ToolTipController m_toolTipController;
        private DevExpress.XtraBars.BarAndDockingController m_barAndDockingController;

        /// <summary>
        /// Disposes the components container, which owns the popup menu, bar manager, bar
        /// controller and tooltip controller created in InitializeComponent.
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
        /// Creates and lays out the controls, loads captions and layout from resources, and wires
        /// every event handler. okButton gets DialogResult.OK, which okButton_Click may override.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderReportDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.ctlReportLocationTextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_optionsGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxIncludeChildren = new DevExpress.XtraEditors.CheckEdit();
            this.m_entityClassCombo = new LinksEntityClassCombo();
            this.checkBoxIncludeDependents = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxIncludeLinks = new DevExpress.XtraEditors.CheckEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.button4 = new DevExpress.XtraEditors.SimpleButton();
            this.btnBrowse = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonBrowseFiles = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonBrowseVault = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.m_barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ctlReportLocationTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_optionsGroupBox)).BeginInit();
            this.m_optionsGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIncludeChildren.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_entityClassCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIncludeDependents.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIncludeLinks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ctlReportLocationTextBox
            // 
            resources.ApplyResources(this.ctlReportLocationTextBox, "ctlReportLocationTextBox");
            this.ctlReportLocationTextBox.Name = "ctlReportLocationTextBox";
            this.ctlReportLocationTextBox.TextChanged += new System.EventHandler(this.ctlReportLocationTextBox_TextChanged);
            // 
            // m_optionsGroupBox
            // 
            resources.ApplyResources(this.m_optionsGroupBox, "m_optionsGroupBox");
            this.m_optionsGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.m_optionsGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Title;
            this.m_optionsGroupBox.Name = "m_optionsGroupBox";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.checkBoxIncludeChildren, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_entityClassCombo, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxIncludeDependents, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxIncludeLinks, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // checkBoxIncludeChildren
            // 
            resources.ApplyResources(this.checkBoxIncludeChildren, "checkBoxIncludeChildren");
            this.checkBoxIncludeChildren.Name = "checkBoxIncludeChildren";
            this.checkBoxIncludeChildren.Properties.AutoWidth = true;
            this.checkBoxIncludeChildren.Properties.Caption = resources.GetString("checkBoxIncludeChildren.Properties.Caption");
            // 
            // m_entityClassCombo
            // 
            resources.ApplyResources(this.m_entityClassCombo, "m_entityClassCombo");
            this.m_entityClassCombo.Name = "m_entityClassCombo";
            this.m_entityClassCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_entityClassCombo.Properties.Buttons"))))});
            // 
            // checkBoxIncludeDependents
            // 
            resources.ApplyResources(this.checkBoxIncludeDependents, "checkBoxIncludeDependents");
            this.checkBoxIncludeDependents.Name = "checkBoxIncludeDependents";
            this.checkBoxIncludeDependents.Properties.AutoWidth = true;
            this.checkBoxIncludeDependents.Properties.Caption = resources.GetString("checkBoxIncludeDependents.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.checkBoxIncludeDependents, ((bool)(resources.GetObject("checkBoxIncludeDependents.ShowHelp"))));
            // 
            // checkBoxIncludeLinks
            // 
            resources.ApplyResources(this.checkBoxIncludeLinks, "checkBoxIncludeLinks");
            this.checkBoxIncludeLinks.Name = "checkBoxIncludeLinks";
            this.checkBoxIncludeLinks.Properties.AutoWidth = true;
            this.checkBoxIncludeLinks.Properties.Caption = resources.GetString("checkBoxIncludeLinks.Properties.Caption");
            this.checkBoxIncludeLinks.CheckedChanged += new System.EventHandler(this.checkBoxIncludeLinks_CheckedChanged);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.DropDownControl = this.popupMenu1;
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonBrowseFiles),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonBrowseVault)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // barButtonBrowseFiles
            // 
            resources.ApplyResources(this.barButtonBrowseFiles, "barButtonBrowseFiles");
            this.barButtonBrowseFiles.Id = 0;
            this.barButtonBrowseFiles.Name = "barButtonBrowseFiles";
            this.barButtonBrowseFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBrowseFiles_Click);
            // 
            // barButtonBrowseVault
            // 
            resources.ApplyResources(this.barButtonBrowseVault, "barButtonBrowseVault");
            this.barButtonBrowseVault.Id = 1;
            this.barButtonBrowseVault.Name = "barButtonBrowseVault";
            this.barButtonBrowseVault.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBrowseVault_Click);
            // 
            // barManager1
            // 
            this.barManager1.Controller = this.m_barAndDockingController;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonBrowseFiles,
            this.barButtonBrowseVault});
            this.barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // FolderReportDialog
            // 
            this.AcceptButton = this.okButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.m_optionsGroupBox);
            this.Controls.Add(this.ctlReportLocationTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_CONFIGURE_FOLDER_REPORTS.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "FolderReportDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.FolderReportDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ctlReportLocationTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_optionsGroupBox)).EndInit();
            this.m_optionsGroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIncludeChildren.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_entityClassCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIncludeDependents.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIncludeLinks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
