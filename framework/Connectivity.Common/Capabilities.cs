using System.Collections.Generic;

namespace Connectivity.Common
{
    /// <summary> Named features the running edition supports. </summary>
    public class Capabilities
    {
        private readonly Dictionary<string, bool> m_capabilities = new Dictionary<string, bool>();

        public bool ToastNotificationDisplay { get; set; } = true;

        /// <summary> The name of the capability of links to more than folders (an edition adds it when it has them). </summary>
        public const string AdvancedLinks = "Advanced Links";

        /// <summary> The name of the capability of showing an entity's links (a host add-in adds it). </summary>
        public const string ViewLinks = "View Links";

        public void AddCapability(string name, bool supported)
        {
            m_capabilities[name] = supported;
        }

        public bool IsCapabilitySupported(string name)
        {
            bool supported;
            return m_capabilities.TryGetValue(name, out supported) && supported;
        }
    }
}
