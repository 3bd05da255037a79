/*
 * Wraps the shared Logger so logging never throws to callers. The message overload maps job
 * message types onto error or information entries. The exception overload attaches the exception,
 * and any inner exception, as state when a message is given.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using DataManagement.Common.Logging;

namespace Connectivity.JobHandlers.Services.Utils
{
	public class LogHelper
	{
		public static void Log(string msg, MessageType type)
		{
			try
			{
				switch (type)
				{
					case MessageType.eError:
						Logger.LogError(msg);
						break;
					// Warnings are written as information entries, and any MessageType without a
					// case here is not logged.
					case MessageType.eWarning:
						Logger.LogInformation(msg);
						break;
					case MessageType.eInformation:
						Logger.LogInformation(msg);
						break;
				}
			}
			catch (Exception)
			{
			}
		}

		public static void Log(Exception ex, string msg = null)
		{
			try
			{
				if (msg == null)
				{
					Logger.LogError(ex);
					return;
				}

				Dictionary<string, object> state = new Dictionary<string, object>();
				state["Exception"] = ex;
				if (ex.InnerException != null)
				{
					state["InnerException"] = ex.InnerException;
				}
				Logger.LogError(msg, state);
			}
			catch (Exception)
			{
			}
		}
	}
}
