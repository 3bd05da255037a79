/*
 * Client request that asks the service host to notify handlers of shutdown and release its
 * Inventor and DWF resources. It has no result, so Result always returns null.
 */
namespace Connectivity.JobHandlers.Services.Request
{
	public class ReleaseHanlderComObjectRequest : CommonServiceRequest<object>
	{
		public ReleaseHanlderComObjectRequest()
		{
		}

		public override void ExecuteRequest()
		{
			IJobHandlersServices jobHandlersServicesClient = ServiceRequestUtilities.GetJobHandlersServicesClient(ServiceRequestUtilities.GetDefaultNetNamedPipeBinding());

			using (jobHandlersServicesClient as System.IDisposable)
			{
				jobHandlersServicesClient.ReleaseHanlderComObject();
			}
		}

		public override object Result
		{
			get { return null; }
		}
	}
}
