using System;
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels.SavedSearch
{
    /// <summary> The saved family searches the manage dialog lists, renames and deletes (copies of the caller's). </summary>
    public class ManageSavedSearchesViewModel
    {
        public ManageSavedSearchesViewModel(List<FSSavedSearch> savedSearches)
        {
            SavedSearches = savedSearches.ConvertAll(s => new FSSavedSearch(s.SearchName, s.SearchConditions));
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
