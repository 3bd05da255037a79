/*
 * Lazily builds one Folders controller over CommonProxyInfo.Instance and replaces it after each
 * security context change.
 */
using System;
using Connectivity.Proxies.Utils;

namespace Connectivity.Services.Document
{
	/// <summary>
	/// Wrapper around the Folders class.
	/// </summary>
	public static class FolderServices
    {
        private static Folders m_service;

        /// <summary>
        /// Gets the instance of the Folders object.
        /// </summary>
        public static Folders Instance
        {
          get
          {
              if (m_service == null)
              {
                  m_service = new Folders(Connectivity.Proxies.Utils.CommonProxyInfo .Instance);
                  Connectivity.Proxies.Utils.CommonProxyInfo.Instance.SecurityContextChanged  +=
                      new EventHandler(Proxy_SecurityContextChanged);
              }
              return m_service;
          }
        }

        /// <summary>
        /// Discarding the controller also discards the root folder that Folders caches in
        /// GetRootFolder. The next Instance read therefore fetches the root for the new context,
        /// and the handler is re-attached there.
        /// </summary>
        private static void Proxy_SecurityContextChanged(object sender, System.EventArgs e)
        {
            m_service = null;
            Connectivity.Proxies.Utils.CommonProxyInfo.Instance.SecurityContextChanged  -=
                new EventHandler(Proxy_SecurityContextChanged);
        }
   }
}
