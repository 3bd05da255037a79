/*
 * Opens the item properties dialog for the first selected object, which may be an item revision
 * explorer object or an ItemUIObject wrapping one. After the dialog closes with OK, it clears the
 * property cache and then refreshes the navigation control so the edits are shown.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;

namespace Connectivity.Explorer.Item.Services
{
    //Item Command Service
    public class ItemPropertiesCommandService : IPropertiesCommandService
    {
        #region IExplorerCommandService Implementation...
        public void OnExecute(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            // Only the first selected object is used, and indexing it requires a non-empty
            // selection.
            ItemRevisionExplorerObject objectToShow = selectionSet.Objects[0] as ItemRevisionExplorerObject;

            if (objectToShow == null && selectionSet.Objects[0] is ItemUIObject)
                objectToShow = (selectionSet.Objects[0] as ItemUIObject).ItemRevision;

            if (objectToShow != null)
            {
                using (ItemPropertiesForm itemProperty = new ItemPropertiesForm(new ViewModel.ItemProperties(objectToShow.ItemRevision)))
                {
                    // Security editing is turned off in the dialog while an edit-mode dialog is
                    // already open.
                    if (EditCreateForm.EditModeDialogExists)
                        itemProperty.SecurityEnabled = false;

                    if (itemProperty.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The cache is cleared before the refresh so that the control reloads the
                        // new values.
                        FoundationRequestWrapper.ClearPropertyCache();
                        ExplorerApp.Application.ExplorerForm.NavigationControl.RefreshControl();
                    }
                }
            }
        }

        #endregion
    }
}
