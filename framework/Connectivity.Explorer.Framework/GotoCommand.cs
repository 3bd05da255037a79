using DevExpress.XtraEditors.Repository;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The names last gone to with a go-to box, newest first. </summary>
    public interface RecentlyUsedNameList
    {
        void AddName(string recentlyusedName);

        string[] GetNames();
    }

    /// <summary>
    /// The go-to box of the tool bar: the user types or picks the name (number) of an object, the
    /// command finds the object and selects it in the list the main view shows, and keeps the name
    /// among the recent ones that the box offers.
    /// </summary>
    public abstract class GotoCommand : ExplorerCommand
    {
        private readonly RepositoryItemComboBox m_combo;

        protected GotoCommand(RepositoryItemComboBox combo)
        {
            m_combo = combo;
        }

        /// <summary> The hint the empty box shows. </summary>
        public string NullText
        {
            get { return m_combo.NullText; }
            set { m_combo.NullText = value; }
        }

        /// <summary> The name typed or picked in the box. </summary>
        public string Text { get; set; }

        protected abstract RecentlyUsedNameList GetRecentlyUsedNameList();

        /// <summary> The object of the name; null (after telling the user) when there is none. </summary>
        protected abstract IExplorerObject ResolveNamedObject(string objectName);

        /// <summary> Offers the names in the box. </summary>
        protected void LoadRecentlyUsed(string[] names)
        {
            m_combo.Items.Clear();
            if (names != null)
                foreach (string name in names)
                    m_combo.Items.Add(name);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            string name = Text == null ? null : Text.Trim();
            IExplorerObject found = ResolveNamedObject(name);
            if (found == null)
                return;
            RecentlyUsedNameList recent = GetRecentlyUsedNameList();
            recent.AddName(name);
            LoadRecentlyUsed(recent.GetNames());
            if (ExplorerApp.Application != null && ExplorerApp.Application.ExplorerForm != null && ExplorerApp.Application.ExplorerForm.ViewControl != null)
                ExplorerApp.Application.ExplorerForm.ViewControl.SetSelection(found);
        }
    }
}
