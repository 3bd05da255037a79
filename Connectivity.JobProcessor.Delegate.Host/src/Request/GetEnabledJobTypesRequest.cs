/*
 * Client request that asks the service for its enabled job types and wraps the returned array in a
 * list. The service sends an empty array when it cannot read them.
 */
using System.Collections.Generic;

namespace Connectivity.JobHandlers.Services.Request
{
	public class GetEnabledJobTypesRequest : CommonServiceRequest<List<string>>
	{
		private List<string> m_result;

		public GetEnabledJobTypesRequest()
		{
		}

		public override void ExecuteRequest()
		{
			IJobHandlersServices jobHandlersServicesClient = ServiceRequestUtilities.GetJobHandlersServicesClient(ServiceRequestUtilities.GetDefaultNetNamedPipeBinding());

			using (jobHandlersServicesClient as System.IDisposable)
			{
				m_result = new List<string>(jobHandlersServicesClient.GetEnabledJobTypes());
			}
		}

		public override List<string> Result
		{
			get { return m_result; }
		}
	}
}
