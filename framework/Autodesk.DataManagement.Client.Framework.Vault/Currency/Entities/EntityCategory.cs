/*
 * Holds one category's server data and defines its identity and its order. Equality and hashing
 * use only the numeric id, while sorting uses the name, so the two can disagree.
 */
using System;
using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary> A category of an entity class (a file, folder, item, ... category). </summary>
    public class EntityCategory : IComparable
    {
        public EntityCategory(long id, Color color, string systemName, string name, string description,
            EntityClass associatedEntityClass, bool isDefault, bool isEnabled)
        {
            ID = id;
            Color = color;
            SystemName = systemName;
            Name = name;
            Description = description;
            AssociatedEntityClass = associatedEntityClass;
            IsDefault = isDefault;
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// Copies every value, so the copy refers to the same EntityClass object as the source.
        /// </summary>
        public EntityCategory(EntityCategory source)
            : this(source.ID, source.Color, source.SystemName, source.Name, source.Description,
                source.AssociatedEntityClass, source.IsDefault, source.IsEnabled)
        {
        }

        /// <summary> No category (id 0, as the server gives entities without one). </summary>
        public static readonly EntityCategory EmptyCategory = new EntityCategory(0, Color.Empty, string.Empty, string.Empty, string.Empty, null, false, true);

        public long ID { get; set; }
        public Color Color { get; set; }
        public string SystemName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public EntityClass AssociatedEntityClass { get; set; }
        public bool IsDefault { get; set; }
        public bool IsEnabled { get; set; }

        public override bool Equals(object obj)
        {
            EntityCategory other = obj as EntityCategory;
            // Only the id counts here. A copy with a changed name is still equal to its source,
            // and any category with id 0 equals EmptyCategory. A null or a non-category gives
            // false.
            return other != null && other.ID == ID;
        }

        public override int GetHashCode()
        {
            // Hashes only the id, which keeps it in step with Equals. If ID changes after the
            // category is stored in a hash set or used as a dictionary key, it can no longer be
            // found there.
            return ID.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary> Categories sort by name, ignoring case. </summary>
        public int CompareTo(object obj)
        {
            EntityCategory other = obj as EntityCategory;
            if (other == null)
                throw new ArgumentException("The object is not an EntityCategory.", "obj");
            // Uses the current culture and ignores case, so "bolts" and "Bolts" compare as 0 even
            // when their ids differ. A null name sorts before any other name.
            return string.Compare(Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
