/*
 * Holds one DesignInfo, created with the context and exposed read-only.
 */
namespace BulkUpload.BApp
{
	public class VaultContext
	{
		public DesignInfo DesignInfo => m_designInfo;

        private DesignInfo m_designInfo = new BApp.DesignInfo();
	}
}
