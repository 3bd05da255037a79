using System.Collections.ObjectModel;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels
{
    /// <summary> The collection of the add-in's stored settings lists (family-search parameter filters). </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
    }
}
