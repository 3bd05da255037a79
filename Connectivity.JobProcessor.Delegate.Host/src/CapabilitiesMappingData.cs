/*
 * Data contract that carries one job type and whether it is enabled.
 * JobHandlersServices.GetCapabilitiesMapping fills it from the handler mappings.
 */
using System.Runtime.Serialization;

namespace Connectivity.JobHandlers.Services
{
	[DataContract]
	public class CapabilitiesMappingData
	{
		private string m_jobType;

		private bool m_enabled;

		[DataMember]
		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				m_enabled = value;
			}
		}

		[DataMember]
		public string JobType
		{
			get
			{
				return m_jobType;
			}
			set
			{
				m_jobType = value;
			}
		}
	}
}
