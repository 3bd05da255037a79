using System.Collections;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// A plug-in of the explorer application, loaded by type string (LoadAssembly). The application
    /// calls Initialize, reads ExplorerObjectTypes and AdministrationTabs, calls LoadComplete once
    /// every plug-in is registered, and Uninitialize at exit.
    /// </summary>
    public interface IVaultApplicationBasePlugin
    {
        void Initialize();

        /// <summary> The IExplorerObjectType objects to register. </summary>
        ArrayList ExplorerObjectTypes { get; }

        ArrayList NavigationItems { get; }

        /// <summary> The Types of the administration pages to register. </summary>
        ArrayList AdministrationTabs { get; }

        void LoadComplete();

        void Uninitialize();
    }
}
