using System;
using System.Collections.Generic;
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

        /// <summary> Makes the menu the one shown for objects of the type (replacing an earlier one). </summary>
        public void CreateDefaultConfiguration(Type objectType, PopupMenu contextMenu)
        {
            m_menus[objectType] = contextMenu;
        }
    }
}
