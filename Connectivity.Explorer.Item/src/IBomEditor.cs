using System;
using System.Collections.Generic;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary> Tells the BOM view's listeners what an edit of the BOM changed. </summary>
    public delegate void DataChangedEventHandler(object sender, DataChangedEventArgs e);

    /// <summary> The edits the BOM commands make through the BOM view of the item being edited. </summary>
    public interface IBomEditor
    {
        void SetQuantity(List<ItemUIObject> selection, double qty);

        void DeleteItems(List<ItemUIObject> selectedObjects);

        void AssignComponentsToItem(List<ItemUIObject> targetUIObjects, ItemRevisionExplorerObject sourceItem);

        void ReassignItems(EditCreateForm form, List<ItemUIObject> originalItemUIObjects, ItemRevision replacementItem);
    }
}
