/*
 * Creates, copies or edits a revision scheme in a dialog, with the view model's
 * CurrentRevisionScheme as the shared object that every step reads and writes. The constructor
 * stores the repository, view model and usage, then InitializeData fills the name for that usage,
 * loads the description and category tree, and hands the scheme to the details control. Pressing
 * OK checks that the trimmed name is non-empty and not a duplicate, takes the scheme back from the
 * details control, validates its sequence values, and then adds or updates it through the view
 * model before assigning categories. The details control raises events that open a sub-dialog for
 * a scheme format, delete a format, or (in Edit only) save changed comments at once. The dialog
 * closes with OK only when every step up to saving the scheme succeeds.
 */
namespace Connectivity.Explorer.DocumentPS.Admin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Connectivity.Common;
    using Connectivity.Explorer.DocumentPS.Objects;
    using Connectivity.Explorer.Framework;
    using Connectivity.Request.Foundation.Currency;

    /// <summary>
    /// This is the EditRevisionSchemeDialog class.
    /// </summary>
    public partial class EditRevisionSchemeDialog : XtraExplorerDialog
    {
        #region Fields
        /// <summary>
        /// The revision repository.
        /// </summary>
        private readonly RevisionRepository m_repository;

        /// <summary>
        /// The view model for EditRevisionSchemeDialog.
        /// </summary>
        private ViewModel.EditRevisionScheme m_viewModel;

        /// <summary>
        /// The dialog using usage.
        /// </summary>
        private DialogUsageOption m_usage;

        /// <summary>
        /// The flag about whether comment is changed.
        /// </summary>
        private bool m_isCommentsChanged;

        /// <summary>
        /// The categories before modification.
        /// </summary>
        private string m_beforeModifiedCategoryNames = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EditRevisionSchemeDialog" /> class.
        /// </summary>
        /// <param name="repository">The revision repository.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="usage">The usage.</param>
        public EditRevisionSchemeDialog(RevisionRepository repository, ViewModel.EditRevisionScheme viewModel, DialogUsageOption usage)
        {
            // The fields must be assigned before InitializeData, because setting m_txtName.Text
            // there fires m_txtName_TextChanged, which uses m_viewModel and the details control.
            InitializeComponent();
            this.m_repository = repository;
            this.m_viewModel = viewModel;
            this.m_usage = usage;
            this.InitializeData();
            // Subscribed in code rather than in the designer file; the handler writes comments to
            // the repository immediately, and only when the usage is Edit.
            this.m_revisionSchemeDetailsControl.CommentsChanged += this.m_revisionSchemeDetailsControl_CommentsChanged;
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the revision scheme which is edited or added.
        /// </summary>
        public RevisionScheme ResultRevisionScheme
        {
            // After a successful OK this is the object taken from the details control in
            // UpdateRevisionSchemeFromUI, with its name and description trimmed.
            get { return this.m_viewModel.CurrentRevisionScheme; }
        }

        /// <summary>
        /// Gets a value indicating whether the scheme format list is change.
        /// </summary>
        public bool IsSchemeFormatListChanged
        {
            get { return this.m_revisionSchemeDetailsControl.SchemeFormatListIsChange; }
        }

        /// <summary>
        /// Gets a value indicating whether the comments is changed.
        /// </summary>
        public bool IsCommentsChanged
        {
            // Becomes true only after a comment save succeeds in Edit mode, and nothing resets it
            // for the life of the dialog.
            get { return this.m_isCommentsChanged; }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Triggered by Click event of m_btnOK.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The EventArgs of the event.</param>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming first means a name made only of spaces is rejected as empty.
                if (StringUtils.IsNullOrEmpty(this.m_txtName.Text.Trim()))
                {
                    Library.ShowError(Resource.EmptyRevisionSchemeNameError, Resource.EmptyRevisionSchemeNameErrorTitle);
                    this.m_txtName.Focus();
                    return;
                }

                // The duplicate check also uses the trimmed name, so "  Alpha " is checked as
                // "Alpha".
                if (this.m_viewModel.IsDuplicatedName(this.m_txtName.Text.Trim(), this.m_usage))
                {
                    Library.ShowError(
                        string.Format(Resource.DuplicateRevisionSchemeNameError, this.m_txtName.Text.Trim()),
                        Resource.DuplicateNameTitle);
                    this.m_txtName.Focus();
                    this.m_txtName.SelectAll();
                    return;
                }

                // This must run before ValidateSequenceValues, which checks the view model's
                // current scheme rather than the controls.
                this.UpdateRevisionSchemeFromUI();
                if (!this.m_viewModel.ValidateSequenceValues())
                {
                    Library.ShowError(Resource.IncompatibleRevisionSequenceError, Resource.IncompatibleRevisionSequenceErrorTitle);
                    return;
                }

                // ExecuteRevisionScheme shows its own error and returns false, so this line only
                // keeps the dialog open.
                if (!this.ExecuteRevisionScheme())
                {
                    return;
                }

                // This runs only after the scheme is saved; it catches and reports its own
                // failures, so the dialog still closes with OK when only the category assignment
                // fails.
                this.AssignRevisionToCategories();
            }
            catch (Exception ex)
            {
                // Any other exception keeps the dialog open with DialogResult unchanged, so the
                // caller does not see OK.
                Library.ShowError(ex, (string)null);
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Triggered by Click event of<see cref="m_btnHelp"/>.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The EventArgs of the event.</param>
        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Triggered by TextChanged event of<see cref="m_txtName"/>.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The EventArgs of the event.</param>
        private void m_txtName_TextChanged(object sender, EventArgs e)
        {
            // Title and scheme name follow every keystroke and are untrimmed here; the trimmed
            // form is stored on OK.
            this.Text = string.Format(Resource.DialogTitleFormat, Resource.EditRevisionSchemeDialogTile, this.m_txtName.Text);
            this.m_viewModel.CurrentRevisionScheme.Name = this.m_txtName.Text;
            this.m_revisionSchemeDetailsControl.UpdateRevisionSchemeName(this.m_txtName.Text);
        }

        /// <summary>
        /// Open edit scheme format dialog.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The SchemeFormatEventArgs of the event.</param>
        private void m_revisionSchemeDetailsControl_OnExecuteSchemeFormat(object sender, SchemeFormatEventArgs e)
        {
            try
            {
                // A null format returns without setting IsExecuteSuccess, so the sender keeps
                // whatever value it already had.
                if (e.SchemeFormat == null)
                {
                    return;
                }

                // The format is edited in a child dialog built on its own view model over the same
                // repository; e.EventUsage tells that dialog which mode to use.
                using (var dialog = new EditSchemeFormatDialog(new ViewModel.EditSchemeFormat(this.m_repository, e.SchemeFormat), e.EventUsage))
                {
                    dialog.ShowDialog();
                    if (dialog.DialogResult == DialogResult.OK)
                    {
                        e.SchemeFormat = dialog.ResultSchemeFormat;
                        // An OK result with a null format still counts as a failure.
                        e.IsExecuteSuccess = e.SchemeFormat != null;
                    }
                    else
                    {
                        e.IsExecuteSuccess = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, (string)null);
                e.IsExecuteSuccess = false;
            }
        }

        /// <summary>
        /// Delete scheme format.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The SchemeFormatEventArgs of the event.</param>
        private void m_revisionSchemeDetailsControl_OnDeleteSchemeFormat(object sender, SchemeFormatEventArgs e)
        {
            try
            {
                // As in the execute handler, a null format leaves IsExecuteSuccess untouched.
                if (e.SchemeFormat != null)
                {
                    this.m_viewModel.DeleteSchemeFormat(e.SchemeFormat);
                    e.IsExecuteSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, (string)null);
                e.IsExecuteSuccess = false;
            }
        }

        /// <summary>
        /// Handle the when comments changed event of m_revisionSchemeDetailsControl.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The EventArgs of the event.</param>
        private void m_revisionSchemeDetailsControl_CommentsChanged(object sender, EventArgs e)
        {
            // For Create and Copy the handler does nothing, so IsCommentsChanged stays false and
            // no update is sent.
            if (this.m_usage != DialogUsageOption.Edit)
            {
                return;
            }

            var commentTabControl = sender as CommentTabControl;
            try
            {
                // Clear followed by AddRange replaces the scheme's comments with the control's new
                // list, and UpdateRevisionScheme then saves the whole scheme straight away.
                this.m_viewModel.CurrentRevisionScheme.Comments.Clear();
                this.m_viewModel.CurrentRevisionScheme.Comments.AddRange(commentTabControl.NewCommentList);
                this.m_viewModel.UpdateRevisionScheme();
                this.m_isCommentsChanged = true;
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, (string)null);
                // On failure the control's list is reset from a new copy of the scheme's Comments.
                commentTabControl.CommentList = new List<string>(this.m_viewModel.CurrentRevisionScheme.Comments);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialize the data by the using usage.
        /// </summary>
        private void InitializeData()
        {
            switch (this.m_usage)
            {
                case DialogUsageOption.Create:
                    // Create and the default branch both get a generated new name and keep the
                    // designer's help keyword.
                    this.m_txtName.Text = this.m_viewModel.GenerateNewRevisionSchemeName();
                    break;
                case DialogUsageOption.Copy:
                    var schemeName = this.m_viewModel.GenerateCopyRevisionSchemeName();
                    // Only the copy name is cut to MaxLength, which is 255; for example, a
                    // 260-character generated name keeps its first 255 characters.
                    this.m_txtName.Text = schemeName.Length <= this.m_txtName.Properties.MaxLength ?
                                                        schemeName :
                                                        schemeName.Substring(0, this.m_txtName.Properties.MaxLength);
                    // This replaces the help keyword set in the designer code; Edit replaces it
                    // too.
                    this.HelpKeyword = "ID_REVISIONSCHEME_COPY.htm";
                    break;
                case DialogUsageOption.Edit:
                    this.m_txtName.Text = this.m_viewModel.CurrentRevisionScheme.Name;
                    this.HelpKeyword = "ID_REVISIONSCHEME_EDIT.htm";
                    break;
                default:
                    this.m_txtName.Text = this.m_viewModel.GenerateNewRevisionSchemeName();
                    break;
            }

            // The title uses the untrimmed text, the same way the TextChanged handler builds it.
            this.Text = string.Format(Resource.DialogTitleFormat, Resource.EditRevisionSchemeDialogTile, this.m_txtName.Text);
            this.m_txtDescription.Text = this.m_viewModel.CurrentRevisionScheme.Description;

            // The categories must load before the comparison snapshot is taken, and
            // SetCategoriesCheckComboBox takes that snapshot last.
            this.SetCategoriesCheckComboBox();

            // The trimmed name is stored before the scheme goes to the details control, so the
            // control starts with the cleaned name.
            this.m_viewModel.CurrentRevisionScheme.Name = this.m_txtName.Text.Trim();
            this.m_revisionSchemeDetailsControl.SetData(this.m_repository, this.m_viewModel.CurrentRevisionScheme);
        }

        /// <summary>
        /// Update the revision scheme object by dialog user interface.
        /// </summary>
        private void UpdateRevisionSchemeFromUI()
        {
            // This replaces the view model's scheme with the details control's object, so format
            // edits made there become the result; the name and description are then overwritten
            // with trimmed text from the text boxes.
            this.m_viewModel.CurrentRevisionScheme = this.m_revisionSchemeDetailsControl.RevisionScheme;
            this.m_viewModel.CurrentRevisionScheme.Name = this.m_txtName.Text.Trim();
            this.m_viewModel.CurrentRevisionScheme.Description = this.m_txtDescription.Text.Trim();
        }

        /// <summary>
        /// Set the data for categories checked tree combo box.
        /// </summary>
        private void SetCategoriesCheckComboBox()
        {
            // Each group is keyed by an entity class; its children are sorted by Name, and only
            // the pre-assigned categories whose AssociatedEntityClass equals that key are passed
            // in as checked.
            var childCategoriesGroupedByClass = this.m_viewModel.GetAllCategoriesSupportingRevisionsGroupedByEntityClass();
            var defaultCategories = this.m_viewModel.AssignedAsDefaultCategories;
            var alreadyAssignedChildCategories = this.m_viewModel.PreAssignedCategories;
            foreach (var group in childCategoriesGroupedByClass)
            {
                var parentClassOfChildren = group.Key;
                var childCategories = group.OrderBy(c => c.Name);
                var checkedChildCategoryForCurrentGroup = alreadyAssignedChildCategories.Where(ac => ac.AssociatedEntityClass == parentClassOfChildren);
                this.m_categoriesCombo.AddClassWithChildCategories(parentClassOfChildren, childCategories, checkedChildCategoryForCurrentGroup, defaultCategories);
            }

            this.m_categoriesCombo.ExpandAll();
            // The combo text summarizes the checked items, because SummaryTextStyle is
            // CheckedItems; AssignRevisionToCategories compares against this snapshot to detect
            // changes in Edit mode.
            this.m_beforeModifiedCategoryNames = this.m_categoriesCombo.Text;
        }

        /// <summary>
        /// Execute the revision scheme: add or update.
        /// </summary>
        /// <returns>Execute success or fail.</returns>
        private bool ExecuteRevisionScheme()
        {
            try
            {
                // A usage other than Create, Copy or Edit saves nothing but still returns true.
                switch (this.m_usage)
                {
                    case DialogUsageOption.Create:
                    case DialogUsageOption.Copy:
                        this.m_viewModel.AddRevisionScheme();
                        break;
                    case DialogUsageOption.Edit:
                        this.m_viewModel.UpdateRevisionScheme();
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, (string)null);
                return false;
            }
        }

        /// <summary>
        /// Assign the revision to categories.
        /// </summary>
        private void AssignRevisionToCategories()
        {
            try
            {
                var currentModifiedCategoryNames = this.m_categoriesCombo.Text;
                // In Edit, an unchanged summary text skips assignment; in Create and Copy, an
                // empty text means nothing is checked and assignment is skipped, otherwise the
                // pre-assigned list is cleared first.
                if (this.m_usage == DialogUsageOption.Edit)
                {
                    if (currentModifiedCategoryNames == this.m_beforeModifiedCategoryNames)
                    {
                        return;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(currentModifiedCategoryNames))
                    {
                        return;
                    }

                    this.m_viewModel.PreAssignedCategories.Clear();
                }

                var categories = new List<EntityCategory>();
                // In Edit with every item unchecked the text is empty, so an empty list is passed
                // on.
                if (!string.IsNullOrEmpty(currentModifiedCategoryNames))
                {
                    var allCategoriesToBeChecked = this.m_categoriesCombo.GetCheckedCategories();
                    categories.AddRange(allCategoriesToBeChecked);
                }

                this.m_viewModel.AssignRevisionToCategories(categories);
            }
            catch (Exception ex)
            {
                // The scheme is already saved at this point, so each known usage shows a message
                // naming the scheme; any other usage shows the raw exception.
                switch (this.m_usage)
                {
                    case DialogUsageOption.Create:
                        Library.ShowError(
                            string.Format(Resource.AddRevisionSchemeSucessButAssignFailed, this.m_txtName.Text.Trim()),
                            Resource.AddRevisionSchemeSucessButAssignFailedTitle);
                        break;
                    case DialogUsageOption.Copy:
                        Library.ShowError(
                            string.Format(Resource.CopyRevisionSchemeSucessButAssignFailed, this.m_txtName.Text.Trim()),
                            Resource.CopyRevisionSchemeSucessButAssignFailedTitle);
                        break;
                    case DialogUsageOption.Edit:
                        Library.ShowError(
                            string.Format(Resource.EditRevisionSchemeSucessButAssignFailed, this.m_txtName.Text.Trim()),
                            Resource.EditRevisionSchemeSucessButAssignFailedTitle);
                        break;
                    default:
                        Library.ShowError(ex, (string)null);
                        break;
                }
            }
        }
        #endregion
    }
}
