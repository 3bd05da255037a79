/*
 * Reports the outcome of updating one file property: the property, a FileState, a description and
 * an optional exception. The setters are internal, so only this assembly can change them after
 * construction.
 */
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    [Serializable]
    public struct UpdatedFileProperty
    {
        public UpdatedFileProperty(FileProperty property, FileState status, string description,
                                    Exception exception)
        {
            Property = property;
            Status = status;
            Description = description;
            Exception = exception;
        }

        public FileProperty Property { get; internal set; }

        public FileState Status { get; internal set; }

        public string Description { get; internal set; }

        public Exception Exception { get; internal set; }

        public override bool Equals(object obj)
        {
            if (!(obj is UpdatedFileProperty))
                return false;

            var otherObj = (UpdatedFileProperty)obj;

            // Equality uses FileProperty.Equals on Property (id, set id, data type and value) plus
            // Status; Description and Exception are ignored.
            return Property.Equals(otherObj.Property) && Status.Equals(otherObj.Status);
        }

        public static bool operator ==(UpdatedFileProperty item1, UpdatedFileProperty item2)
        {
            return item1.Equals(item2);
        }

        public static bool operator !=(UpdatedFileProperty item1, UpdatedFileProperty item2)
        {
            return !item1.Equals(item2);
        }

        public override int GetHashCode()
        {
            // Adds the property hash, which leaves out Value, to the status hash. It wraps on
            // overflow and throws NullReferenceException when Property's PropId or PropSetId is
            // null.
            return Property.GetHashCode() + Status.GetHashCode();
        }
    }
}
