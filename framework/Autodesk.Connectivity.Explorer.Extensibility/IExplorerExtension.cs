using System.Collections.Generic;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>
    /// An extension of the explorer client, listed in an Extensions/*.xml file beside the program.
    /// </summary>
    public interface IExplorerExtension
    {
        void OnStartup(IApplication application);
        void OnShutdown(IApplication application);
        void OnLogOn(IApplication application);
        void OnLogOff(IApplication application);
        IEnumerable<CommandSite> CommandSites();
        IEnumerable<DetailPaneTab> DetailTabs();
        IEnumerable<string> HiddenCommands();
        IEnumerable<CustomEntityHandler> CustomEntityHandlers();
    }
}
