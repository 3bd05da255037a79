using System;
using System.Collections;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary> How a view style changed (a key of ViewStyleChangedEventArgs.ChangedViewStyles). </summary>
    public enum ChangeViewType
    {
        Added,
        Changed,
        Deleted
    }

    /// <summary>
    /// The view styles of the explorer's grids and trees: per shown object type a group of stock
    /// and custom styles with a default, the group of the active view, and the style chosen per
    /// location.
    /// </summary>
    public class ViewStyleManager
    {
        /// <summary> One view: the customizer context whose columns it shows, and its display name. </summary>
        public class ViewStyleDefinition
        {
            public string ContextName { get; set; }

            public string DisplayName { get; set; }

            public override string ToString()
            {
                return DisplayName ?? ContextName;
            }
        }

        /// <summary> The views of one shown type: the stock ones, the user's own, and the default. </summary>
        public class ViewStyleGroup
        {
            public ViewStyleGroup(Type type)
            {
                Type = type;
                StockStyles = new List<ViewStyleDefinition>();
                Styles = new List<ViewStyleDefinition>();
            }

            public Type Type { get; private set; }

            /// <summary> The full name of the shown type. </summary>
            public string TypeName
            {
                get { return Type == null ? null : Type.FullName; }
            }

            public List<ViewStyleDefinition> StockStyles { get; private set; }

            /// <summary> The user's custom views. </summary>
            public List<ViewStyleDefinition> Styles { get; private set; }

            public ViewStyleDefinition DefaultStyle { get; set; }
        }

        private readonly Dictionary<Type, ViewStyleGroup> m_groups = new Dictionary<Type, ViewStyleGroup>();
        private readonly Dictionary<string, ViewStyleDefinition> m_locationStyles = new Dictionary<string, ViewStyleDefinition>(StringComparer.OrdinalIgnoreCase);

        /// <summary> The group of the view shown now; null before one is chosen. </summary>
        public ViewStyleGroup ActiveGroup { get; set; }

        /// <summary> The type's group, or null when it has none. </summary>
        public ViewStyleGroup GetGroup(Type type)
        {
            return GetGroup(type, false, null);
        }

        /// <summary> The type's group; with create, a new group (taking the given default) when it has none. </summary>
        public ViewStyleGroup GetGroup(Type type, bool create, ViewStyleDefinition defaultStyle)
        {
            ViewStyleGroup group;
            if (!m_groups.TryGetValue(type, out group) && create)
            {
                group = new ViewStyleGroup(type) { DefaultStyle = defaultStyle };
                m_groups[type] = group;
            }
            return group;
        }

        /// <summary> The style chosen for the location (its URI), or null. </summary>
        public ViewStyleDefinition GetLocationStyle(string uri)
        {
            ViewStyleDefinition style;
            return uri != null && m_locationStyles.TryGetValue(uri, out style) ? style : null;
        }

        public void SetLocationStyle(string uri, ViewStyleDefinition style)
        {
            if (style == null)
                m_locationStyles.Remove(uri);
            else
                m_locationStyles[uri] = style;
        }
    }

    /// <summary> The view styles that changed: ChangedViewStyles maps each ViewStyleDefinition to its ChangeViewType. </summary>
    public class ViewStyleChangedEventArgs : EventArgs
    {
        public ViewStyleChangedEventArgs()
            : this(new Hashtable())
        {
        }

        public ViewStyleChangedEventArgs(Hashtable changedViewStyles)
        {
            ChangedViewStyles = changedViewStyles ?? new Hashtable();
        }

        public Hashtable ChangedViewStyles { get; private set; }

        /// <summary> The view styles that changed. </summary>
        public ArrayList ChangedViews
        {
            get { return new ArrayList(ChangedViewStyles.Keys); }
        }

        public void AddChangedView(ViewStyleManager.ViewStyleDefinition style, ChangeViewType changeType)
        {
            ChangedViewStyles[style] = changeType;
        }
    }

    public abstract partial class ExplorerApp
    {
        private static readonly ViewStyleManager s_viewStyleManager = new ViewStyleManager();

        /// <summary> The explorer's view styles. </summary>
        public static ViewStyleManager ViewStyleManager
        {
            get { return s_viewStyleManager; }
        }
    }

    public partial class ExplorerForm
    {
        /// <summary> Raised when the view styles of the shown view change. </summary>
        public event EventHandler<ViewStyleChangedEventArgs> ViewStyleChanged;

        public void OnViewStyleChanged(ViewStyleChangedEventArgs e)
        {
            ViewStyleChanged?.Invoke(this, e);
        }
    }
}
