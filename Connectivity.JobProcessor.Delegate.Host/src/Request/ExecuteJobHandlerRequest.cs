/*
 * Client request that sends one job, with Vault credentials and a window handle, to the service's
 * ExecuteJobHanlder and keeps the JobHandlersServicesResult it returns.
 */
using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.JobHandlers.Services.Request
{
	public sealed class ExecuteJobHandlerRequest : CommonServiceRequest<JobHandlersServicesResult>
	{
		private readonly string m_jobType;

		private readonly long m_id;
		private readonly string m_vaultName;
		private readonly Dictionary<string, string> m_parms;

		private readonly string m_description;

		private readonly int m_priority;
		private readonly string m_username;
		private readonly string m_password;

		private readonly string m_server;

		private readonly AuthenticationFlags m_authType;

		/// <summary>
		/// Passed through to the host, where JobHelper.LoginToVault uses it as the window handle
		/// for Autodesk account sign-in.
		/// </summary>
		private readonly IntPtr m_handle;


		/// <summary>
		/// Null until ExecuteRequest completes, and stays null if the service call throws.
		/// </summary>
		private JobHandlersServicesResult m_result;

		public ExecuteJobHandlerRequest(string jobType, long id, string vaultName, Dictionary<string, string> parms, string description, int priority, string username, string password, string server, AuthenticationFlags type, IntPtr handle)
		{
			this.m_jobType = jobType;
			this.m_id = id;
			this.m_vaultName = vaultName;
			m_parms = parms;
			this.m_description = description;
			this.m_priority = priority;
			this.m_username = username;
			this.m_password = password;
			this.m_server = server;
			m_authType = type;
			m_handle = handle;
		}

		public override void ExecuteRequest()
		{
			// Uses the default binding rather than the ping binding, and disposes the client when
			// the proxy implements IDisposable.
			IJobHandlersServices jobHandlersServicesClient = ServiceRequestUtilities.GetJobHandlersServicesClient(ServiceRequestUtilities.GetDefaultNetNamedPipeBinding());

			using (jobHandlersServicesClient as System.IDisposable)
			{
				m_result = jobHandlersServicesClient.ExecuteJobHanlder(m_jobType, m_id, m_vaultName, m_parms, m_description, m_priority, m_username, m_password, m_server, m_authType, m_handle);
			}
		}

		public override JobHandlersServicesResult Result
		{
			get { return m_result; }
		}
	}
}
