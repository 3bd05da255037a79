namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    /// <summary>Settings of the vault entity picker.</summary>
    public partial class SelectEntitySettings
    {
        /// <summary>One entry of the picker's filter list, shown under its display name.</summary>
        public partial class EntityFilter
        {
            public EntityFilter(string displayName)
            {
                DisplayName = displayName;
            }

            public string DisplayName { get; private set; }
        }
    }
}
