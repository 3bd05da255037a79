/*
 * The input form of a file property, passed to UpdateFileProperties, carrying only the id, set id,
 * data type and value. Its equality and hashing depend on PropId alone.
 */
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    [Serializable]
    public struct FilePropertyIn
    {
        public FilePropertyIn(string propId, string propSetId, DataTypeEnum propertyDataType, object value)
        {
            PropId = propId;
            PropSetId = propSetId;
            PropertyDataType = propertyDataType;
            Value = value;
        }

        public string PropId { get; private set; }

        public string PropSetId { get; private set; }

        public DataTypeEnum PropertyDataType { get; private set; }

        /// <summary>
        /// Unlike FileProperty.Value, this value cannot change after construction.
        /// </summary>
        public object Value { get; private set; }

        public override bool Equals(object obj)
        {
            if (!(obj is FilePropertyIn))
                return false;

            var otherObj = (FilePropertyIn)obj;

            // Two inputs with the same PropId but a different set, type or value count as equal.
            // This throws NullReferenceException when this instance's PropId is null, as in
            // default(FilePropertyIn).
            return PropId.Equals(otherObj.PropId);
        }

        /// <summary>
        /// The operators box the right operand and call Equals, so item1 needs a non-null PropId.
        /// </summary>
        public static bool operator ==(FilePropertyIn item1, FilePropertyIn item2)
        {
            return item1.Equals(item2);
        }

        public static bool operator !=(FilePropertyIn item1, FilePropertyIn item2)
        {
            return !item1.Equals(item2);
        }

        /// <summary>
        /// Calls GetHashCode on PropId, so it must be non-null.
        /// </summary>
        public override int GetHashCode()
        {
            return PropId.GetHashCode();
        }
    }
}
