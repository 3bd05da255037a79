using System;
using System.Collections.Generic;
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

        /// <summary> The entity whose children are listed (the same as CurrentEntity). </summary>
        public IEntity Parent { get { return CurrentEntity; } }

        /// <summary> Raised after every navigation. </summary>
        public event EventHandler ParentChanged;

        /// <summary> Raised when a menu sets the picker's selection. </summary>
        public event EventHandler<SelectionSetEventArgs> SelectedContentSet;

        public void Navigate(IEntity entity, NavigationContext context)
        {
            CurrentEntity = entity;
            Navigated?.Invoke(this, new NavigatedEventArgs(entity, context));
            ParentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary> Sets the picker's selection to the entities (none clears it). </summary>
        public void SetSelectedContent(object source, IEnumerable<IEntity> contents)
        {
            SelectedContentSet?.Invoke(this, new SelectionSetEventArgs(contents));
        }

        public class SelectionSetEventArgs : EventArgs
        {
            public SelectionSetEventArgs(IEnumerable<IEntity> contents)
            {
                Contents = contents;
            }

            public IEnumerable<IEntity> Contents { get; private set; }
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
