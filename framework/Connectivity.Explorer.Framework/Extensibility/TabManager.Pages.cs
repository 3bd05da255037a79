using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The tab pages registered per shown type (File, Folder, ItemRevision, ChangeOrder, ...), in tab order. </summary>
    public static partial class TabManager
    {
        private static readonly Dictionary<Type, List<TabPageDescription>> s_pages = new Dictionary<Type, List<TabPageDescription>>();

        private static List<TabPageDescription> Pages(Type type)
        {
            List<TabPageDescription> pages;
            if (!s_pages.TryGetValue(type, out pages))
            {
                pages = new List<TabPageDescription>();
                s_pages[type] = pages;
            }
            return pages;
        }

        /// <summary> The pages of the type, in order (a copy; empty when none). </summary>
        public static List<TabPageDescription> GetTabPages(Type type)
        {
            return new List<TabPageDescription>(Pages(type));
        }

        public static void AddPage(Type type, TabPageDescription page)
        {
            Pages(type).Add(page);
        }

        public static void InsertPage(Type type, TabPageDescription page, int index)
        {
            List<TabPageDescription> pages = Pages(type);
            pages.Insert(Math.Max(0, Math.Min(index, pages.Count)), page);
        }

        public static void RemovePage(Type type, TabPageDescription page)
        {
            Pages(type).Remove(page);
        }

        /// <summary> Puts the new page in the old one's place; nothing happens when the old one is not registered. </summary>
        public static void ReplacePage(Type type, TabPageDescription oldPage, TabPageDescription newPage)
        {
            List<TabPageDescription> pages = Pages(type);
            int index = pages.IndexOf(oldPage);
            if (index >= 0)
                pages[index] = newPage;
        }

        /// <summary> Registers a detail pane that takes extension tabs, under its host name. </summary>
        public static void AddHost(ICommandExtensionTabHost host)
        {
            s_tabHosts[host.HostName] = host;
        }
    }
}
