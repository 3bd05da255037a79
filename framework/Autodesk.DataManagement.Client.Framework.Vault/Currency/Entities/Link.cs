namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary> A link of the server from a parent entity to a target entity (by the target's id and entity class). </summary>
    public class Link
    {
        public Link(long id, long parentId, long targetId, string targetEntityClassId)
        {
            Id = id;
            ParentId = parentId;
            TargetId = targetId;
            TargetEntityClassId = targetEntityClassId;
        }

        public long Id { get; private set; }
        public long ParentId { get; private set; }
        public long TargetId { get; private set; }
        public string TargetEntityClassId { get; private set; }
    }
}
