/*
 * Every sharing property reads and writes straight through the preferences object and then raises
 * PropertyChanged. The family search methods work on a ParameterFilterSettings object that the
 * caller loads, changes through the Show and Hide methods, and then passes back to the save
 * method; nothing reaches the vault before that save. The settings hold three sets of ids: one
 * global hidden list, plus per-category shown and hidden lists keyed by the category's display
 * name. Per-category shown entries only count while the id is hidden globally.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.Utils;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels.Options
{
    /// <summary>
    /// The options dialog's model: the sharing options are the user's preferences, written as they
    /// change; the family search settings are the vault's, read and saved through the request
    /// wrapper. A parameter is named by its property definition id; it is hidden in a category when
    /// it is hidden globally and not shown for the category, or hidden for the category.
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved once, when the view model is built; the properties below keep no value of their
        /// own.
        /// </summary>
        private readonly IAppPreferences m_preferences = ClassFactory.Resolve<IAppPreferences>();

        public event PropertyChangedEventHandler PropertyChanged;

        public bool AutomaticallyCheckInAfterSyncToCentral
        {
            get { return m_preferences.AutomaticallyCheckInAfterSyncToCentral; }
            // The value is stored before the event is raised, so a listener that reads the getter
            // sees the new value.
            set { m_preferences.AutomaticallyCheckInAfterSyncToCentral = value; OnPropertyChanged("AutomaticallyCheckInAfterSyncToCentral"); }
        }

        public bool UploadOnClose
        {
            get { return m_preferences.UploadOnClose; }
            set { m_preferences.UploadOnClose = value; OnPropertyChanged("UploadOnClose"); }
        }

        public bool UploadEveryNHoursOnSync
        {
            get { return m_preferences.UploadEveryNHoursOnSync; }
            set { m_preferences.UploadEveryNHoursOnSync = value; OnPropertyChanged("UploadEveryNHoursOnSync"); }
        }

        public int UploadEveryNHoursOnSyncHours
        {
            get { return m_preferences.UploadEveryNHoursOnSyncHours; }
            // The hours are not range-checked here, so zero or a negative number from the binding
            // is stored as it is.
            set { m_preferences.UploadEveryNHoursOnSyncHours = value; OnPropertyChanged("UploadEveryNHoursOnSyncHours"); }
        }

        public bool ExcludeFilesWithExtensions
        {
            get { return m_preferences.ExcludeFilesWithExtensions; }
            set { m_preferences.ExcludeFilesWithExtensions = value; OnPropertyChanged("ExcludeFilesWithExtensions"); }
        }

        public List<string> FileExtensionsToExclude
        {
            get { return m_preferences.FileExtensionsToExclude; }
        }

        public DwfGenerateOption VisualizationAttachmentStatus
        {
            get { return m_preferences.VisualizationAttachmentStatus; }
            set { m_preferences.VisualizationAttachmentStatus = value; OnPropertyChanged("VisualizationAttachmentStatus"); }
        }

        public bool CreateVisualizationFileForAll
        {
            get { return m_preferences.CreateVisualizationFileForAll; }
            set { m_preferences.CreateVisualizationFileForAll = value; OnPropertyChanged("CreateVisualizationFileForAll"); }
        }

        /// <summary>
        /// Stores the space-separated extensions (each with its leading dot, as file extensions are
        /// compared); returns the message for the first one that is not an extension, storing none.
        /// </summary>
        public string SetFileExtensionsToExclude(string extensions)
        {
            // The input is split on single spaces with empties dropped, so ".rvt  .tmp" gives
            // [".rvt", ".tmp"]. An empty or all-space string gives an empty list, which passes the
            // loop and clears the stored list. A null argument throws.
            var list = extensions.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (string extension in list)
            {
                // Examples: "rvt" fails the dot test, "." fails the length test, and ".a/b" or
                // ".a:b" fails the character tests. One bad entry rejects the whole list, so
                // nothing is stored.
                if (extension.Length < 2 || extension[0] != '.' || extension.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || extension.IndexOf(':') >= 0)
                    return string.Format(Resources.Resources.InvalidSetOfFileExtensionsSpecifiedNear, extension);
            }
            m_preferences.FileExtensionsToExclude = list;
            OnPropertyChanged("FileExtensionsToExclude");
            // An empty string means success; callers tell success from failure by this value
            // alone.
            return string.Empty;
        }

        public List<FSCategory> GetAllFamilySearchCategories()
        {
            return ClassFactory.Resolve<IFamilySearcher>().GetCategories();
        }

        public List<FSFacetSet> GetSortedParametersForCategory(FSCategory category)
        {
            var helper = ClassFactory.Resolve<IFamilySearchHelper>();
            var clause = helper.BuildSearchClause(new List<FSSearchCondition> { helper.ConvertSearchCondition(category) }, false, true);
            // The facet sets are ordered by display name so the list comes out in the same order
            // on every call.
            return ClassFactory.Resolve<IFamilySearcher>().GetFacetSets(null, clause, null, false).OrderBy(f => f.PropDef.DisplayName).ToList();
        }

        public SortedSet<string> LoadFamilySearchCategoryFilterSettings()
        {
            return RequestWrapper.LoadFamilySearchCategoryFilterSettings();
        }

        public void SaveFamilySearchCategoryFilterSettings(SortedSet<string> settings)
        {
            RequestWrapper.SaveFamilySearchCategoryFilterSettings(settings);
        }

        public ParameterFilterSettings LoadFamilySearchParameterFilterSettings()
        {
            return RequestWrapper.LoadFamilySearchParameterFilterSettings();
        }

        public void SaveFamilySearchParameterFilterSettings(ParameterFilterSettings settings)
        {
            RequestWrapper.SaveFamilySearchParameterFilterSettings(settings);
        }

        public bool IsParameterShown(ParameterFilterSettings settings, FSCategory category, FSFacetSet parameter)
        {
            string id = parameter.PropDef.Id;
            // Example: id P is hidden globally and listed in Walls' shown list, so this test
            // passes. If P is also in Walls' hidden list, the next line still returns false.
            if (settings.GlobalHiddenParameters.Contains(id) && !Shown(settings, category).Contains(id))
                return false;
            return !Hidden(settings, category).Contains(id);
        }

        public void ShowParameter(ParameterFilterSettings settings, FSCategory category, FSFacetSet parameter)
        {
            string id = parameter.PropDef.Id;
            // The category hide is removed first. A shown override is added only when the global
            // list hides the id, and only once, so ids that are not hidden globally never collect
            // shown entries.
            Hidden(settings, category).Remove(id);
            if (settings.GlobalHiddenParameters.Contains(id) && !Shown(settings, category).Contains(id))
                Shown(settings, category).Add(id);
        }

        public void HideParameter(ParameterFilterSettings settings, FSCategory category, FSFacetSet parameter)
        {
            string id = parameter.PropDef.Id;
            Shown(settings, category).Remove(id);
            // Once the shown override is removed, a globally hidden id is hidden already, so only
            // ids that are not hidden globally get a per-category hidden entry.
            if (!settings.GlobalHiddenParameters.Contains(id) && !Hidden(settings, category).Contains(id))
                Hidden(settings, category).Add(id);
        }

        /// <summary> Shown in every category: not hidden globally nor for any category. </summary>
        public bool IsParameterShownGlobally(ParameterFilterSettings settings, FSFacetSet parameter)
        {
            string id = parameter.PropDef.Id;
            // One category's hidden entry is enough to make this false, even if every other
            // category shows the id.
            return !settings.GlobalHiddenParameters.Contains(id) && !settings.CategoryHiddenParameters.Values.Any(c => c.Contains(id));
        }

        /// <summary> Hidden globally; when strictly, also shown for no category. </summary>
        public bool IsParameterHiddenGlobally(ParameterFilterSettings settings, FSFacetSet parameter, bool strictly)
        {
            string id = parameter.PropDef.Id;
            // Example: P is hidden globally and Doors shows it; this returns true when strictly is
            // false and false when it is true.
            return settings.GlobalHiddenParameters.Contains(id) && !(strictly && settings.CategoryShownParameters.Values.Any(c => c.Contains(id)));
        }

        public void ShowParameterGlobally(ParameterFilterSettings settings, FSFacetSet parameter)
        {
            string id = parameter.PropDef.Id;
            // Shown overrides are left in place; they have no effect once the id is off the global
            // list, and hiding it globally clears them again.
            foreach (var hidden in settings.CategoryHiddenParameters.Values)
                hidden.Remove(id);
            settings.GlobalHiddenParameters.Remove(id);
        }

        public void HideParameterGlobally(ParameterFilterSettings settings, FSFacetSet parameter)
        {
            string id = parameter.PropDef.Id;
            // The per-category shown overrides are cleared so the global hide applies in every
            // category; per-category hidden entries stay.
            foreach (var shown in settings.CategoryShownParameters.Values)
                shown.Remove(id);
            if (!settings.GlobalHiddenParameters.Contains(id))
                settings.GlobalHiddenParameters.Add(id);
        }

        /// <summary> Shows every parameter again; the collections stay, as the dialog listens to them. </summary>
        public void RestoreAllParameterFilterSettings(ParameterFilterSettings settings)
        {
            // Clear empties the existing collections instead of replacing them, so anything bound
            // to them sees the change.
            foreach (var shown in settings.CategoryShownParameters.Values)
                shown.Clear();
            foreach (var hidden in settings.CategoryHiddenParameters.Values)
                hidden.Clear();
            settings.GlobalHiddenParameters.Clear();
        }

        private static ObservableCollectionEx<string> Shown(ParameterFilterSettings settings, FSCategory category)
        {
            // The indexer throws KeyNotFoundException when the settings have no entry for the
            // category's display name, so every category passed in must already be a key.
            return settings.CategoryShownParameters[category.DisplayName];
        }

        private static ObservableCollectionEx<string> Hidden(ParameterFilterSettings settings, FSCategory category)
        {
            return settings.CategoryHiddenParameters[category.DisplayName];
        }

        private void OnPropertyChanged(string name)
        {
            // When no handler is attached, nothing happens.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
