/*
 * Shows saved searches in a grid where names can be edited, entries deleted and one search chosen
 * to run. The constructor wraps the given list in a view model, and that model's SavedSearches
 * collection is the grid's data source, so renames and deletions change the view model's items.
 * After the dialog closes, callers read SavedSearches for a new list built from the view model.
 * They read SavedSearchToRun for the selected search, which is non-null only when the run button
 * closed the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using DevExpress.XtraGrid.Views.Base;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.SavedSearch;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.SavedSearch
{
    public partial class ManageSavedSearches: global::Connectivity.Common.CommonDialog
    {
        public ManageSavedSearches(List<FSSavedSearch> savedSearches, Boolean supportRunSearch)
        {
            InitializeComponent();
            // The view model must exist before its collection is bound to the grid below.
            _viewModel = new ManageSavedSearchesViewModel(savedSearches);
            _buttonRunSavedSearch.Visible = supportRunSearch;
            _gridControl.DataSource = _viewModel.SavedSearches;
        }

        public List<FSSavedSearch> SavedSearches
        {
            get
            {
                // Each read builds new FSSavedSearch objects from the current view model rows,
                // including renames and deletions.
                var searches = new List<FSSavedSearch>();
                foreach (var search in _viewModel.SavedSearches)
                {
                    searches.Add(new FSSavedSearch(search.SearchName, search.SearchConditions));
                }
                return searches;
            }
        }

        public FSSavedSearch SavedSearchToRun
        {
            get
            {
                // _runSavedSearch is set only by the run button, so closing with OK or Cancel
                // yields null here.
                if (!_runSavedSearch || _gridView.SelectedRowsCount == 0)
                {
                    return null;
                }
                return SavedSearches[_gridView.GetSelectedRows()[0]];
            }
        }

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _buttonHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void _repositoryItemButtonEditDeleteSearch_ButtonClick(Object sender,
            DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Deletes the item at the first selected row, then refreshes the grid so the removed
            // row disappears.
            _viewModel.DeleteSavedSearch(_viewModel.SavedSearches[_gridView.GetSelectedRows()[0]]);
            _gridView.RefreshData();
        }

        private void _buttonRunSavedSearch_Click(object sender, EventArgs e)
        {
            // The flag is set before closing so SavedSearchToRun can report the selection
            // afterwards.
            _runSavedSearch = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _gridView_ValidatingEditor(Object sender,
            DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // A null editor value is left unvalidated.
            if (e.Value == null)
            {
                return;
            }

            var newSearchName = e.Value.ToString();

            if (newSearchName == string.Empty)
            {
                e.Valid = false;
                e.ErrorText = Resources.Resources.SavedSearchNameCannotBeEmptyMessage;
                return;
            }

            // A name already in use is accepted only if it matches, ignoring case, the selected
            // row's own name; renaming "Walls" to "walls" passes, but taking another row's name
            // fails.
            if (_viewModel.SavedSearchExists(newSearchName))
            {
                // If we are renaming a saved search, it is valid to save it using the name it already has.
                e.Valid = string.Compare(newSearchName,
                    _viewModel.SavedSearches[_gridView.GetSelectedRows()[0]].SearchName, true) == 0;

                if (!e.Valid)
                {
                    e.ErrorText = Resources.Resources.SavedSearchNameMustBeUniqueMessage;
                }
            }
        }

        private ManageSavedSearchesViewModel _viewModel;
        private bool _runSavedSearch;
    }
}
