/*
 * Client request that asks the service host to pass a sleep notification to every job handler,
 * using the default named-pipe binding and returning no data.
 */
using System.Collections.Generic;

namespace Connectivity.JobHandlers.Services.Request
{
	public class NotifySleepRequest : CommonServiceRequest<List<string>>
	{
		private List<string> m_result;

		public NotifySleepRequest()
		{
		}

		public override void ExecuteRequest()
		{
			IJobHandlersServices jobHandlersServicesClient = ServiceRequestUtilities.GetJobHandlersServicesClient(ServiceRequestUtilities.GetDefaultNetNamedPipeBinding());

			using (jobHandlersServicesClient as System.IDisposable)
			{
				jobHandlersServicesClient.NotifySleep();
			}
		}

		public override List<string> Result
		{
			get { return m_result; }
		}
	}
}
