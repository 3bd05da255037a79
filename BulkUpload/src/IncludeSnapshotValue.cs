using System;
using System.Collections.Generic;

namespace BulkUpload
{
    /// <summary>
    /// SnapshotValue stores a name/value pair, and attributes, to be uploaded to a Snapshot
    /// </summary>
    public class SnapshotValue
    {
        /// <summary>
        /// The name is stored as given, even when null or empty; the placeholder is applied only
        /// when the value is added through a bucket's AddValue.
        /// </summary>
        String m_name = null;
        String m_value = null;
        System.Collections.Hashtable m_attributes = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SnapshotValue()
            : this(String.Empty, String.Empty)
        {
        }

        /// <summary>
        /// Constructor sets name/value
        /// </summary>
        public SnapshotValue(String name, String value)
            : this(name, value, null)
        {
        }

        /// <summary>
        /// Constructor sets name/value and attributes
        /// </summary>
        public SnapshotValue(String name, String value, System.Collections.Hashtable attributes)
        {
            // A null table is swapped for an empty one so Attributes is never null after
            // construction, though the setter can still set it to null later.
            m_attributes = attributes;
            if (m_attributes == null)
            {
                m_attributes = new System.Collections.Hashtable();
            }

            Name = name;
            Value = value;
        }

        /// <summary>
        /// Value name
        /// </summary>
        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Value
        /// </summary>
        public String Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Value Attributes
        /// </summary>
        public System.Collections.Hashtable Attributes
        {
            get { return m_attributes; }
            set { m_attributes = value; }
        }
    }

    /// <summary>
    /// SnapshotBucket stores a collection of name/value pairs to be uploaded to a Snapshot
    /// </summary>
    public class SnapshotBucket
    {
        const String INVALID_SV_NAME = "INVALID_SNAPSHOTVALUE_NAME";
        const String INVALID_SB_NAME = "INVALID_SNAPSHOTBUCKET_NAME";
        const String INVALID_SB_VERSION = "INVALID_SNAPSHOTBUCKET_VERSION";

        List<SnapshotValue> m_values = null;
        List<SnapshotBucket> m_buckets = null;
        String m_name = String.Empty;
        String m_version = String.Empty;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SnapshotBucket()
        {
            Init();
        }

        /// <summary>
        /// Constructor sets name and version
        /// </summary>
        public SnapshotBucket(String name, String version)
        {
            // Lists are created before the properties are set, so Values and Buckets are never
            // null. This constructor keeps a blank name or version as given; placeholders are
            // applied only through AddBucket.
            Init();
            Name = name;
            BucketVersion = version;
        }

        private void Init()
        {
            m_values = new List<SnapshotValue>();
            m_buckets = new List<SnapshotBucket>();
        }

        /// <summary>
        /// Bucket name
        /// </summary>
        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Bucket version
        /// </summary>
        public String BucketVersion
        {
            get { return m_version; }
            set { m_version = value; }
        }

        /// <summary>
        /// List of values in this bucket
        /// </summary>
        public List<SnapshotValue> Values
        {
            // Only a getter, so the list object cannot be replaced, but callers can add to it
            // directly and skip the placeholder rules in AddValue.
            get { return m_values; }
        }

        /// <summary>
        /// List of arbitrarily shaped buckets
        /// </summary>
        public List<SnapshotBucket> Buckets
        {
            get { return m_buckets; }
        }

        /// <summary>
        /// Add a new value
        /// </summary>
        public SnapshotValue AddValue(String name, String value)
        {
            return AddValue(name, value, null);
        }

        /// <summary>
        /// Add a new value and attributes
        /// </summary>
        public SnapshotValue AddValue(String name, String value, System.Collections.Hashtable attributes)
        {
            // Null and empty names both become the fixed placeholder, so several unnamed values
            // can share one name; the value itself is never checked and may stay null.
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(name))
            {
                name = INVALID_SV_NAME;
            }

            SnapshotValue sbValue = new SnapshotValue(name, value, attributes);
            m_values.Add(sbValue);
            return sbValue;
        }

        /// <summary>
        /// Add a new value by passing in a SnapshotValue object
        /// </summary>
        public SnapshotValue AddValue(SnapshotValue value)
        {
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(value.Name))
            {
                value.Name = INVALID_SV_NAME;
            }

            // The passed object is added as is, not copied, and a blank name is overwritten on the
            // caller's instance; a null value throws before anything is added.
            m_values.Add(value);
            return value;
        }

        /// <summary>
        /// Add a bucket
        /// </summary>
        public SnapshotBucket AddBucket(String name, String version)
        {
            // Name and version are checked on their own, so a bucket with a name but no version
            // still gets only the placeholder version.
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(name))
            {
                name = INVALID_SB_NAME;
            }
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(version))
            {
                version = INVALID_SB_VERSION;
            }

            SnapshotBucket sbBucket = new SnapshotBucket(name, version);
            m_buckets.Add(sbBucket);
            return sbBucket;
        }

        /// <summary>
        /// Add a bucket by passing in a SnapshotBucket object
        /// </summary>
        public SnapshotBucket AddBucket(SnapshotBucket bucket)
        {
            // Blank name and version are replaced on the caller's own bucket, which is then added
            // by reference, so later changes to it show up in this tree; a null bucket throws
            // here.
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(bucket.Name))
            {
                bucket.Name = INVALID_SB_NAME;
            }
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(bucket.BucketVersion))
            {
                bucket.BucketVersion = INVALID_SB_VERSION;
            }

            m_buckets.Add(bucket);
            return bucket;
        }
    }

    /// <summary>
    /// Attribute that can be attached to a class to suppress
    /// the auto generated UI.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapshotSupressAutoUI : Attribute { }
}
