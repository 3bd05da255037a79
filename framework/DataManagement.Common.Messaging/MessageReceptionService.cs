namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// Receives messages in the viewer.
    /// </summary>
    public class MessageReceptionService
    {
        /// <summary>Port the viewer listens on unless configured otherwise.</summary>
        public const int DefaultPort = 9000;
    }
}
