/*
 * Holds the picker's current selection for extension controls and raises SelectedEntitiesChanged
 * each time the selection is set; NavigationModel is created once with the view model and never
 * replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.ViewModels
{
    /// <summary> The entity picker's selection as its extension controls see it. </summary>
    public class SelectEntityExtensionViewModel
    {
        /// <summary>
        /// Starts empty, so SelectedEntities never returns null.
        /// </summary>
        private IEntity[] m_selectedEntities = new IEntity[0];

        /// <summary> The picker's browser location. </summary>
        public Models.BrowseVaultNavigationModel NavigationModel { get; } = new Models.BrowseVaultNavigationModel();

        public IEnumerable<IEntity> SelectedEntities
        {
            get { return m_selectedEntities; }
            set
            {
                // The value is copied into a new array, so null becomes an empty selection and
                // later changes to the caller's sequence do not show here.
                m_selectedEntities = (value ?? Enumerable.Empty<IEntity>()).ToArray();
                SelectedEntitiesChanged?.Invoke(this, new SelectionChangedEventArgs(m_selectedEntities));
            }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectedEntitiesChanged;
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IEnumerable<IEntity> selectedEntities)
        {
            SelectedEntities = selectedEntities;
        }

        public IEnumerable<IEntity> SelectedEntities { get; private set; }
    }
}
