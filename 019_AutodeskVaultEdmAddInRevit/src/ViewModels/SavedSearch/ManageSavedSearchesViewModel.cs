using System;
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels.SavedSearch
{
    /// <summary> The saved family searches the manage dialog lists, renames and deletes (a copy of the caller's list). </summary>
    public class ManageSavedSearchesViewModel
    {
        public ManageSavedSearchesViewModel(List<FSSavedSearch> savedSearches)
        {
            SavedSearches = new List<FSSavedSearch>(savedSearches);
        }

        public List<FSSavedSearch> SavedSearches { get; private set; }

        public void DeleteSavedSearch(FSSavedSearch savedSearch)
        {
            SavedSearches.Remove(savedSearch);
        }

        /// <summary> Whether a saved search has the name (case ignored). </summary>
        public bool SavedSearchExists(string searchName)
        {
            return SavedSearches.Exists(s => string.Compare(s.SearchName, searchName, StringComparison.OrdinalIgnoreCase) == 0);
        }
    }
}
