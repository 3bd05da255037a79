/*
 * Identifies the type of a selected explorer object by an entity class id plus an optional
 * subtype, with value equality so that separately built instances equal the predefined ones.
 * Built-in types have a null subtype, and custom entity types use "CUSTENT" with the entity name
 * as subtype.
 */
namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>
    /// The type of a selected object: an entity class ("FILE", "FLDR", "ITEM", "CO", "CUSTENT", ...)
    /// and, for custom entities, the custom entity's name.
    /// </summary>
    public class SelectionTypeId
    {
        public static readonly SelectionTypeId File = new SelectionTypeId("FILE", null);
        public static readonly SelectionTypeId FileVersion = new SelectionTypeId("FILEVERSION", null);
        public static readonly SelectionTypeId Folder = new SelectionTypeId("FLDR", null);
        public static readonly SelectionTypeId Item = new SelectionTypeId("ITEM", null);
        public static readonly SelectionTypeId ChangeOrder = new SelectionTypeId("CO", null);
        public static readonly SelectionTypeId Bom = new SelectionTypeId("BOM", null);
        public static readonly SelectionTypeId Other = new SelectionTypeId("OTHER", null);

        /// <summary>The type of the custom entities named customEntityName.</summary>
        public SelectionTypeId(string customEntityName) : this("CUSTENT", customEntityName)
        {
        }

        /// <summary>
        /// Private, so outside code can build only CUSTENT types and takes the other classes from
        /// the static fields.
        /// </summary>
        private SelectionTypeId(string entityClassId, string entityClassSubType)
        {
            EntityClassId = entityClassId;
            EntityClassSubType = entityClassSubType;
        }

        public string EntityClassId { get; private set; }
        public string EntityClassSubType { get; private set; }

        public override bool Equals(object obj)
        {
            SelectionTypeId other = obj as SelectionTypeId;
            // Compares both parts by value, so two separate new SelectionTypeId("Part") are equal
            // but differ from SelectionTypeId("Asm"); a null or foreign object gives false.
            return other != null && other.EntityClassId == EntityClassId && other.EntityClassSubType == EntityClassSubType;
        }

        public override int GetHashCode()
        {
            // Hashes the same parts Equals compares, so equal instances hash alike; File hashes
            // "FILE/" because the null subtype joins as empty.
            return (EntityClassId + "/" + EntityClassSubType).GetHashCode();
        }

        public static bool operator ==(SelectionTypeId a, SelectionTypeId b)
        {
            // Checks the left side for null by reference first, since a.Equals would throw on
            // null; two nulls are equal.
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(SelectionTypeId a, SelectionTypeId b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            // A custom entity named Part prints as "CUSTENT:Part", and File prints as "FILE".
            return EntityClassSubType == null ? EntityClassId : EntityClassId + ":" + EntityClassSubType;
        }
    }
}
