/*
 * Sets itself as the shared ItemAdminSettings instance when it is constructed, so the last one
 * created wins. It answers the category-assignment permission by asking ItemServices on the
 * current connection.
 */
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Services.Item;
namespace Connectivity.Explorer.Item.Admin
{
	public class ItemAdminSettingsProvider : ItemAdminSettings
	{
		public ItemAdminSettingsProvider()
		{
			ItemAdminSettings.Instance = this;
		}

		public override bool GetAllowAssignCategory()
		{
			return ItemServices.Instance.GetAllowAssignCategory(ConnectionManager.Instance.Connection);

		}
	}
}
