using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;

namespace Connectivity.Common
{
    public abstract partial class ApplicationClass
    {
        private readonly ContextManager m_contextManager = new ContextManager();

        /// <summary> The context menus of the object types, which the plug-ins register. </summary>
        public ContextManager ContextManager
        {
            get { return m_contextManager; }
        }
    }

    /// <summary> The default context menu of each type of shown object. </summary>
    public class ContextManager
    {
        private readonly Dictionary<Type, PopupMenu> m_menus = new Dictionary<Type, PopupMenu>();
        private readonly Dictionary<Type, List<PopupMenu>> m_menuLists = new Dictionary<Type, List<PopupMenu>>();

        /// <summary> Makes the menu the one shown for objects of the type (replacing an earlier one). </summary>
        public void CreateDefaultConfiguration(Type objectType, PopupMenu contextMenu)
        {
            m_menus[objectType] = contextMenu;
        }

        /// <summary> Makes the menus the ones shown for objects of the type (replacing earlier ones). </summary>
        public void CreateDefaultConfiguration<T>(Type objectType, T[] contextMenus) where T : PopupMenu
        {
            m_menus[objectType] = contextMenus.Length > 0 ? contextMenus[0] : null;
            m_menuLists[objectType] = new List<PopupMenu>(contextMenus);
        }

        /// <summary> The menus made the default for the type (null when none were). </summary>
        public IList<T> GetDefaultConfiguration<T>(Type objectType) where T : PopupMenu
        {
            List<PopupMenu> menus;
            if (!m_menuLists.TryGetValue(objectType, out menus))
            {
                PopupMenu menu;
                if (!m_menus.TryGetValue(objectType, out menu))
                    return null;
                menus = new List<PopupMenu> { menu };
            }
            return menus.OfType<T>().ToList();
        }
    }
}
