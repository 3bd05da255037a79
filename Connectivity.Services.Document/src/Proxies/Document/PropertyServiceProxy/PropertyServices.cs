/*
 * Lazily builds one PropertyServiceWrapper over CommonProxyInfo.Instance and hands it out until
 * the security context changes.
 */
using System;

namespace Connectivity.Proxies.Document.PropertyServiceProxy
{
    internal static  class PropertyServices 
    {
        private static PropertyServiceWrapper m_service;

        public static PropertyServiceWrapper Instance
        {
            get
            {
                if (m_service == null)
                {
                    // The handler is attached only when a new wrapper is built.
                    m_service = new PropertyServiceWrapper(Connectivity.Proxies.Utils.CommonProxyInfo.Instance);
                    Connectivity.Proxies.Utils.CommonProxyInfo.Instance.
                        SecurityContextChanged += new EventHandler(Proxy_SecurityContextChanged);
                }
                return m_service;
            }
        }

        /// <summary>
        /// Clears the cached wrapper and unsubscribes itself; the next Instance read rebuilds and
        /// resubscribes. Removal works because delegates for the same static method compare equal.
        /// </summary>
        private static void Proxy_SecurityContextChanged(object sender, System.EventArgs e)
        {
            m_service = null;
            Connectivity.Proxies.Utils.CommonProxyInfo.Instance.
                SecurityContextChanged -= new EventHandler(Proxy_SecurityContextChanged);
        }

   }

}
