using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// What the explorer's grid and tree drivers share: the layout (customizer) and the property
    /// provider that fills the cells, the selection set they keep up to date, the command
    /// settings, and the "populate complete" notice after each Apply.
    /// </summary>
    public partial class BaseDriver
    {
        private CommandProviderSet m_defaultProviderSet;
        private int m_selectionLocks;
        private bool m_selectionHeldBack;

        public DevExpressCustomizer Customizer { get; protected set; }

        public ExplorerSelectionSet SelectionSet { get; set; }

        /// <summary> Whether a right-click shows the context menu registered for the selected object's type. </summary>
        public bool EnableExplorerObjectMenus { get; set; } = true;

        /// <summary>
        /// On a right-click on the control, shows the context menu that the plug-ins registered for the type of the selected
        /// objects (all of one type). Its commands act, as on the tool bars, on the selection of the active control that holds
        /// the control (a dialog's or pane's own object, such as the change order whose comment was clicked), else on the driver's.
        /// </summary>
        protected void ShowExplorerObjectMenu(System.Windows.Forms.Control control, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right || !EnableExplorerObjectMenus || SelectionSet == null || Connectivity.Common.CommonApp.Instance == null)
                return;
            IExplorerObject selected = SelectionSet.Objects.Count > 0 && SelectionSet.IsHomogenous() ? SelectionSet.Objects[0] as IExplorerObject : null;
            IList<ExplorerContextMenu> menus = selected == null ? null
                : Connectivity.Common.CommonApp.Instance.ContextManager.GetDefaultConfiguration<ExplorerContextMenu>(selected.GetType());
            ExplorerCommandContext current = ExplorerCommandContext.Current();
            bool held = current.ActiveControl != null && current.ActiveControl.Control != null && current.ActiveControl.Control.Contains(control);
            if (menus != null && menus.Count > 0)
                menus[0].ShowPopup(System.Windows.Forms.Cursor.Position, held ? current.CurrentSelectionSet : SelectionSet, selected);
        }

        public bool ExecuteDefaultCommandOnDblClk { get; set; } = true;

        public bool UpdateDockedPropertiesGrid { get; set; }

        /// <summary> The tooltip shown over the control's cells; null for none. </summary>
        public string ToolTip { get; set; }

        /// <summary> The compare difference highlighted; -1 for none. </summary>
        public int DiffIndex { get; set; } = -1;

        public string EmptyGridMessage { get; set; }

        public CommandProviderSet DefaultProviderSet
        {
            get
            {
                if (m_defaultProviderSet == null)
                    m_defaultProviderSet = new CommandProviderSet();
                return m_defaultProviderSet;
            }
        }

        public PropertyProvider PropertyProvider
        {
            get { return Customizer != null ? Customizer.PropertyProvider : null; }
        }

        public event EventHandler PopulateComplete;

        /// <summary> Sets the provider that names the columns and fills the cells, and optionally the layout's context; with resetColumns a grid starts afresh, without the objects added before. </summary>
        public void SetContext(PropertyProvider provider, string context, bool resetColumns)
        {
            if (resetColumns)
                OnContextReset();
            Customizer.PropertyProvider = provider;
            if (context != null)
                Customizer.Context = context;
            if (resetColumns || Customizer.State.Columns.Count == 0)
                EnsureColumns(provider);
        }

        /// <summary> Gives an empty layout the provider's properties as its columns. </summary>
        private void EnsureColumns(PropertyProvider provider)
        {
            if (provider == null || Customizer.State.Columns.Count > 0)
                return;
            foreach (PropertyDefinition definition in provider.Definitions.Values)
                Customizer.State.Columns.Add(new GridState.GridColumnData(definition.SystemName));
        }

        /// <summary> While locked, changes of the control's selection are not passed on; the last unlock passes on the selection that such a change left. </summary>
        public void LockSelection()
        {
            m_selectionLocks++;
        }

        public void UnlockSelection()
        {
            if (m_selectionLocks > 0)
                m_selectionLocks--;
            if (m_selectionLocks == 0 && m_selectionHeldBack)
            {
                m_selectionHeldBack = false;
                OnSelectionReleased();
            }
        }

        /// <summary> Whether changes of the selection are held back (one asked about while locked is passed on at the last unlock). </summary>
        protected bool SelectionLocked
        {
            get
            {
                if (m_selectionLocks > 0)
                    m_selectionHeldBack = true;
                return m_selectionLocks > 0;
            }
        }

        /// <summary> Called as SetContext resets the columns, before the new provider is set. </summary>
        protected virtual void OnContextReset()
        {
        }

        /// <summary> Passes on the control's selection after changes of it were held back. </summary>
        protected virtual void OnSelectionReleased()
        {
        }

        /// <summary> Puts the objects selected in the control into the selection set. </summary>
        protected void UpdateSelectionSet(IEnumerable<IExplorerObject> selected)
        {
            ExplorerSelectionContainer container = SelectionSet as ExplorerSelectionContainer;
            if (container == null)
                return;
            container.Clear();
            IExplorerObject[] objects = selected.Where(o => o != null).ToArray();
            for (int i = 0; i < objects.Length; i++)
                container.Add(objects[i], i == 0);
        }

        /// <summary> The cell values of the objects, by property system name, from the provider. </summary>
        protected PropertyProvider.PropertyRetrievalValues GetValues(IEnumerable<IExplorerObject> objects)
        {
            PropertyProvider provider = PropertyProvider;
            if (provider == null)
                return null;
            List<PropertyDefinition> definitions = new List<PropertyDefinition>();
            foreach (GridState.GridColumnData column in Customizer.State.Columns)
            {
                PropertyDefinition definition = provider.Definitions[column.PropertyKey];
                if (definition != null)
                    definitions.Add(definition);
            }
            return provider.GetPropertyValues(new PropertyProvider.PropertyRetrievalArguments(objects, definitions));
        }

        protected void OnPopulateComplete()
        {
            if (PopulateComplete != null)
                PopulateComplete(this, EventArgs.Empty);
        }
    }
}
