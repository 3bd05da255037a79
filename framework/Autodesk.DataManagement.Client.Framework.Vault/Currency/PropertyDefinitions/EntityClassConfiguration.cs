namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions
{
    /// <summary> An entity class that property definitions can be associated with, and the features it supports. </summary>
    public class EntityClassConfiguration
    {
        public EntityClassConfiguration(string id, string displayName, bool[] features)
        {
            Id = id;
            DisplayName = displayName;
            Features = features;
        }

        public string Id { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary> The feature flags in the order AddInternalEntityClass takes them. </summary>
        public bool[] Features { get; private set; }
    }
}
