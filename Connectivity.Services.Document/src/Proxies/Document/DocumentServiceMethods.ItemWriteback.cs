using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Proxies.Document
{
	/// <summary>
	/// Whether item property values are written back to the item's files (a vault option, off
	/// until an administrator turns it on).
	/// </summary>
	public partial class DocumentServiceMethods
	{
		private const string ItemPropertyWritebackOption = "EnableItemPropertyWritebackToFiles";

		public bool GetEnableItemPropertyWritebackToFiles(Connection connection)
		{
			bool enabled;
			return bool.TryParse(connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(ItemPropertyWritebackOption), out enabled) && enabled;
		}

		public void SetEnableItemPropertyWritebackToFiles(Connection connection, bool enabled)
		{
			connection.WebServiceManager.KnowledgeVaultService.SetVaultOption(ItemPropertyWritebackOption, enabled.ToString());
		}
	}
}
