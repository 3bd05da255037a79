using Connectivity.Explorer.Document.ViewModel;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// A destination that a pack-and-go hands its package to: it picks where the package goes
    /// (Configure), names the local place the package is written to, and sends it on (Deliver).
    /// </summary>
    public interface IPackAndGoSendToPlugin
    {
        string DisplayName { get; }

        /// <summary> Where the package is written before Deliver; for a folder package, the folder. </summary>
        string LocalPath { get; }

        /// <summary> The relationships the package follows for this destination. </summary>
        PackAndGoSettings VaultHierachySettings { get; }

        /// <summary> Asks the user for the destination; false cancels the pack-and-go. </summary>
        bool Configure(PackageEnum packageType, string defaultPackageName);

        /// <summary> Sends the package at LocalPath to the destination. </summary>
        bool Deliver();
    }

    /// <summary> The send-to destinations that the plug-ins add, and the one a pack-and-go uses. </summary>
    public interface IPackAndGoSendToService
    {
        /// <summary> The destination a pack-and-go sends to; null packs into a folder the user picks. </summary>
        IPackAndGoSendToPlugin DefaultPlugin { get; set; }

        System.Collections.Generic.IEnumerable<IPackAndGoSendToPlugin> AllPlugin { get; }

        void AddPlugin(IPackAndGoSendToPlugin plugin);
    }

    /// <summary> The send-to service the document plug-in registers. </summary>
    public class PackAndGoSendToService : IPackAndGoSendToService
    {
        private readonly System.Collections.Generic.List<IPackAndGoSendToPlugin> m_plugins = new System.Collections.Generic.List<IPackAndGoSendToPlugin>();

        public IPackAndGoSendToPlugin DefaultPlugin { get; set; }

        public System.Collections.Generic.IEnumerable<IPackAndGoSendToPlugin> AllPlugin
        {
            get { return m_plugins; }
        }

        /// <summary> Adds a destination once (plug-ins compare by display name). </summary>
        public void AddPlugin(IPackAndGoSendToPlugin plugin)
        {
            if (!m_plugins.Contains(plugin))
                m_plugins.Add(plugin);
        }
    }
}
