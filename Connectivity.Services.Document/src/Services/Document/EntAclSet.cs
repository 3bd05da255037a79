using Connectivity.Proxies.Security;
using SecProxy = Connectivity.Proxies.Security.SecurityServiceProxy;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// Services class for EntACL matching the relationship 
    /// between a master entity and an ACL
    /// </summary>
    public class EntAclSet
    {
        private SecProxy.EntACL m_serverState;

        internal EntAclSet(SecProxy.EntACL serverState)
        {
            m_serverState = serverState;
        }

        /// <summary>
        /// The parameterless form wraps an empty proxy, so every id reads as the proxy's default.
        /// </summary>
        public EntAclSet() : this(new SecProxy.EntACL()){}

        public long EntityId { get { return m_serverState.EntId; } }
        public long AclId { get { return m_serverState.ACLId; } }
        public long SystemAclId { get { return m_serverState.SysACLId; } }

        /// <summary>
        /// Gives internal callers the wrapped proxy itself, so changes made through it alter this
        /// set directly.
        /// </summary>
        internal SecProxy.EntACL ServerState
        {
            get { return m_serverState; }
        }

    }
}
