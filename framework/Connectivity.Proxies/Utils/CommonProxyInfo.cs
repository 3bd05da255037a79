using System;

namespace Connectivity.Proxies.Utils
{
    /// <summary>
    /// The call information shared by the service facades: the current security context, raised
    /// as SecurityContextChanged when it is replaced, and a BeginCall hook run before each call.
    /// </summary>
    public class CommonProxyInfo
    {
        private static readonly CommonProxyInfo s_instance = new CommonProxyInfo();
        private SecurityContext m_securityContext;

        public static CommonProxyInfo Instance
        {
            get { return s_instance; }
        }

        /// <summary>Run before each service call; does nothing unless a caller sets it.</summary>
        public EventHandler BeginCall = delegate { };

        public event EventHandler SecurityContextChanged;

        public SecurityContext SecurityContext
        {
            get { return m_securityContext; }
            set
            {
                m_securityContext = value;
                EventHandler handler = SecurityContextChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }
    }
}
