/*
 * Lazily creates one shared KnowledgeVaults bound to the common proxy info and drops it when the
 * security context changes, so the next Instance read builds a fresh one.
 */
using System;
using Connectivity.Proxies.Utils;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// Services for handling Autodesk Vault configuration settings.
    /// </summary>
    public static class KnowledgeVaultServices
    {
        private static KnowledgeVaults m_service = null;
        /// <summary>
        /// Gets the current instance of the configuration services.
        /// </summary>
        public static KnowledgeVaults Instance
        {
            get
            {
                if (m_service == null)
                {
                    m_service = new KnowledgeVaults(CommonProxyInfo.Instance);
                    CommonProxyInfo.Instance.SecurityContextChanged += new EventHandler(Proxy_SecurityContextChanged);
                }
                return m_service;
            }
        }

        static void Proxy_SecurityContextChanged(object sender, EventArgs e)
        {
            m_service = null;
            // The handler unsubscribes itself after clearing the instance; Instance subscribes
            // again only when it rebuilds, keeping one subscription at a time.
            CommonProxyInfo.Instance.SecurityContextChanged -= new EventHandler(Proxy_SecurityContextChanged);
        }
    }
}
