/*
 * A dialog that builds a new revision scheme from a sequence file. The constructor keeps the
 * repository, view model and default scheme format, then fills the delimiter list and the category
 * tree. Opening a file parses it into m_sequenceLabels and copies the labels into the view model's
 * ImportedSchemeFormat. It also proposes a name from the file name and refreshes the preview. OK
 * checks the labels, the name, name uniqueness and delimiter compatibility, then imports the
 * scheme and assigns the checked categories. The dialog closes with OK only when the import itself
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.DocumentPS.Admin.Controls;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System.Linq;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.IO;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin
{
   /// <summary>
   /// The result is read through ImportedRevisionScheme, the view model's scheme object, which
   /// ImportRevisionScheme fills in just before the view model's Import runs.
   /// </summary>
   public class ImportRevisionSchemeDialog : XtraExplorerDialog
	{
        #region Private members

        private ImportRevisionScheme m_viewModel = null;
	    /// <summary>
	    /// Stays empty until a file is parsed, so both the OK handler and SetPreview use its count
	    /// to tell whether anything was loaded.
	    /// </summary>
	    private List<string> m_sequenceLabels = null;
	    private readonly RevisionRepository m_repository;
	    /// <summary>
	    /// May be null; the delimiter check treats null as having no conflicting values.
	    /// </summary>
	    private SchemeFormat m_defaultSchemeFormat;

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportRevisionSchemeDialog"/> class.
        /// </summary>
        /// <param name="repository">Instance of the RevisionRepository class </param>
        /// <param name="viewModel">Instance of the ImportRevisionScheme ViewModel</param>
        /// <param name="defaultSchemeFormat">Default Scheme Format associated with Vault Revision Scheme</param>
        public ImportRevisionSchemeDialog(RevisionRepository repository, ImportRevisionScheme viewModel, SchemeFormat defaultSchemeFormat)
        {
            // Must run first because InitUI below works on the designer-created combo boxes.
            InitializeComponent();
            m_viewModel = viewModel;
            m_repository = repository;
            m_defaultSchemeFormat = defaultSchemeFormat;
            // Must be set before InitUI, because setting the delimiter index there raises
            // SelectedIndexChanged, and SetPreview reads this list's Count.
            m_sequenceLabels = new List<string>();
            InitUI();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the revision scheme created in this dialog.
        /// </summary>
        public RevisionScheme ImportedRevisionScheme
        {
            // Name, description and delimiter on this object are only filled in once OK has passed
            // all checks.
            get { return m_viewModel.ImportedRevisionScheme; }
        }
        #endregion Properties

        #region Event Handlers

        /// <summary>
        /// The checks run in a fixed order, and each failure shows an error and returns with the
        /// dialog still open. The wait cursor is restored when the using block ends, before the
        /// dialog result is set.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    if (m_sequenceLabels.Count < 1)
                    {
                        Library.ShowError(Resource.ImportRevisionSchemeSequenceIsNull, Resource.ImportRevisionSchemeSequenceIsNullTitle);
                        return;
                    }
                    // The text is trimmed before the test, so a name of only spaces counts as
                    // empty.
                    if (StringUtils.IsNullOrEmpty(m_txtName.Text.Trim()))
                    {
                        Library.ShowError(Resource.EditSchemeFormat_NameError_Empty, Resource.EmptyRevisionSchemeNameErrorTitle);
                        return;
                    }
                    string systemName = m_txtName.Text.Trim();
                    // Name cannot be empty and must be unique.
                    foreach (string existingSchemeName in m_repository.AllRevisionNames)
                    {
                        // The comparison ignores case, so "Std" entered while "STD" exists is
                        // rejected as a duplicate.
                        if (string.Compare(systemName, existingSchemeName, true) == 0)
                        {
                            Library.ShowError(string.Format(
                                Resource.DuplicateRevisionSchemeNameError, m_txtName.Text.Trim()), Resource.DuplicateNameTitle);
                            m_txtName.Focus();
                            return;
                        }
                    }
                    // Scheme format names are checked too, because ImportRevisionScheme gives the
                    // scheme format the same name as the revision scheme.
                    foreach (string existingSchemeName in m_repository.AllSchemeFormatNames)
                    {
                        if (string.Compare(systemName, existingSchemeName, true) == 0)
                        {
                            Library.ShowError(string.Format(
                                Resource.EditSchemeFormat_NameError_Duplicate, m_txtName.Text.Trim()), Resource.DuplicateNameTitle);
                            m_txtName.Focus();
                            return;
                        }
                    }
                    string delimiter = (m_delimiterComboBox.Properties.Items[m_delimiterComboBox.SelectedIndex]).ToString().Trim();
                    bool isDelimiterExists = m_defaultSchemeFormat != null ? m_defaultSchemeFormat.SequenceValues.Contains(delimiter) : false;
                    // Rejected when the delimiter is itself one of the imported labels, is among
                    // the default format's values, or SchemeFormat.IsValidSequence fails. For
                    // example, labels A, B and "-" with delimiter "-" fail the first test.
                    if (m_sequenceLabels.Contains(delimiter)
                        || (isDelimiterExists
                            || (!SchemeFormat.IsValidSequence(m_sequenceLabels, delimiter))))
                    {
                        Library.ShowError(Resource.IncompatibleRevisionSequenceError, Resource.IncompatibleRevisionSequenceErrorTitle);
                        return;
                    }
                    // ImportRevisionScheme has already shown its own error, so a false result only
                    // keeps the dialog open.
                    if (!ImportRevisionScheme())
                    {
                        return;
                    }
                    // Category assignment catches its own errors, so a failure here still lets the
                    // dialog close with OK after the scheme was created.
                    AssignRevisionSchemeToCategories();
                }
                catch (Exception exc)
                {
                    Library.ShowError(exc);
                    return;
                }
            }
            // Reached only when every check passed and the import returned true.
            this.DialogResult = DialogResult.OK;
            Close();
            
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void m_btnFileOpen_Click(object sender, EventArgs e)
        {

            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Resource.EditSchemeFormat_OpenFileDlg_Filter;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    using (new CurrentCursorChanger(Cursors.WaitCursor))
                    {
                        List<string> sequenceLabels = null;
                        try
                        {
                            // On a parse error the previous labels, name and preview stay
                            // unchanged.
                            sequenceLabels = RevisionSequenceParser.ParseFile(dialog.FileName);
                        }
                        catch (Exception exc)
                        {
                            Library.ShowError(exc.Message, Resource.ImportRevisionSchemeErrorTitle);
                            return;
                        }

                        var fileInfo = new FileInfo(dialog.FileName);
                        // The file name is cut at the first occurrence of its extension and capped
                        // at the name box's MaxLength of 255. For example, "Letters.txt" gives
                        // index 7 and the name "Letters".
                        int extensionIndex = fileInfo.Name.IndexOf(fileInfo.Extension);
                        m_txtName.Text = fileInfo.Name.Substring(0,
                            extensionIndex <= m_txtName.Properties.MaxLength ? extensionIndex : m_txtName.Properties.MaxLength);
                        m_sequenceLabels = sequenceLabels;
                        // Clearing first makes the view model's format hold exactly the newly
                        // parsed labels rather than adding them to an earlier import.
                        m_viewModel.ImportedSchemeFormat.SequenceValues.Clear();
                        m_viewModel.ImportedSchemeFormat.SequenceValues.AddRange(m_sequenceLabels.ToArray());
                        SetPreview();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the m_delimiterComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_delimiterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetPreview();
        }
        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Initializes the UI.
        /// </summary>
        private void InitUI()
        {
            this.m_delimiterComboBox.Properties.Items.AddRange(RevisionScheme.ValidDelimiters);
            // Selecting the first valid delimiter raises SelectedIndexChanged. SetPreview then
            // returns at once because no labels are loaded yet.
            m_delimiterComboBox.SelectedIndex = 0;
            SetCategories();
            m_txtName.Focus();
        }

        /// <summary>
        /// Sets the preview.
        /// </summary>
        private void SetPreview()
        {
            // Nothing to show until a sequence file has been parsed.
            if (m_sequenceLabels.Count == 0)
            {
                return;
            }
            // The "as" cast gives null if the selected item is not a string.
            string delimiter = m_delimiterComboBox.Properties.Items[m_delimiterComboBox.SelectedIndex] as string;
            // The preview gets three formats: the imported one first, then the default format in
            // both the second and third positions.
            List<SchemeFormat> schemeFormats = new List<SchemeFormat>();
            schemeFormats.Add(m_viewModel.ImportedSchemeFormat);
            schemeFormats.Add(m_defaultSchemeFormat);
            schemeFormats.Add(m_defaultSchemeFormat);
            m_revisionSchemePreviewControl1.SetData(delimiter, schemeFormats);
        }

        /// <summary>
        /// Sets the categories, grouped by Class. 
        /// Category Items have CheckBoxes to allow associating a Category to a RevisionScheme.
        /// </summary>
        private void SetCategories()
        {
            // Each group is keyed by entity class. Its categories are sorted by name and added
            // with the categories already assigned for that same class pre-checked.
            var categoriesGroupedByEntityClass = m_viewModel.GetAllCategoriesSupportingRevisionsGroupedByEntityClass();
            var assignedCategoryList = m_viewModel.AssignedCategories;
            foreach (var categoryGroup in categoriesGroupedByEntityClass)
            {
                EntityClass entityClass = categoryGroup.Key;
                var sortedCategories = categoryGroup.OrderBy(c => c.Name);
                var checkedCategories = assignedCategoryList.Where(ac => ac.AssociatedEntityClass == entityClass);
                m_categoriesCombo.AddClassWithChildCategories(entityClass, sortedCategories, checkedCategories, null);
            }
            // Expands every class node so all category check boxes are visible when the dropdown
            // opens.
            m_categoriesCombo.ExpandAll();
        }


        /// <summary>
        /// Create a new Revision Scheme to Vault
        /// </summary>
        private bool ImportRevisionScheme()
        {
            try
            {
                // Copies the trimmed name and description and the chosen delimiter into the view
                // model before Import. Any exception, including from Import, shows an error and
                // returns false.
                m_viewModel.ImportedRevisionScheme.Name = m_txtName.Text.Trim();
                m_viewModel.ImportedRevisionScheme.Description = m_txtDescription.Text.Trim();
                m_viewModel.ImportedRevisionScheme.Delimiter = m_delimiterComboBox.SelectedItem as string;
                // The scheme format shares the scheme's name, which is why OK checks the name
                // against both repository name lists.
                m_viewModel.ImportedSchemeFormat.Name = m_txtName.Text.Trim();
                m_viewModel.Import();
            }
            catch (Exception exc)
            {
                Library.ShowError(exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Assign Categories to the Revision Scheme Created
        /// </summary>
        private void AssignRevisionSchemeToCategories()
        {
            try
            {
                // CheckList -> categories which assigned with any one of the dependent category
                IEnumerable<EntityCategory> checkedItems = m_categoriesCombo.GetCheckedCategories();
                // Only the categories checked in the tree are passed on to be assigned to the new
                // scheme.
                m_viewModel.AssignRevisionToCategories(m_viewModel.ImportedRevisionScheme, checkedItems);
            }
            catch (Exception exc)
            {
                Library.ShowError(exc);
                // On failure the view model's assigned category list is emptied, and the error is
                // not passed back to the OK handler.
                m_viewModel.AssignedCategories.Clear();
            }
        }
        #endregion Private Methods

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose() rather than from a
            // finalizer, then lets the base form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Overrides

        #region Windows Form Designer generated code


        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportRevisionSchemeDialog));
            this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_errorProvider = new Connectivity.Common.ExtendedErrorProvider();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_delimiterComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_txtDescription = new DevExpress.XtraEditors.TextEdit();
            this.m_txtName = new DevExpress.XtraEditors.TextEdit();
            this.m_btnFileOpen = new DevExpress.XtraEditors.SimpleButton();
            this.m_lblCategories = new System.Windows.Forms.Label();
            this.m_lblDelimiter = new System.Windows.Forms.Label();
            this.m_lblDescription = new System.Windows.Forms.Label();
            this.m_categoriesCombo = new Connectivity.Explorer.DocumentPS.Admin.Controls.CategoryCheckedTreeComboBox();
            this.m_revisionSchemePreviewControl1 = new Connectivity.Explorer.DocumentPS.Admin.RevisionSchemePreviewControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_delimiterComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoriesCombo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnOK, ((bool)(resources.GetObject("m_btnOK.ShowHelp"))));
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // m_lblName
            // 
            resources.ApplyResources(this.m_lblName, "m_lblName");
            this.m_lblName.Name = "m_lblName";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblName, ((bool)(resources.GetObject("m_lblName.ShowHelp"))));
            // 
            // m_delimiterComboBox
            // 
            resources.ApplyResources(this.m_delimiterComboBox, "m_delimiterComboBox");
            this.m_delimiterComboBox.Name = "m_delimiterComboBox";
            this.m_delimiterComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_delimiterComboBox.Properties.Buttons"))))
        });
            this.m_delimiterComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_helpProviderDialog.SetShowHelp(this.m_delimiterComboBox, ((bool)(resources.GetObject("m_delimiterComboBox.ShowHelp"))));
            this.m_delimiterComboBox.SelectedIndexChanged += new System.EventHandler(this.m_delimiterComboBox_SelectedIndexChanged);

            // 
            // m_txtDescription
            // 
            resources.ApplyResources(this.m_txtDescription, "m_txtDescription");
            this.m_txtDescription.Name = "m_txtDescription";
            this.m_txtDescription.Properties.MaxLength = 255;
            this.m_helpProviderDialog.SetShowHelp(this.m_txtDescription, ((bool)(resources.GetObject("m_txtDescription.ShowHelp"))));
            // 
            // m_txtName
            // 
            resources.ApplyResources(this.m_txtName, "m_txtName");
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Properties.MaxLength = 255;
            this.m_helpProviderDialog.SetShowHelp(this.m_txtName, ((bool)(resources.GetObject("m_txtName.ShowHelp"))));
            // 
            // m_btnFileOpen
            // 
            resources.ApplyResources(this.m_btnFileOpen, "m_btnFileOpen");
            this.m_btnFileOpen.Name = "m_btnFileOpen";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnFileOpen, ((bool)(resources.GetObject("m_btnFileOpen.ShowHelp"))));
            this.m_btnFileOpen.Click += new System.EventHandler(this.m_btnFileOpen_Click);
            // 
            // m_lblCategories
            // 
            resources.ApplyResources(this.m_lblCategories, "m_lblCategories");
            this.m_lblCategories.Name = "m_lblCategories";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblCategories, ((bool)(resources.GetObject("m_lblCategories.ShowHelp"))));
            // 
            // m_lblDelimiter
            // 
            resources.ApplyResources(this.m_lblDelimiter, "m_lblDelimiter");
            this.m_lblDelimiter.Name = "m_lblDelimiter";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblDelimiter, ((bool)(resources.GetObject("m_lblDelimiter.ShowHelp"))));
            // 
            // m_lblDescription
            // 
            resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblDescription, ((bool)(resources.GetObject("m_lblDescription.ShowHelp"))));
            // 
            // m_categoriesCombo
            // 
            this.m_categoriesCombo.ChildRequiresParent = true;
            this.m_categoriesCombo.FilterDuplicates = false;
            resources.ApplyResources(this.m_categoriesCombo, "m_categoriesCombo");
            this.m_categoriesCombo.Name = "m_categoriesCombo";
            this.m_categoriesCombo.ParentClickAction = Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox.EParentClickAction.EXPAND_NODE;
            this.m_categoriesCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_categoriesCombo.Properties.Buttons"))))
        });
            this.m_categoriesCombo.Properties.ShowPopupCloseButton = false;
            this.m_helpProviderDialog.SetShowHelp(this.m_categoriesCombo, ((bool)(resources.GetObject("m_categoriesCombo.ShowHelp"))));
            this.m_categoriesCombo.SummaryTextStyle = Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox.ESummaryText.CheckedCount;
            // 
            // m_revisionSchemePreviewControl1
            // 
            resources.ApplyResources(this.m_revisionSchemePreviewControl1, "m_revisionSchemePreviewControl1");
            this.m_revisionSchemePreviewControl1.Name = "m_revisionSchemePreviewControl1";
            this.m_helpProviderDialog.SetShowHelp(this.m_revisionSchemePreviewControl1, ((bool)(resources.GetObject("m_revisionSchemePreviewControl1.ShowHelp"))));
            // 
            // ImportRevisionSchemeDialog
            // 
            this.AcceptButton = this.m_btnOK;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_categoriesCombo);
            this.Controls.Add(this.m_btnFileOpen);
            this.Controls.Add(this.m_revisionSchemePreviewControl1);
            this.Controls.Add(this.m_lblCategories);
            this.Controls.Add(this.m_delimiterComboBox);
            this.Controls.Add(this.m_lblDelimiter);
            this.Controls.Add(this.m_txtDescription);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_lblName);
            this.HelpKeyword = "ID_rev_importRevisionScheme.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ImportRevisionSchemeDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_delimiterComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoriesCombo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SimpleButton m_btnOK;
		private SimpleButton m_btnCancel;
		private SimpleButton m_btnHelp;
		private ExtendedErrorProvider m_errorProvider;
		private System.Windows.Forms.Label m_lblDescription;
        private System.Windows.Forms.Label m_lblDelimiter;
        private System.Windows.Forms.Label m_lblCategories;
        private SimpleButton m_btnFileOpen;
        private TextEdit m_txtName;
        private TextEdit m_txtDescription;
        private ComboBoxEdit m_delimiterComboBox;
        private System.Windows.Forms.Label m_lblName;
        private RevisionSchemePreviewControl m_revisionSchemePreviewControl1;
        private CategoryCheckedTreeComboBox m_categoriesCombo;

    }
}
