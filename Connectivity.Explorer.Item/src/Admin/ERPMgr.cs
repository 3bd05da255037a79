/*
 * Forwards saving, reading and testing of the MSMQ configuration to static ERPs members. It keeps
 * no state of its own, and Clear does nothing.
 */
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;
namespace Connectivity.Explorer.Item.Admin
{
	public class ERPMgr
	{
		public ERPMgr()
		{

		}

		public void Clear()
		{
		}

		public void SaveMSMQConfig(ERP erp)
		{
			ERPs.SaveMSMQConfig(erp);
		}

		public ERP GetMSMQConfig()
		{
			return ERPs.GetMSMQConfig();
		}

		public bool TestMSMQConfig(ERP erp)
		{
			return ERPs.TestMSMQConfig(erp);
		}

	}
}
