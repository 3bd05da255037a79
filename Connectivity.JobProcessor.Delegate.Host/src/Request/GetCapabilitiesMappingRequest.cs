/*
 * Client request that fetches the service's job-type capability mappings and copies the returned
 * array into a list. That list is exposed as Result, which is null before ExecuteRequest runs.
 */
using System.Collections.Generic;

namespace Connectivity.JobHandlers.Services.Request
{
	public class GetCapabilitiesMappingRequest : CommonServiceRequest<List<CapabilitiesMappingData>>
	{
		private List<CapabilitiesMappingData> m_result;

		public GetCapabilitiesMappingRequest()
		{
		}

		public override void ExecuteRequest()
		{
			IJobHandlersServices jobHandlersServicesClient = ServiceRequestUtilities.GetJobHandlersServicesClient(ServiceRequestUtilities.GetDefaultNetNamedPipeBinding());

			using (jobHandlersServicesClient as System.IDisposable)
			{
				m_result = new List<CapabilitiesMappingData>(jobHandlersServicesClient.GetCapabilitiesMapping());
			}
		}

		public override List<CapabilitiesMappingData> Result
		{
			get { return m_result; }
		}
	}
}
