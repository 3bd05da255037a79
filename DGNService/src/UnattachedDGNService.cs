using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.AccessControl;
using System.Security.Principal;
namespace DGNService
{
    /// <summary>
    /// DynamoService is a wrapper class which enable DYNAMOSERVICE's functionality
    /// </summary>
    public class UnattachedDGNService : DGNServiceBase
    {
        #region constructors

        /// <summary>
        /// Creat an Unattached DGNService from named channelName
        /// Subordinate to VDF DGNService instance
        /// </summary>
        /// <param name="channelName">Name of Channel for Remoting</param>
        public UnattachedDGNService(string channelName)
        {
            // The channel must be registered before Initalize, because that first call goes
            // through the channel to the host.
            RegisterCommunicationChannel(channelName);
            // No process is owned here, so disposing only releases the proxy and leaves the host
            // running.
            this.DGNServerProxy.Initalize();
        }
        #endregion

        #region Private Class Methods
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }
}
