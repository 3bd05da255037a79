using System.Collections.Generic;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// The settings of the messaging layer, handed in by the logger at start-up.
    /// </summary>
    public static class MessagingConfiguration
    {
        public interface IMessagingConfiguration
        {
            bool IsEnabled { get; }
            ICollection<string> ServiceMachines { get; }
            string LogFile { get; }
            bool SerializeProperties { get; }
            int SerializePropertiesMaxLength { get; }
            string ApplicationName { get; }
        }

        public static IMessagingConfiguration Current { get; private set; }

        public static void Initialize(IMessagingConfiguration configuration)
        {
            Current = configuration;
        }
    }
}
