/*
 * Carries a framework cache's state across the service boundary: one record per cached key and one
 * record of the cache's settings. Every property is marked DataMember, so every one of them
 * travels.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALVIREX.Service.Contracts
{
    /// <summary>
    /// What a framework cache holds for one key.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class CacheItemMetaData
    {
        /// <summary>
        /// CacheKey and RawCacheKey are separate text members; nothing here derives one from the
        /// other.
        /// </summary>
        [DataMember]
        public string CacheKey { get; set; }

        [DataMember]
        public string DataType { get; set; }

        [DataMember]
        public System.DateTime CreatedTime { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string RawCacheKey { get; set; }

        /// <summary>
        /// ItemSize and DataSize are independent longs, and nothing here relates them.
        /// </summary>
        [DataMember]
        public long ItemSize { get; set; }

        [DataMember]
        public long DataSize { get; set; }

        [DataMember]
        public CacheActions LastCacheAction { get; set; }
    }

    /// <summary>
    /// The settings of a framework cache.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class CachePropertiesModel
    {
        [DataMember]
        public bool IsAvailable { get; set; }

        /// <summary>
        /// Expiration is text and ExpirationTime is a TimeSpan; these are separate members, and
        /// nothing keeps them in step.
        /// </summary>
        [DataMember]
        public string Expiration { get; set; }

        [DataMember]
        public System.TimeSpan ExpirationTime { get; set; }

        [DataMember]
        public System.TimeSpan PollingInterval { get; set; }

        /// <summary>
        /// A plain int with no range enforced here, as with TotalMemoryLimitMB.
        /// </summary>
        [DataMember]
        public int PhysicalMemoryLimitPer { get; set; }

        [DataMember]
        public int TotalMemoryLimitMB { get; set; }
    }
}
