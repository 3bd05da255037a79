/*
 * Holds one lazily created Labels service. When the security context changes, the handler drops
 * that service and unsubscribes, so the next Instance access builds a fresh one and subscribes
 * again.
 */
using Connectivity.Proxies.Utils;
using System;

namespace Connectivity.Services.Document
{
	public static class LabelServices
	{
		private static Labels m_service;

		public static Labels Instance
		{
			get
			{
				if (m_service == null)
				{
					m_service = new Labels(CommonProxyInfo.Instance);
					CommonProxyInfo.Instance.SecurityContextChanged += new EventHandler(Proxy_SecurityContextChanged);
				}

				return m_service;
			}
		}

		private static void Proxy_SecurityContextChanged(object sender, EventArgs e)
		{
			m_service = null;
			CommonProxyInfo.Instance.SecurityContextChanged -= Proxy_SecurityContextChanged;
		}
	}
}
