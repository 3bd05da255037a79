using System;
using Connectivity.Proxies.Utils;

namespace Connectivity.Services.Document
{
	/// <summary>
	/// Holds one lazily created Files client that is shared by all callers and is dropped whenever
	/// the security context changes.
	/// </summary>
	public static class DocServices
	{
		static private Files m_service;
		static public Files Instance
		{
			get 
			{
				// The handler is attached only when the client is created, so repeated reads do
				// not subscribe again.
				if (m_service == null)
				{
					m_service = new Files(CommonProxyInfo.Instance);
					CommonProxyInfo.Instance.SecurityContextChanged += new EventHandler(Proxy_SecurityContextChanged);
				}
				return m_service;
			}
		}

		/// <summary>
		/// Re-set the service so it is synched to the new credentials
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		static private void Proxy_SecurityContextChanged(object sender, EventArgs e)
		{
			// Clearing the field makes the next Instance read build a client with the new
			// credentials.
			m_service = null;
			// Removing a new delegate works because delegates to the same static method compare
			// equal, so this drops the one subscription added at creation.
			CommonProxyInfo.Instance.SecurityContextChanged -= new EventHandler(Proxy_SecurityContextChanged);
		}
	}
}
