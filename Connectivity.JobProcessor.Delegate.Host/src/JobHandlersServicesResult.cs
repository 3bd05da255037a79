/*
 * Serializable reply from ExecuteJobHanlder: a success flag, error messages (null when none were
 * set) and whether the job may be retried, which defaults to true.
 */
using System.Runtime.Serialization;

namespace Connectivity.JobHandlers.Services
{
	[DataContract]
	public class JobHandlersServicesResult
	{
		private string[] m_errors;

		private bool m_result;

		[DataMember]
		public bool AllowRetry { get; set; } = true;
		[DataMember]
		public bool Result
		{
			get
			{
				return m_result;
			}
			set
			{
				m_result = value;
			}
		}

		[DataMember]
		public string[] Errors
		{
			get
			{
				return m_errors;
			}
			set
			{
				m_errors = value;
			}
		}
	}
}
