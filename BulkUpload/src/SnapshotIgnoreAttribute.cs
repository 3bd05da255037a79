using System;

namespace BulkUpload
{
    /// <summary>
    /// Marks a property or field to be left out of the snapshot.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class SnapshotIgnoreAttribute : Attribute
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SnapshotIgnoreAttribute
        /// </summary>
        public SnapshotIgnoreAttribute()
        {
        }
        #endregion
    }
}
