/*
 * Base class for client requests to the job handler service. Execute pings the service until it
 * answers or the ping timeout runs out, then calls the subclass's ExecuteRequest, whose outcome is
 * exposed through Result.
 */
using System.Diagnostics;
using Connectivity.JobHandlers.Services.Utils;

namespace Connectivity.JobHandlers.Services.Request
{
	public abstract class CommonServiceRequest<T> : IServiceRequest
	{
		private readonly bool m_recordExecution = true;

		public CommonServiceRequest()
		{
		}

		public CommonServiceRequest(bool recordExecution) : this()
		{
			m_recordExecution = recordExecution;
		}

		public abstract void ExecuteRequest();

		public bool RecordExecution
		{
			get { return m_recordExecution; }
		}

		private void LogRequest(long executionTime)
		{
		}

		public void Execute()
		{
			Stopwatch watch = new Stopwatch();
			// The config value is in seconds, so 5 gives a 5000 ms window. ExecuteRequest runs
			// whether or not a ping succeeded within that window.
			int pingTimeout = ConfigHelper.PingTimeout() * 1000;
			watch.Start();
			while (watch.ElapsedMilliseconds <= pingTimeout)
			{
				// Connection failures while the host is still starting are swallowed, so the loop
				// keeps trying.
				try
				{
					IJobHandlersServices jobHandlersServicesClient = ServiceRequestUtilities.GetJobHandlersServicesClient(ServiceRequestUtilities.GetPingNamedPipeBinding());

					using (jobHandlersServicesClient as System.IDisposable)
					{
						if (jobHandlersServicesClient.IsAvailable())
						{
							break;
						}
					}

				}
				catch
				{
				}
			}
			watch.Stop();
			ExecuteRequest();
		}

		public abstract T Result { get; }

		public virtual bool Validate()
		{
			return true;
		}
	}
}
