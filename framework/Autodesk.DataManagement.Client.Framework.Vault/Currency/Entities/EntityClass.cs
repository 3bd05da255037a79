/*
 * Describes one kind of vault entity by its client id, its server id, its display name and its
 * support flags. Instances are equal when their Id matches, and they display as DisplayName.
 */
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary> A kind of vault entity ("FILE", "FLDR", "ITEM", "CO", "CUSTENT", ...) and what it supports. </summary>
    public class EntityClass
    {
        public EntityClass(string id, string serverId, string displayName, bool supportsProperties, bool supportsLinks,
            bool supportsLifecycle, bool supportsCategories, bool supportsUserDefinedProperties, bool supportsRevisions,
            bool supportsSecurity, bool supportsBehaviors, bool supportsCustomEntities, bool supportsComments)
        {
            Id = id;
            ServerId = serverId;
            DisplayName = displayName;
            SupportsLifecycle = supportsLifecycle;
            SupportsLinks = supportsLinks;
            SupportsCategories = supportsCategories;
            SupportsRevisions = supportsRevisions;
        }

        public string Id { get; private set; }
        public string ServerId { get; private set; }
        public bool SupportsCategories { get; private set; }
        public string DisplayName { get; private set; }
        public bool SupportsLifecycle { get; private set; }
        public bool SupportsRevisions { get; private set; }
        public bool SupportsLinks { get; private set; }

        public override bool Equals(object obj)
        {
            EntityClass other = obj as EntityClass;
            // Compares Id ordinally and case-sensitively, so "FILE" and "file" are different
            // classes. Two classes whose Id is null are equal.
            return other != null && string.Equals(other.Id, Id);
        }

        public override int GetHashCode()
        {
            // A null Id hashes to 0, which keeps the hash consistent with Equals in that case.
            return Id == null ? 0 : Id.GetHashCode();
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
