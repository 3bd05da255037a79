using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Models
{
    /// <summary> Why the picker navigates to an entity. </summary>
    public enum NavigationContext
    {
        New,
        FW_BROWSE_VAULT
    }

    /// <summary>
    /// The location of the entity picker's browser: navigating sets the entity shown (its children
    /// are listed) and tells the picker, which refreshes its list and buttons.
    /// </summary>
    public class BrowseVaultNavigationModel
    {
        public IEntity CurrentEntity { get; private set; }

        public event EventHandler<NavigatedEventArgs> Navigated;

        public void Navigate(IEntity entity, NavigationContext context)
        {
            CurrentEntity = entity;
            Navigated?.Invoke(this, new NavigatedEventArgs(entity, context));
        }

        public class NavigatedEventArgs : EventArgs
        {
            public NavigatedEventArgs(IEntity entity, NavigationContext context)
            {
                Entity = entity;
                Context = context;
            }

            public IEntity Entity { get; private set; }
            public NavigationContext Context { get; private set; }
        }
    }
}
