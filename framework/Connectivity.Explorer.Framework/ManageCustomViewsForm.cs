using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Manages the user's custom views of a view-style group: a new view (named in the text box,
    /// with the layout of the grid's current view), renaming and deleting. ChangedViewStyles
    /// tells which views were added, changed or deleted; LastNewStyle is the view made last.
    /// </summary>
    public class ManageCustomViewsForm : XtraExplorerDialog
    {
        private readonly ViewStyleManager.ViewStyleGroup m_group;
        private readonly ListBox m_views = new ListBox();
        private readonly TextBox m_name = new TextBox();

        public ManageCustomViewsForm(ViewStyleManager.ViewStyleGroup group)
        {
            m_group = group;
            ChangedViewStyles = new Hashtable();
            Text = "Manage Custom Views";
            ClientSize = new Size(360, 260);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;

            m_views.SetBounds(8, 8, 250, 210);
            m_views.SelectedIndexChanged += (s, e) => m_name.Text = m_views.SelectedItem == null ? string.Empty : m_views.SelectedItem.ToString();
            m_name.SetBounds(8, 228, 250, 22);
            Button add = new Button { Text = "New", Bounds = new Rectangle(268, 8, 84, 25) };
            Button rename = new Button { Text = "Rename", Bounds = new Rectangle(268, 40, 84, 25) };
            Button delete = new Button { Text = "Delete", Bounds = new Rectangle(268, 72, 84, 25) };
            Button close = new Button { Text = "Close", DialogResult = DialogResult.OK, Bounds = new Rectangle(268, 226, 84, 25) };
            add.Click += (s, e) => AddView(m_name.Text);
            rename.Click += (s, e) => RenameView(m_views.SelectedItem as ViewStyleManager.ViewStyleDefinition, m_name.Text);
            delete.Click += (s, e) => DeleteView(m_views.SelectedItem as ViewStyleManager.ViewStyleDefinition);
            Controls.AddRange(new Control[] { m_views, m_name, add, rename, delete, close });
            AcceptButton = close;
            CancelButton = close;
            FillViews();
        }

        /// <summary> The customizer of the grid whose current view a new view copies. </summary>
        public ICustomizer Customizer { get; set; }

        /// <summary> Each view that changed, mapped to its ChangeViewType. </summary>
        public Hashtable ChangedViewStyles { get; private set; }

        /// <summary> The view made last; null when none was made. </summary>
        public ViewStyleManager.ViewStyleDefinition LastNewStyle { get; private set; }

        /// <summary> Whether any view was added, renamed or deleted. </summary>
        public bool Dirty { get; private set; }

        /// <summary> Adds a view of the name, keeping the layout of the grid's current view under its context; false when the name is empty or taken. </summary>
        public bool AddView(string name)
        {
            name = (name ?? string.Empty).Trim();
            if (m_group == null || name.Length == 0 || m_group.Styles.Concat(m_group.StockStyles).Any(v => v.DisplayName == name))
                return false;
            string baseContext = m_group.TypeName ?? "View";
            ViewStyleManager.ViewStyleDefinition view = new ViewStyleManager.ViewStyleDefinition { ContextName = baseContext + "." + name, DisplayName = name };
            if (Customizer != null && Customizer.State != null)
                GridState.Copy(view.ContextName, Customizer.State);
            m_group.Styles.Add(view);
            ChangedViewStyles[view] = ChangeViewType.Added;
            LastNewStyle = view;
            Dirty = true;
            FillViews();
            return true;
        }

        public bool RenameView(ViewStyleManager.ViewStyleDefinition view, string name)
        {
            name = (name ?? string.Empty).Trim();
            if (view == null || name.Length == 0 || !m_group.Styles.Contains(view))
                return false;
            view.DisplayName = name;
            if (!ChangedViewStyles.ContainsKey(view))
                ChangedViewStyles[view] = ChangeViewType.Changed;
            Dirty = true;
            FillViews();
            return true;
        }

        public bool DeleteView(ViewStyleManager.ViewStyleDefinition view)
        {
            if (view == null || !m_group.Styles.Remove(view))
                return false;
            if (ReferenceEquals(m_group.DefaultStyle, view))
                m_group.DefaultStyle = null;
            if (ReferenceEquals(LastNewStyle, view))
                LastNewStyle = null;
            ChangedViewStyles[view] = ChangeViewType.Deleted;
            Dirty = true;
            FillViews();
            return true;
        }

        private void FillViews()
        {
            m_views.Items.Clear();
            if (m_group != null)
                m_views.Items.AddRange(m_group.Styles.Cast<object>().ToArray());
        }
    }
}
