using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTab;

namespace Connectivity.Explorer.Admin
{
    /// <summary> The tabs of the administration dialog; the application and plug-ins register their page types with TabManager. </summary>
    public partial class AdminToolTabControl : XtraTabControl
    {
        public static class TabManager
        {
            private static readonly List<Type> s_tabs = new List<Type>();

            /// <summary> The registered page types, in order. </summary>
            public static IList<Type> Tabs
            {
                get { return s_tabs.AsReadOnly(); }
            }

            public static void RegisterAdminTab(Type tabType)
            {
                if (!s_tabs.Contains(tabType))
                    s_tabs.Add(tabType);
            }

            /// <summary> Registers each Type of the list; a null list registers nothing. </summary>
            public static void RegisterAdminTabs(ArrayList tabTypes)
            {
                if (tabTypes == null)
                    return;
                foreach (Type tabType in tabTypes)
                    RegisterAdminTab(tabType);
            }
        }
    }
}
