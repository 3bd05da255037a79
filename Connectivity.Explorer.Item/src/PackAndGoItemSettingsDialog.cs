/*
 * A modal dialog for package export that collects three choices: the file scope (all or linked), a
 * visualization filter, and whether to include file relations. Each choice is a property that
 * reads and writes control state directly, so values set before the dialog is shown become its
 * initial selection. The OK and Cancel buttons close it through their DialogResult values. The
 * visualization group's enabled state is recomputed on Load and whenever the linked-files radio
 * changes, combining the chosen file scope with the flag passed to the constructor.
 */
using System;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Lets the user pick package-export options. The properties read and write the radio buttons
	/// directly, so the values are only meaningful while the controls exist.
	/// </summary>
	public class PackAndGoItemSettingsDialog : ExplorerDialog
	{
        #region Dialog Controls

        private System.ComponentModel.Container components = null;
        private GroupBox m_visualizationFilterOptions;
        private RadioButton m_onlyVisualizationFiles;
        private RadioButton m_excludeVisualizationFiles;
        private RadioButton m_includeVisualizationFiles;
        private GroupBox m_relationsGroup;
        private Button m_helpButton;
        private Button m_cancelButton;
        private RadioButton m_allFilesRadio;
        private RadioButton m_linkedFilesOnlyRadio;
        private CheckBox m_includeFileRelations;
        private Button m_okButton;

        #endregion        

        #region Member Variables
        /// <summary>
        /// Assigned only by the one-argument constructor. With the parameterless constructor it
        /// stays false, so only the file scope decides whether the visualization group is enabled.
        /// </summary>
        bool m_isVisualizationPackage;
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before the flag is
        /// stored. When the flag is true, the visualization group stays disabled.
        /// </summary>
        public PackAndGoItemSettingsDialog(bool isVisualizationPackage)            
            : this()
		{
            m_isVisualizationPackage = isVisualizationPackage;
		}

        public PackAndGoItemSettingsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the components container when present, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Public Properties

        public PackAndGoFileOptions FileOption
        {
            get 
            {
                // Any state other than "all files" checked reads back as LinkedFiles.
                return m_allFilesRadio.Checked ? PackAndGoFileOptions.AllFiles : PackAndGoFileOptions.LinkedFiles;
            }
            set
            {
                // Checking a radio that is already checked raises no CheckedChanged, so the enable
                // rule may not rerun here. The Load handler covers the first display.
                if (PackAndGoFileOptions.AllFiles == value)
                {
                    m_allFilesRadio.Checked = true;
                }
                else
                {
                    // Any value other than AllFiles selects linked files.
                    m_linkedFilesOnlyRadio.Checked = true;
                }
            }
        }

        public PackAndGoVisualizationOptions VisualizationOption
        {
            get
            {
                // WinForms auto-check clears the other radios in a shared group, so normally at
                // most one of these is checked. Include is tested first.
                if (m_includeVisualizationFiles.Checked) return PackAndGoVisualizationOptions.Include;
                if (m_excludeVisualizationFiles.Checked) return PackAndGoVisualizationOptions.Exclude;
                
                // Only is the fallback whenever neither Include nor Exclude is checked.
                return PackAndGoVisualizationOptions.Only;
            }
            set
            {
                if (value == PackAndGoVisualizationOptions.Include)
                {
                    m_includeVisualizationFiles.Checked = true;
                }
                else if (value == PackAndGoVisualizationOptions.Exclude)
                {
                    m_excludeVisualizationFiles.Checked = true;
                }
                else
                {
                    // Any value other than Include or Exclude selects Only.
                    m_onlyVisualizationFiles.Checked = true;
                }
            }
        }

        /// <summary>
        /// The checkbox sits in the relations group but plays no part in the enable rule, so it
        /// stays editable under either file scope.
        /// </summary>
        public bool IncludeRelatedFiles
        {
            get
            {
                return m_includeFileRelations.Checked;
            }
            set
            {
                m_includeFileRelations.Checked = value;
            }
        }

		#endregion
        
        #region Initialize Components

        /// <summary>
        /// Text, positions and help flags come from the form's resources. The help calls use
        /// m_helpProviderDialog, which is not declared in this class. Layout is suspended while the
        /// controls are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackAndGoItemSettingsDialog));
            this.m_visualizationFilterOptions = new System.Windows.Forms.GroupBox();
            this.m_onlyVisualizationFiles = new System.Windows.Forms.RadioButton();
            this.m_excludeVisualizationFiles = new System.Windows.Forms.RadioButton();
            this.m_includeVisualizationFiles = new System.Windows.Forms.RadioButton();
            this.m_relationsGroup = new System.Windows.Forms.GroupBox();
            this.m_allFilesRadio = new System.Windows.Forms.RadioButton();
            this.m_linkedFilesOnlyRadio = new System.Windows.Forms.RadioButton();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_includeFileRelations = new System.Windows.Forms.CheckBox();
            this.m_visualizationFilterOptions.SuspendLayout();
            this.m_relationsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_visualizationFilterOptions
            // 
            this.m_visualizationFilterOptions.Controls.Add(this.m_onlyVisualizationFiles);
            this.m_visualizationFilterOptions.Controls.Add(this.m_excludeVisualizationFiles);
            this.m_visualizationFilterOptions.Controls.Add(this.m_includeVisualizationFiles);
            resources.ApplyResources(this.m_visualizationFilterOptions, "m_visualizationFilterOptions");
            this.m_visualizationFilterOptions.Name = "m_visualizationFilterOptions";
            this.m_helpProviderDialog.SetShowHelp(this.m_visualizationFilterOptions, ((bool)(resources.GetObject("m_visualizationFilterOptions.ShowHelp"))));
            this.m_visualizationFilterOptions.TabStop = false;
            // 
            // m_onlyVisualizationFiles
            // 
            resources.ApplyResources(this.m_onlyVisualizationFiles, "m_onlyVisualizationFiles");
            this.m_onlyVisualizationFiles.Name = "m_onlyVisualizationFiles";
            this.m_helpProviderDialog.SetShowHelp(this.m_onlyVisualizationFiles, ((bool)(resources.GetObject("m_onlyVisualizationFiles.ShowHelp"))));
            // 
            // m_excludeVisualizationFiles
            // 
            resources.ApplyResources(this.m_excludeVisualizationFiles, "m_excludeVisualizationFiles");
            this.m_excludeVisualizationFiles.Name = "m_excludeVisualizationFiles";
            this.m_helpProviderDialog.SetShowHelp(this.m_excludeVisualizationFiles, ((bool)(resources.GetObject("m_excludeVisualizationFiles.ShowHelp"))));
            // 
            // m_includeVisualizationFiles
            // 
            resources.ApplyResources(this.m_includeVisualizationFiles, "m_includeVisualizationFiles");
            this.m_includeVisualizationFiles.Name = "m_includeVisualizationFiles";
            this.m_helpProviderDialog.SetShowHelp(this.m_includeVisualizationFiles, ((bool)(resources.GetObject("m_includeVisualizationFiles.ShowHelp"))));
            // 
            // m_relationsGroup
            // 
            this.m_relationsGroup.Controls.Add(this.m_includeFileRelations);
            this.m_relationsGroup.Controls.Add(this.m_allFilesRadio);
            this.m_relationsGroup.Controls.Add(this.m_linkedFilesOnlyRadio);
            resources.ApplyResources(this.m_relationsGroup, "m_relationsGroup");
            this.m_relationsGroup.Name = "m_relationsGroup";
            this.m_helpProviderDialog.SetShowHelp(this.m_relationsGroup, ((bool)(resources.GetObject("m_relationsGroup.ShowHelp"))));
            this.m_relationsGroup.TabStop = false;
            // 
            // m_allFilesRadio
            // 
            resources.ApplyResources(this.m_allFilesRadio, "m_allFilesRadio");
            this.m_allFilesRadio.Name = "m_allFilesRadio";
            this.m_helpProviderDialog.SetShowHelp(this.m_allFilesRadio, ((bool)(resources.GetObject("m_allFilesRadio.ShowHelp"))));
            this.m_allFilesRadio.TabStop = true;
            // 
            // m_linkedFilesOnlyRadio
            // 
            resources.ApplyResources(this.m_linkedFilesOnlyRadio, "m_linkedFilesOnlyRadio");
            this.m_linkedFilesOnlyRadio.Name = "m_linkedFilesOnlyRadio";
            this.m_helpProviderDialog.SetShowHelp(this.m_linkedFilesOnlyRadio, ((bool)(resources.GetObject("m_linkedFilesOnlyRadio.ShowHelp"))));
            this.m_linkedFilesOnlyRadio.TabStop = true;
            this.m_linkedFilesOnlyRadio.CheckedChanged += new System.EventHandler(this.m_linkedFilesOnlyRadio_CheckedChanged);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            // 
            // m_includeFileRelations
            // 
            resources.ApplyResources(this.m_includeFileRelations, "m_includeFileRelations");
            this.m_includeFileRelations.Name = "m_includeFileRelations";
            this.m_includeFileRelations.UseVisualStyleBackColor = true;
            // 
            // PackAndGoItemSettingsDialog
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_visualizationFilterOptions);
            this.Controls.Add(this.m_relationsGroup);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_exppngsettingsref.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "PackAndGoItemSettingsDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.PackAndGoItemSettingsDialog_Load);
            this.m_visualizationFilterOptions.ResumeLayout(false);
            this.m_relationsGroup.ResumeLayout(false);
            this.m_relationsGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers

        private void m_helpButton_Click(object sender, EventArgs e)
        {            
            ShowHelp();
        }
        
        /// <summary>
        /// Only this radio is wired up. Because the two radios share a group, its CheckedChanged
        /// fires when either one is chosen.
        /// </summary>
        private void m_linkedFilesOnlyRadio_CheckedChanged(object sender, EventArgs e)
        {
            SetDwfOptionGroupEnableState();
        }
        
        /// <summary>
        /// Applies the enable rule once on show. The visualization flag alone raises no
        /// CheckedChanged.
        /// </summary>
        private void PackAndGoItemSettingsDialog_Load(object sender, EventArgs e)
        {
            SetDwfOptionGroupEnableState();
        }

        /// <summary>
        /// With AllFiles chosen and the flag false, the group is enabled. Choosing LinkedFiles
        /// disables it, and a true flag disables it whatever the scope. Disabling the group leaves
        /// its radio selection unchanged, so VisualizationOption still returns the last choice.
        /// </summary>
        private void SetDwfOptionGroupEnableState()
        {
            // Visualization filtering applies only when exporting all files from a package that is
            // not a visualization package.
            m_visualizationFilterOptions.Enabled = (FileOption == PackAndGoFileOptions.AllFiles && !m_isVisualizationPackage);
        }
        #endregion
    }
}
