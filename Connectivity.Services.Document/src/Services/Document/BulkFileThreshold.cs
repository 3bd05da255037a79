/*
 * Holds the warning and maximum bulk-file thresholds, copied once from a server BlkThres object
 * when constructed. Neither value can be changed afterward.
 */
using Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{
	public class BulkFileThreshold
	{
		private uint m_warningThreshold;
		private uint m_maximumThreshold;

		public BulkFileThreshold(BlkThres threshold)
		{
			m_maximumThreshold = threshold.MaxThres;
			m_warningThreshold = threshold.WarnThres;
		}

		#region Properties
		public uint WarningThreshold
		{
			get { return m_warningThreshold; }
		}
		public uint MaximumThreshold
		{
			get { return m_maximumThreshold; }
		}
		#endregion
	}
}
