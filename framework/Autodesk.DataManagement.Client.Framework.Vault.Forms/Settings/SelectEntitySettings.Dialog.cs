using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    /// <summary> What the entity picker shows and how (Library.SelectEntity). </summary>
    public partial class SelectEntitySettings
    {
        public string DialogCaption { get; set; }
        public string PersistenceKey { get; set; }
        public string HelpContext { get; set; }
        public bool MultipleSelect { get; set; }
        public bool ShowHiddenChildren { get; set; }

        /// <summary> The entity classes (such as "FILE") that may be chosen; others are only browsed. </summary>
        public List<string> ActionableEntityClassIds { get; } = new List<string>();

        /// <summary> Where browsing starts; the vault's root when null. </summary>
        public Folder InitialBrowseLocation { get; set; }

        public bool ShowRevisions { get; private set; }
        public bool ShowFloatingLatestRevision { get; private set; }
        public bool ShowReleaseBiasedOption { get; private set; }

        public void ConfigureRevisions(bool showRevisions, bool showFloatingLatestRevision, bool showReleaseBiasedOption)
        {
            ShowRevisions = showRevisions;
            ShowFloatingLatestRevision = showFloatingLatestRevision;
            ShowReleaseBiasedOption = showReleaseBiasedOption;
        }

        public List<EntityFilter> Filters { get; private set; } = new List<EntityFilter>();
        public EntityFilter SelectedFilter { get; private set; }

        /// <summary> The filters of the picker's filter list (a null list: none) and the one shown first. </summary>
        public void ConfigureFilters(string label, List<EntityFilter> filters, EntityFilter selectedFilter)
        {
            Filters = filters ?? new List<EntityFilter>();
            SelectedFilter = selectedFilter;
        }

        public string ActionButtonLabel { get; private set; }
        public List<ActionButtonOption> ActionButtonOptions { get; private set; } = new List<ActionButtonOption>();

        public void ConfigureActionButtons(string label, List<ActionButtonOption> options)
        {
            ActionButtonLabel = label;
            ActionButtonOptions = options ?? new List<ActionButtonOption>();
        }

        public ISelectEntityExtensionControl SidebarControl { get; private set; }
        public ISelectEntityExtensionControl ButtonBarControl { get; private set; }

        public void SetSidebarControl(ISelectEntityExtensionControl control)
        {
            SidebarControl = control;
        }

        public void SetButtonBarControl(ISelectEntityExtensionControl control)
        {
            ButtonBarControl = control;
        }

        public ExtensibilityOptions OptionsExtensibility { get; } = new ExtensibilityOptions();

        /// <summary> The program's hooks into the picker. </summary>
        public class ExtensibilityOptions
        {
            /// <summary> Runs the search typed in the picker: the entities found for the text. </summary>
            public Func<string, IEnumerable<IEntity>> DoSearch { get; set; }

            /// <summary> Adds items to the context menu of a listed entity. </summary>
            public Action<object, GetContextMenuArgs> GetContextMenu { get; set; }

            /// <summary> The list's columns for the entity whose children are listed. </summary>
            public Func<IEntity, Controls.VaultBrowserControl.Configuration> GetGridConfiguration { get; set; }
        }
    }

    /// <summary> The entity a context menu opens on, and the items the program adds to it. </summary>
    public class GetContextMenuArgs : EventArgs
    {
        public GetContextMenuArgs(IEntity clickedEntity)
        {
            ClickedEntity = clickedEntity;
        }

        public IEntity ClickedEntity { get; private set; }
        public List<MenuItem> MenuContents { get; } = new List<MenuItem>();
    }
}
