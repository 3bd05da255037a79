/*
 * Reads integer timeouts from appSettings once and caches them in static fields, where -1 means
 * not yet read. Each getter clamps to a minimum: missing or too-small values are raised to it, and
 * unparsable text falls back to it through the catch.
 */
using System;
using System.Configuration;

namespace Connectivity.JobHandlers.Services.Utils
{
	public static class ConfigHelper
	{
		/// <summary>
		/// After the first call a cached value is never -1, because clamping lifts it to at least
		/// the minimum, so each setting is read from config only once per process.
		/// </summary>
		private static int m_pingTimeout = -1;
		private static int m_requestSendTimeout = -1;
		private static int m_requestReceiveTimeout = -1;
		private static int m_hostServiceSendTimeout = -1;
		private static int m_hostServiceReceiveTimeout = -1;

		public static int PingTimeout()
		{
			try
			{
				if (m_pingTimeout == -1)
				{
					// AppSettings returns null for a missing key, and Convert.ToInt32 turns that
					// into 0, which the check raises to 5. For example, "3" becomes 5, "30" stays
					// 30, and "abc" throws FormatException and ends at 5 in the catch.
					m_pingTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["PingTimeout"]);
					if (m_pingTimeout < 5)
					{
						m_pingTimeout = 5; // min 5 secs
					}
				}
			}
			catch
			{
				m_pingTimeout = 5; // min 5 secs
			}

			return m_pingTimeout;
		}

		public static int RequestSendTimeout()
		{
			try
			{
				if (m_requestSendTimeout == -1)
				{
					// The minimum here is 1; the two receive timeouts below use a minimum of 10.
					m_requestSendTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["RequestSendTimeout"]);
					if (m_requestSendTimeout < 1)
					{
						m_requestSendTimeout = 1;
					}
				}
			}
			catch
			{
				m_requestSendTimeout = 1;
			}

			return m_requestSendTimeout;
		}

		public static int RequestReceiveTimeout()
		{
			try
			{
				if (m_requestReceiveTimeout == -1)
				{
					m_requestReceiveTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["RequestReceiveTimeout"]);
					if (m_requestReceiveTimeout < 10)
					{
						m_requestReceiveTimeout = 10;
					}
				}
			}
			catch
			{
				m_requestReceiveTimeout = 10;
			}

			return m_requestReceiveTimeout;
		}

		public static int HostServiceSendTimeout()
		{
			try
			{
				if (m_hostServiceSendTimeout == -1)
				{
					m_hostServiceSendTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["HostServiceSendTimeout"]);
					if (m_hostServiceSendTimeout < 1)
					{
						m_hostServiceSendTimeout = 1;
					}
				}
			}
			catch
			{
				m_hostServiceSendTimeout = 1;
			}

			return m_hostServiceSendTimeout;
		}

		public static int HostServiceReceiveTimeout()
		{
			try
			{
				if (m_hostServiceReceiveTimeout == -1)
				{
					m_hostServiceReceiveTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["HostServiceReceiveTimeout"]);
					if (m_hostServiceReceiveTimeout < 10)
					{
						m_hostServiceReceiveTimeout = 10;
					}
				}
			}
			catch
			{
				m_hostServiceReceiveTimeout = 10;
			}

			return m_hostServiceReceiveTimeout;
		}
	}
}
