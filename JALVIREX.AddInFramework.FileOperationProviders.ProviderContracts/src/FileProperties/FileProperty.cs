/*
 * Carries one file property across the add-in boundary: its ids, data type, value, naming, access
 * and classification metadata, the owning provider id and an optional error. It is a serializable
 * value type. Equality compares id, set id, data type and value, while hashing uses only the first
 * three. Value and Exception stay publicly settable after construction, and every other member is
 * fixed by the constructor.
 */
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    [Serializable]
    public struct FileProperty
    {
        /// <summary>
        /// Every member is assigned here; exception is optional and defaults to null.
        /// </summary>
        public FileProperty(string propId, string propSetId, DataTypeEnum propertyDataType, object value, string name,
                            string displayName, ReadWriteEnum readWrite, bool canRemove, bool canCreateNew,
                            ClassificationEnum classification, string globalKey, object tag, string providerId, bool isDefined,
                            Exception exception = null)
        {
           PropId = propId;
           PropSetId = propSetId;
           Value = value;
           Name = name;
           DisplayName = displayName;
           PropertyDataType = propertyDataType;
           ReadWrite = readWrite;
           CanRemove = canRemove;
           CanCreateNew = canCreateNew;
           Classification = classification;
           GlobalKey = globalKey;
           Tag = tag;
           ProviderId = providerId;
            IsDefined = isDefined;
            Exception = exception;
        }

        public string PropId { get; private set; }
        public string PropSetId { get; private set; }
        /// <summary>
        /// FileProperty is a struct, so setting Value changes only the copy it is called on, not
        /// other copies of the same property.
        /// </summary>
        public object Value { get; set; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public DataTypeEnum PropertyDataType { get; private set; }
        public ReadWriteEnum ReadWrite { get; private set; }
        public bool CanRemove { get; private set; }
        public bool CanCreateNew { get; private set; }
        public ClassificationEnum Classification { get; private set; }
        public string GlobalKey { get; private set; }
        public object Tag { get; private set; }
        public string ProviderId { get; private set; }
        public bool IsDefined { get; private set; }
        public Exception Exception { get; set; }

        /// <summary>
        /// Equality compares id, set and data type, plus Value through object.Equals, so two
        /// separately boxed 5s are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The type test returns false for null and for any other type, including
            // FilePropertyIn with the same ids.
            if (!(obj is FileProperty))
                return false;

            var otherObj = (FileProperty)obj;

            // String == is ordinal and case-sensitive, and two null ids compare equal;
            // object.Equals also treats two null values as equal.
            return PropId == otherObj.PropId &&
                    PropSetId == otherObj.PropSetId &&
                    PropertyDataType == otherObj.PropertyDataType &&
                    object.Equals(Value, otherObj.Value);
        }
    
    /// <summary>
    /// Both operators box the right operand and defer to Equals, so they follow exactly the same
    /// rules.
    /// </summary>
    public static bool operator ==(FileProperty item1, FileProperty item2)
        {
            return item1.Equals(item2);
        }

        public static bool operator !=(FileProperty item1, FileProperty item2)
        {
            return !item1.Equals(item2);
        }

        public override int GetHashCode()
        {
            // Value is left out, so properties differing only in Value share a hash but stay
            // unequal through Equals. PropId and PropSetId must be non-null or this throws
            // NullReferenceException. The sum wraps on overflow in the default unchecked context.
            return PropId.GetHashCode() + PropSetId.GetHashCode() + PropertyDataType.GetHashCode();
        }
    }
}
