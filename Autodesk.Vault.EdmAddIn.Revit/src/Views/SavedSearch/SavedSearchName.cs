/*
 * Asks for the name of a new saved search and checks it against the existing searches before
 * closing with OK. The public constructor stores that list. The OK handler runs
 * ValidateSearchName, which shows any problem through the error provider and keeps the dialog
 * open. Editing the text clears the shown error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.SavedSearch
{
    public partial class SavedSearchName : global::Connectivity.Common.CommonDialog
    {
        private SavedSearchName()
        {
            InitializeComponent();
        }

        public SavedSearchName(List<FSSavedSearch> savedSearchs) : this()
        {
            _savedSearchs = savedSearchs;
        }

        /// <summary>
        /// Trimmed the same way as in validation, so " Doors " is checked and returned as "Doors".
        /// </summary>
        public string SearchName => _textBoxName.Text.Trim();

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open with the error shown beside the text box.
            if (!ValidateSearchName())
            {
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _textBoxName_TextChanged(object sender, EventArgs e)
        {
            // Clear the error on each name change so that we can notify if there is a problem with the updated name
            // when the OK button is clicked.
            _nameErrorProvider.SetError(_textBoxName, string.Empty);
        }

        /// <summary>
        /// Rejects a blank name, then compares it case-insensitively with each existing name, so
        /// "doors" fails when "Doors" exists.
        /// </summary>
        private bool ValidateSearchName()
        {
            var searchName = _textBoxName.Text.Trim();

            if (string.IsNullOrWhiteSpace(searchName))
            {
                _nameErrorProvider.SetError(_textBoxName, Resources.Resources.SavedSearchNameMustNotBeEmpty);
                return false;
            }

            // With no list, or an empty one, any non-blank name passes.
            if (_savedSearchs == null || _savedSearchs.Count <= 0)
            {
                return true;
            }

            foreach (var savedSearch in _savedSearchs)
            {
                if (string.Compare(savedSearch.SearchName, searchName, true) == 0)
                {
                    _nameErrorProvider.SetError(_textBoxName,
                        Resources.Resources.SavedSearchNameMustBeUniqueMessage);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// May be null, which ValidateSearchName treats as no existing searches.
        /// </summary>
        private readonly List<FSSavedSearch> _savedSearchs;
    }
}
