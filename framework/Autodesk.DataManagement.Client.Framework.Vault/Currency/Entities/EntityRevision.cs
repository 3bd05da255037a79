namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary> A revision of an entity that the entity picker offers for choice. </summary>
    public class EntityRevision
    {
        public EntityRevision(IEntity entity, string revisionLabel)
        {
            Entity = entity;
            RevisionLabel = revisionLabel;
        }

        public IEntity Entity { get; private set; }
        public string RevisionLabel { get; private set; }
    }
}
