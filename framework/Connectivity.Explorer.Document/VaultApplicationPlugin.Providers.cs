using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Common;
using Connectivity.Explorer.Document.Services;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    public partial class VaultApplicationPlugin
    {
        /// <summary>
        /// The services through which the plug-ins loaded after this one (the document features)
        /// hand their providers to the explorer: history and version-slider filters, rename, move,
        /// update-view and view-tab providers, relationship-grid columns, the attachment command.
        /// </summary>
        private static void RegisterProviderServices()
        {
            ApplicationServices services = CommonApp.Instance == null ? null : CommonApp.Instance.Services;
            if (services == null)
                return;
            if (services.Get<IHistoryPanelProviderService>() == null)
                services.Add<IHistoryPanelProviderService>(new HistoryPanelProviderService());
            if (services.Get<IVersionSliderProviderService>() == null)
                services.Add<IVersionSliderProviderService>(new VersionSliderProviderService());
            if (services.Get<IRenameProviderService>() == null)
                services.Add<IRenameProviderService>(new RenameProviderService());
            if (services.Get<IMoveProviderService>() == null)
                services.Add<IMoveProviderService>(new MoveProviderService());
            if (services.Get<IUpdateViewProviderService>() == null)
                services.Add<IUpdateViewProviderService>(new UpdateViewProviderService());
            if (services.Get<IViewTabProviderService>() == null)
                services.Add<IViewTabProviderService>(new ViewTabProviderService());
            if (services.Get<IRelationshipGridProviderService>() == null)
                services.Add<IRelationshipGridProviderService>(new RelationshipGridProviderService());
            if (services.Get<IAttachmentProviderService>() == null)
                services.Add<IAttachmentProviderService>(new AttachmentProviderService());
        }

        /// <summary>
        /// The file tabs, registered before the plug-ins loaded after this one are constructed:
        /// the document features replace the uses and where-used tabs in their constructor.
        /// </summary>
        static VaultApplicationPlugin()
        {
            Type fileType = typeof(Connectivity.Services.Document.File);
            AddPageOnce(fileType, new TabPageDescription("File.History", typeof(FileHistoryTabControl)));
            AddPageOnce(fileType, new TabPageDescription("File.Uses", typeof(FileUsesTabControl)));
            AddPageOnce(fileType, new TabPageDescription("File.WhereUsed", typeof(FileWhereUsedControl)));
        }

        private static void AddPageOnce(Type type, TabPageDescription page)
        {
            if (!TabManager.GetTabPages(type).Any(p => p.Id == page.Id))
                TabManager.AddPage(type, page);
        }

        /// <summary>
        /// A detail pane of the entities of type T that takes extension tabs: its pages are the
        /// tab pages registered for T.
        /// </summary>
        public class TabHost<T> : ICommandExtensionTabHost
        {
            public TabHost(string hostName)
            {
                HostName = hostName;
            }

            public string HostName { get; private set; }

            public string[] ExistingTabNames
            {
                get { return TabManager.GetTabPages(typeof(T)).Select(p => p.Id).ToArray(); }
            }

            public string[] HiddenEntityTypes { get; set; }

            public void AddTabPage(string id, string label, Type userControlType, string entityClassSubType, ICommandExtensionTabEventDispatcher dispatcher)
            {
                TabManager.AddPage(typeof(T), new TabPageDescription(id, userControlType) { SubType = entityClassSubType });
            }

            /// <summary> Puts the page in the place of the page named replaces; added at the end when there is none. </summary>
            public void ReplaceTabPage(string replaces, string id, string label, Type userControlType, ICommandExtensionTabEventDispatcher dispatcher)
            {
                TabPageDescription page = new TabPageDescription(id, userControlType);
                TabPageDescription old = TabManager.GetTabPages(typeof(T)).FirstOrDefault(p => p.Id == replaces);
                if (old != null)
                    TabManager.ReplacePage(typeof(T), old, page);
                else
                    TabManager.AddPage(typeof(T), page);
            }
        }
    }
}
