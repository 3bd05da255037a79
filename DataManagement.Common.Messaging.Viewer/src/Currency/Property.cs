/*
 * Holds one named value shown in the message viewer and, recursively, a list of nested Property
 * entries built from the PropertyValue's own named properties. The constructor keeps the
 * PropertyValue and derives the display strings from it. UpdateProperty later overwrites those
 * strings and merges incoming nested entries by display name. Equality and hashing use only
 * DisplayName, which is what lets the merge and any collection lookup find an existing entry
 * whatever its value. Clone rebuilds from the kept PropertyValue and then copies the current
 * strings and nested entries, because updates never replace that kept value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using DataManagement.Common.Messaging.Viewer.Utils;

namespace DataManagement.Common.Messaging.Viewer.Currency
{
    /// <summary>
    /// A property.  A property has a Name and a value.  A property value may carry
    /// additional named property values of its own.
    /// </summary>
    public class Property : NotifyPropertyChangedAbstractBase, ICloneable
    {
        /// <summary>
        /// Set once by the constructor and never changed by UpdateProperty, so Clone must copy the
        /// updated fields explicitly.
        /// </summary>
        private PropertyValue m_propValue;
        private string m_Name;
        private string m_value;
        private string m_detailedValue;
        private int m_orderIdx;
        /// <summary>
        /// Created with the object, so it is never null and ValuePropsIcon can read its Count
        /// directly.
        /// </summary>
        private ObservableCollectionEx<Property> m_propertyValueProperties = new ObservableCollectionEx<Property>();

        public Property(string systemName, string displayName, PropertyValue value, bool isSystem)
        {
            m_propValue = value;
            DisplayName = displayName;
            // A value with nested properties shows the type name of object[] ("Object[]") as its
            // text instead of its own Value; its contents appear in PropertyValues instead.
            Value = m_propValue.HasProperties ? typeof(object[]).Name : m_propValue.Value;
            DetailedValue = m_propValue.ExtendedValue;
            SystemName = systemName;
            IsSystem = isSystem;

            // Additional properties
            if (m_propValue.HasProperties)
            {
                foreach (KeyValuePair<string, PropertyValue> kvp in m_propValue.Properties)
                {
                    // Nested entries use the key as both system and display name and are never
                    // system properties; the recursion builds the whole tree.
                    m_propertyValueProperties.Add(new Property(kvp.Key, kvp.Key, kvp.Value, false));
                }
            }
        }

        public Property(string systemName, string displayName, PropertyValue value, bool isSystem, int orderIdx)
            : this(systemName, displayName, value, isSystem)
            
        {
            // Written to the field directly rather than through the OrderIdx setter.
            m_orderIdx = orderIdx;
        }

        
        public void UpdateProperty(PropertyValue value)
        {
            Value = value.HasProperties ? typeof(object[]).Name : value.Value;
            DetailedValue = value.ExtendedValue;

            // Additional properties
            if (value.HasProperties)
            {
                // Merge example: with existing nested entries [a, c] and an update carrying a and
                // b, a is replaced at index 0, b is appended and c is kept, giving [a', c, b].
                // Entries missing from an update are never removed.
                foreach (KeyValuePair<string, PropertyValue> kvp in value.Properties)
                {
                    Property p = new Property(kvp.Key, kvp.Key, kvp.Value, false);
                    // The Equals override compares DisplayName only, so an entry with the same key
                    // is found whatever its value.
                    int idx = m_propertyValueProperties.IndexOf(p);
                    if (idx < 0)
                    {
                        m_propertyValueProperties.Add(p);
                    }
                    else
                    {
                        m_propertyValueProperties[idx] = p;
                    }
                }
            }
        }


        public string DisplayName
        {
            get
            {
                // A null name reads as empty, so null and empty names are treated alike by Equals
                // and GetHashCode.
                if (m_Name != null)
                {
                    return m_Name;
                }
                else
                {
                    return string.Empty;
                }
            }
            private set
            {
                ChangeProperty("DisplayName", ref m_Name, ref value);
            }
        }

        public string Value
        {
            get
            {
                if (m_value != null)
                {
                    return m_value;
                }
                else
                {
                    return string.Empty;
                }
            }
            internal set
            {
                ChangeProperty("Value", ref m_value, ref value);
            }
        }

        public string DetailedValue
        {
            get
            {
                if (m_detailedValue != null)
                {
                    return m_detailedValue;
                }
                else
                {
                    return string.Empty;
                }
            }
            private set
            {
                ChangeProperty("DetailedValue", ref m_detailedValue, ref value);
            }
        }

        /// <summary>
        /// This index only has meaning when identifying certain system properties in a GUI
        /// </summary>
        public int OrderIdx
        {
            get { return m_orderIdx; }
            private set { ChangeProperty("OrderIdx", ref m_orderIdx, ref value); }
        }

        public bool IsSystem { get; private set;}

        public ObservableCollectionEx<Property> PropertyValues
        {
            get
            {
                return m_propertyValueProperties;
            }
        }

        public string SystemName { get; internal set; }


        public BitmapSource WarningIcon
        {
            get
            {
                return ImageMgr.WarningIcon;
            }
        }

        public BitmapSource AdminIcon
        {
            get
            {
                return ImageMgr.WarningIcon;
            }
        }

        public BitmapSource ValuePropsIcon
        {
            get
            {
                // Null when there are no nested entries, so no icon is shown.
                return (m_propertyValueProperties.Count > 0) ? ImageMgr.ValuePropsIcon : null;
            }
        }

        public BitmapSource PropDetailsIcon
        {
            get
            {
                // DetailedValue maps null to empty, so a null or an empty ExtendedValue both give
                // no icon.
                return (DetailedValue != string.Empty) ? ImageMgr.PropDetailsIcon : null;
            }
        }


        
        public override bool Equals(object obj)
        {
            // Properties do not need individual equality checks in messages
            if (!(obj is Property))
            {
                return false;
            }

            // Compare display names, but not overall value!
            Property prop = (Property)obj;
            // string.Compare with no options is culture-sensitive and case-sensitive, so "Name"
            // and "name" count as different properties.
            return string.Compare(this.DisplayName, prop.DisplayName) == 0;
        }

        public override int GetHashCode()
        {
            // Hashes the same DisplayName that Equals compares, so equal properties always hash
            // alike.
            return this.DisplayName.GetHashCode();
        }

        public object Clone()
        {
            // The clone carries the current value, detail, nested entries and OrderIdx.
            Property copy = new Property(this.SystemName, this.DisplayName, m_propValue, this.IsSystem, m_orderIdx);
            copy.m_value = m_value;
            copy.m_detailedValue = m_detailedValue;
            // The constructor rebuilt the nested entries from the kept PropertyValue, which may
            // predate later updates. Those entries are discarded and replaced with deep clones of
            // the current ones.
            copy.m_propertyValueProperties.Clear();
            foreach (Property p in m_propertyValueProperties)
            {
                copy.m_propertyValueProperties.Add((Property)p.Clone());
            }
            return copy;
        }
    }
}
