namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.PersistentId
{
    /// <summary> A remembered entity: its entity class and persistent id (as the picker keeps its last location). </summary>
    public class PersistableIdEntInfo
    {
        public PersistableIdEntInfo(string entityClassId, string persistableId)
        {
            EntityClassId = entityClassId;
            PersistableId = persistableId;
        }

        public string EntityClassId { get; private set; }
        public string PersistableId { get; private set; }
    }
}
