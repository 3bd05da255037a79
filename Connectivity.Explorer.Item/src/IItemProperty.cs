using Connectivity.Explorer.Item.ViewModel;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// A page of the item properties dialog (registered with TabManager under this type): it is
    /// filled from the item's view model, may hide itself, and writes its changes on OK.
    /// </summary>
    public interface IItemProperty
    {
        void InitializeControl(ViewModel.ItemProperties itemPropertiesViewModel);

        /// <summary>False keeps the page out of the dialog.</summary>
        bool Visible { get; }

        bool ValidateToDismiss { get; }

        /// <summary>Writes the page's changes; sets the flag when the item's file links changed.</summary>
        void UpdateInformation(ref bool isOk);
    }
}
