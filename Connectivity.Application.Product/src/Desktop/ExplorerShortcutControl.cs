/*
 * Lists the shortcut manager's shortcuts in a list box that fills the panel. When filter types are
 * given, it keeps only shortcuts whose object, or else node, is assignable to one of those types.
 * The list is rebuilt in the constructor and on each ShortcutsChanged event until Dispose unhooks
 * the handler. Double-clicking an entry calls Select on it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Shortcut = Connectivity.Explorer.Framework.ShortcutMgr.Shortcut;

namespace Connectivity.Explorer.Desktop
{
    /// <summary>
    /// A navigation-pane panel listing the user's shortcuts (ExplorerApp.ShortcutMgr), limited to
    /// those whose object is of the given types (all of them without types); a double click shows one.
    /// </summary>
    public class ExplorerShortcutControl : UserControl, IExplorerControl
    {
        /// <summary>
        /// Null or empty turns filtering off; only the first entry decides whether filtering is on.
        /// </summary>
        private readonly Type[] m_types;
        /// <summary>
        /// DisplayMember makes each item show its Name property.
        /// </summary>
        private readonly ListBox m_list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public ExplorerShortcutControl()
            : this((Type[])null)
        {
        }

        public ExplorerShortcutControl(Type type)
            : this(new Type[] { type })
        {
        }

        public ExplorerShortcutControl(Type[] types)
        {
            m_types = types;
            Controls.Add(m_list);
            m_list.DoubleClick += (sender, e) =>
            {
                Shortcut shortcut = m_list.SelectedItem as Shortcut;
                if (shortcut != null)
                    shortcut.Select(null, false);
            };
            // Dispose removes this handler; otherwise the manager would keep refreshing a disposed
            // control.
            ExplorerApp.ShortcutMgr.ShortcutsChanged += OnShortcutsChanged;
            Refresh();
        }

        private void OnShortcutsChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ExplorerApp.ShortcutMgr.ShortcutsChanged -= OnShortcutsChanged;
            base.Dispose(disposing);
        }

        /// <summary> The object type the panel lists; null when it lists every shortcut. </summary>
        public Type NavigationType
        {
            get { return m_types == null || m_types.Length == 0 ? null : m_types[0]; }
        }

        /// <summary> Whether objects of the type (or a type derived from a listed one) are listed. </summary>
        public bool ContainsType(Type type)
        {
            // With types { typeof(Control) }, a Button passes because IsAssignableFrom accepts
            // derived types.
            return m_types != null && type != null && m_types.Any(t => t.IsAssignableFrom(type));
        }

        private bool Lists(Shortcut shortcut)
        {
            if (NavigationType == null)
                return true;
            // The node is used only when the object is null; the cast to object lets ?? join the
            // two members.
            object explorerObject = (object)shortcut.Object ?? shortcut.Node;
            return explorerObject != null && ContainsType(explorerObject.GetType());
        }

        public override void Refresh()
        {
            // Clearing also drops the current selection before the list is refilled in the
            // manager's order.
            m_list.Items.Clear();
            foreach (Shortcut shortcut in ExplorerApp.ShortcutMgr.Shortcuts.Where(Lists))
                m_list.Items.Add(shortcut);
            base.Refresh();
        }

        public void Activate(IExplorerObject activatedObject)
        {
        }

        public void Deactivate()
        {
        }

        public ExplorerSelectionSet SelectionSet
        {
            get { return null; }
        }

        public Control Control
        {
            get { return this; }
        }

        public ISelectionProvider SelectionProvider
        {
            get { return null; }
        }

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback = null)
        {
            // Nothing is ever selected here, so the callback is told false.
            if (callback != null)
                callback(false);
        }

        public ICustomizer Customizer
        {
            get { return null; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return null; }
        }
    }
}
