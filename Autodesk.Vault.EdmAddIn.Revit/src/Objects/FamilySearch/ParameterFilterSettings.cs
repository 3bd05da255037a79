/*
 * Holds the parameter names hidden for all categories and the names shown or hidden per category,
 * as a data contract so the three collections can be serialized.
 */
using Autodesk.Vault.EdmAddIn.Revit.ViewModels;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch
{
    [DataContract]
    public class ParameterFilterSettings
    {
        public ParameterFilterSettings()
        {
            // All three collections start empty rather than null when an instance is constructed.
            GlobalHiddenParameters = new ObservableCollectionEx<string>();
            // Both dictionaries map a category string to its collection of parameter names.
            CategoryShownParameters = new Dictionary<string, ObservableCollectionEx<string>>();
            CategoryHiddenParameters = new Dictionary<string, ObservableCollectionEx<string>>();
        }

        [DataMember]
        public ObservableCollectionEx<string> GlobalHiddenParameters { get; set; }
        [DataMember]
        public Dictionary<string, ObservableCollectionEx<string>> CategoryShownParameters { get; set; }
        [DataMember]
        public Dictionary<string, ObservableCollectionEx<string>> CategoryHiddenParameters { get; set; }
    }
}
