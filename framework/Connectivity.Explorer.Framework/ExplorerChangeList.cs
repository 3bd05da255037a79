using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// What a command changed: the objects it added, removed and updated, collected while it runs
    /// so the explorer's views can follow once it is done.
    /// </summary>
    public class ExplorerChangeList
    {
        public class AddContext
        {
            public AddContext(IExplorerObject obj, IExplorerObject parent)
            {
                Object = obj;
                Parent = parent;
            }

            public IExplorerObject Object { get; private set; }

            /// <summary>The container the object was added to; null when it has none in the views.</summary>
            public IExplorerObject Parent { get; private set; }
        }

        public class RemoveContext
        {
            public RemoveContext(IExplorerObject obj, object parent)
            {
                Object = obj;
                Parent = parent;
            }

            public IExplorerObject Object { get; private set; }

            public object Parent { get; private set; }
        }

        public class UpdateContext
        {
            public UpdateContext(IExplorerObject obj, IExplorerObject oldObject, bool refresh)
            {
                Object = obj;
                OldObject = oldObject;
                Refresh = refresh;
            }

            public IExplorerObject Object { get; private set; }

            /// <summary>The object the views show now, when the update replaces it; null for an update in place.</summary>
            public IExplorerObject OldObject { get; private set; }

            /// <summary>Whether the views reload what they show of the object.</summary>
            public bool Refresh { get; private set; }
        }

        private readonly List<AddContext> m_additions = new List<AddContext>();
        private readonly List<RemoveContext> m_removals = new List<RemoveContext>();
        private readonly List<UpdateContext> m_updates = new List<UpdateContext>();

        public IEnumerable<AddContext> Additions { get { return m_additions; } }
        public IEnumerable<RemoveContext> Removals { get { return m_removals; } }
        public IList<UpdateContext> Updates { get { return m_updates; } }

        /// <summary> Whether any addition, removal or update was reported. </summary>
        public bool HasChanges { get { return m_additions.Count + m_removals.Count + m_updates.Count > 0; } }

        public void OnAddition(IExplorerObject obj, IExplorerObject parent)
        {
            m_additions.Add(new AddContext(obj, parent));
        }

        public void OnRemoval(IExplorerObject obj)
        {
            OnRemoval(obj, null);
        }

        public void OnRemoval(IExplorerObject obj, object parent)
        {
            m_removals.Add(new RemoveContext(obj, parent));
        }

        public void OnUpdate(IExplorerObject obj, bool refresh)
        {
            OnUpdate(obj, null, refresh);
        }

        public void OnUpdate(IExplorerObject obj, IExplorerObject oldObject, bool refresh)
        {
            m_updates.Add(new UpdateContext(obj, oldObject, refresh));
        }
    }

    public partial class ExplorerCommandContext
    {
        private ExplorerChangeList m_changeList;

        /// <summary>The changes the running command reports, for the views to follow.</summary>
        public ExplorerChangeList ChangeList
        {
            get { return m_changeList ?? (m_changeList = new ExplorerChangeList()); }
        }

        /// <summary> Tells the views of the changes the command reported (once: the list starts empty again). </summary>
        internal void PublishChanges()
        {
            ExplorerChangeList changes = m_changeList;
            m_changeList = null;
            if (changes != null && changes.HasChanges && ExplorerApp.Application != null)
                ExplorerApp.Application.OnDataChange(changes);
        }
    }
}
