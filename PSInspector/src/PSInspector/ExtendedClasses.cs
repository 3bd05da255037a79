/*
 * Adapts PowerShell objects to the System.ComponentModel type-descriptor model so a property grid
 * can browse them as expandable trees. PowershellObjectWrapper shows a PowershellObject as a
 * "Type" row plus one row per property name, and fetches each value through a shared static
 * PropertiesQueue with a three-second wait. Each row's PowershellObjectWrapperPropertiesDescriptor
 * turns its captured value into another wrapper, or into a PowershellObjectCollection when the
 * value is an ICollection, so expanding a row builds the next level on demand. The collection
 * holds GridRecord name/value pairs, wrapped by its constructor and Add, and exposes each position
 * as a read-only "#n" property.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Management.Automation;
using System.Text;
using System.Threading;

namespace PSInspector
{
    #region Internal Classes

    /// <summary>
    /// Describes one item of a PowershellObjectCollection by position; every accessor reads the
    /// live collection at m_Index, so it reflects whatever record is at that index now.
    /// </summary>
    internal class PowershellCollectionPropertyDescriptor : PropertyDescriptor
    {
        private PowershellObjectCollection m_Collection;
        private int m_Index = -1;

        /// <summary>
        /// The descriptor name is the index with a hash prefix, e.g. index 2 gives "#2", matching
        /// the Name override below.
        /// </summary>
        public PowershellCollectionPropertyDescriptor(PowershellObjectCollection coll, int idx) : base("#" + idx.ToString(), null)
        {
            m_Collection = coll;
            m_Index = idx;
        }

        public override AttributeCollection Attributes
        {
            get
            {
                return new AttributeCollection();
            }
        }

        public override Type ComponentType
        {
            get
            {
                return m_Collection.GetType();
            }
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override string Description
        {
            get
            {
                // GridRecord does not override ToString, so this yields the record's type name
                // rather than its contents.
                return m_Collection[m_Index].ToString();
            }
        }

        public override string DisplayName
        {
            get
            {
                // Guards against an index past the end so a stale descriptor shows an empty label.
                if (m_Collection.Count > m_Index)
                    return m_Collection[m_Index].Name;
                return "";
            }
        }

        public override object GetValue(object component)
        {
            // The component argument is ignored; the value always comes from the stored collection
            // and index.
            return m_Collection[m_Index].Value;
        }

        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public override string Name
        {
            get
            {
                return "#" + m_Index.ToString();
            }
        }

        public override Type PropertyType
        {
            get
            {
                // Reports the runtime type of the stored value rather than a declared type.
                return m_Collection[m_Index].Value.GetType();
            }
        }

        /// <summary>
        /// The row is read-only, so resetting and setting do nothing.
        /// </summary>
        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }
    }

    #endregion

    #region Collections support for PowershellGridView

    /// <summary>
    /// A name/value pair used as one row of a PowershellObjectCollection; the name is fixed at
    /// construction, and the value can be replaced.
    /// </summary>
    public class GridRecord
    {
        private string m_Name;
        public GridRecord(string name, object value)
        {
            m_Name = name;
            m_Value = value;
        }
        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        private object m_Value;
        public object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }
    }

    /// <summary>
    /// The ExpandableObjectConverter attribute lets a property grid expand this collection into its
    /// indexed rows, which come from GetProperties below.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PowershellObjectCollection : CollectionBase, ICustomTypeDescriptor
    {
        public PowershellObjectCollection()
        {
        }

        /// <summary>
        /// Copies any ICollection; a null input gives an empty collection.
        /// </summary>
        public PowershellObjectCollection(ICollection col)
        {
            if (col != null)
            {
                int idx = 0;
                foreach (object obj in col)
                {
                    // Incremented before use and counted for every item, GridRecords included, so
                    // plain items are numbered from one: the third item in the input is named
                    // "[3]".
                    idx++;
                    GridRecord gr = obj as GridRecord;
                    if (gr != null)
                    {
                        // Values that are already wrappers are kept as they are, PowershellObject
                        // values are wrapped directly, and anything else is converted with
                        // AsPowershellObject first.
                        if (gr.Value is PowershellObjectWrapper)
                            List.Add(new GridRecord(gr.Name, gr.Value));
                        else
                        if (gr.Value is PowershellObject)
                            List.Add(new GridRecord(gr.Name, new PowershellObjectWrapper((PowershellObject)gr.Value)));
                        else
                            List.Add(new GridRecord(gr.Name, new PowershellObjectWrapper(PowershellObject.AsPowershellObject(gr.Value))));
                    }
                    else
                    {
                        List.Add(new GridRecord("[" + idx.ToString() + "]", new PowershellObjectWrapper(PowershellObject.AsPowershellObject(obj))));
                    }
                }
            }
        }

        /// <summary>
        /// Routes each item through Add so the same wrapping rules apply.
        /// </summary>
        public void AddRange(System.Collections.Generic.IList<GridRecord> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// A new GridRecord is always stored, so the caller's record is never held by the
        /// collection.
        /// </summary>
        public void Add(GridRecord item)
        {
            if (item.Value is PowershellObjectWrapper)
                List.Add(new GridRecord(item.Name, item.Value));
            else
            if (item.Value is PowershellObject)
                List.Add(new GridRecord(item.Name, new PowershellObjectWrapper((PowershellObject)item.Value)));
            else
            {
                try
                {
                    // A null value gets a wrapper around null, which ToString later shows as
                    // "$null".
                    if (item.Value == null)
                        List.Add(new GridRecord(item.Name, new PowershellObjectWrapper(null)));
                    else
                        List.Add(new GridRecord(item.Name, new PowershellObjectWrapper(PowershellObject.AsPowershellObject(item.Value))));
                }
                catch (Exception e)
                {
                    // If the conversion throws, the row shows the exception message instead of
                    // failing the whole add.
                    List.Add(new GridRecord(item.Name, new PowershellObjectWrapper(PowershellObject.AsPowershellObject(e.Message))));
                }
            }
        }

        public bool Contains(object value)
        {
            return List.Contains(value);
        }

        public int IndexOf(object value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Removes every record whose name matches gr.Name, ignoring case; the value is not
        /// compared.
        /// </summary>
        public void Remove(GridRecord gr)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (String.Compare(((GridRecord)List[i]).Name, gr.Name, true) == 0)
                {
                    List.RemoveAt(i);
                    // Steps back after a removal because the next record has shifted into index i.
                    i--;
                }
            }
        }

        /// <summary>
        /// Read-only indexer; it casts the stored item back to GridRecord.
        /// </summary>
        public GridRecord this[int index]
        {
            get
            {
                return (GridRecord)List[index];
            }
        }

        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Set by GetProperties; until that runs, GetDefaultProperty falls back to the standard
        /// lookup.
        /// </summary>
        PropertyDescriptor _defaultPropertyDescriptor;
        public PropertyDescriptor GetDefaultProperty()
        {
            return _defaultPropertyDescriptor ?? TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Builds one descriptor per stored record, named "#0", "#1" and so on in list order.
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < List.Count; i++)
            {
                PropertyDescriptor pd = new PowershellCollectionPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            // The first row becomes the default property; an empty collection clears it.
            _defaultPropertyDescriptor = pdc.Count > 0 ? pdc[0] : null;

            return pdc;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored; every row is returned.
            return GetProperties();
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        /// <summary>
        /// An empty string keeps the collapsed collection's own cell blank in a grid.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }

    /// <summary>
    /// Gives a wrapper its own ToString text when it is converted to a string, and otherwise keeps
    /// the expandable behaviour.
    /// </summary>
    internal class PowershellObjectConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(String) &&
                value is PowershellObjectWrapper)
            {
                return ((PowershellObjectWrapper)value).ToString();
            }

            return base.ConvertTo(context, culture, value, destType);
        }
    }

    /// <summary>
    /// One named row of a PowershellObjectWrapper; the value is captured when the descriptor is
    /// built, not read from the component later.
    /// </summary>
    public class PowershellObjectWrapperPropertiesDescriptor : PropertyDescriptor
    {
        PowershellObjectWrapper _mPowershellObjectWrapper;
        private string m_PorpertyName;
        private object m_PropertyValue;

        public PowershellObjectWrapperPropertiesDescriptor(PowershellObjectWrapper powershellWrapper, object monadPropValue, string monadPropName) : base(monadPropName, null)
        {
            _mPowershellObjectWrapper = powershellWrapper;
            m_PropertyValue = monadPropValue;
            m_PorpertyName = monadPropName;
        }

        public override Type ComponentType
        {
            get
            {
                return typeof(PowershellObjectWrapper);
            }
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override string Description
        {
            get
            {
                // E.g. a wrapper that prints "abc" and a property "Length" give "abc.Length".
                return _mPowershellObjectWrapper.ToString() + "." + m_PorpertyName;
            }
        }

        public override string DisplayName
        {
            get
            {
                return m_PorpertyName;
            }
        }

        /// <summary>
        /// Collections become PowershellObjectCollection so they expand into indexed rows; every
        /// other value, null included, is converted and wrapped so it can expand in turn.
        /// </summary>
        public override object GetValue(object component)
        {
            if (m_PropertyValue is ICollection)
                return new PowershellObjectCollection((ICollection)m_PropertyValue);
            return new PowershellObjectWrapper(PowershellObject.AsPowershellObject(m_PropertyValue));
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return typeof(PowershellObjectWrapper);
            }
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }
    }

    #endregion

    #region public class PowershellObjectWrapper

    /// <summary>
    /// PowershellObjectConverter supplies the string text for the wrapper's cell, and GetProperties
    /// supplies its child rows.
    /// </summary>
    [TypeConverter(typeof(PowershellObjectConverter))]
    public class PowershellObjectWrapper : ICustomTypeDescriptor
    {
        /// <summary>
        /// Maximum length, in characters, of the text produced by FormatObject and the point where
        /// FormatCollection stops adding items.
        /// </summary>
        private const int s_strTextSizeLimit = 2048;

        /// <summary>
        /// Shared by all wrappers; GetProperty replaces it after a timed-out lookup.
        /// </summary>
        static PropertiesQueue PropertiesQueue;

        public PowershellObjectWrapper(PowershellObject mo)
        {
            // Created lazily by the first wrapper constructed.
            if (PropertiesQueue == null)
            {
                PropertiesQueue = new PropertiesQueue();
            }

            _mPowershellObject = mo;
        }

        private PowershellObject _mPowershellObject;

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Produces "{a, b, c}" text; an empty collection yields "" because the builder is only
        /// created for the first item.
        /// </summary>
        private string FormatCollection(ICollection coll)
        {
            System.Text.StringBuilder colcontentStr = null;
            foreach (object obj in coll)
            {
                if (colcontentStr != null)
                {
                    colcontentStr.Append(", ");
                    // The length is checked after each separator, so once the text passes the
                    // limit it ends with ", ...}" and the remaining items are skipped.
                    if (colcontentStr.Length > s_strTextSizeLimit)
                    {
                        colcontentStr.Append("...");
                        break;
                    }
                    colcontentStr.Append(FormatObject(obj));
                }
                else
                {
                    colcontentStr = new System.Text.StringBuilder("{");
                    colcontentStr.Append(FormatObject(obj));
                }
            }

            // Closes the brace even after truncation, e.g. two items 1 and 2 give "{1, 2}".
            if (colcontentStr != null)
            {
                colcontentStr.Append("}");
                return colcontentStr.ToString();
            }

            return "";
        }

        /// <summary>
        /// Null prints as "$null"; nested collections are formatted recursively, so an inner list
        /// shows as braces inside braces.
        /// </summary>
        private string FormatObject(object obj)
        {
            if (obj == null)
                return "$null";
            string str = string.Empty;
            if (obj is ICollection)
                str = FormatCollection((ICollection)obj);
            else
                str = obj == null ? "" : obj.ToString() ?? "";
            // Any result longer than the limit is cut to exactly 2048 characters, which can drop a
            // collection's closing brace.
            if (str.Length > s_strTextSizeLimit)
            {
                str = str.Substring(0, s_strTextSizeLimit);
            }
            return str;
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Cached by GetProperties as its first row, the "Type" row.
        /// </summary>
        PropertyDescriptor _defaultPropertyDescriptor;
        public PropertyDescriptor GetDefaultProperty()
        {
            return _defaultPropertyDescriptor ?? TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            // A wrapper around null has no rows.
            if (_mPowershellObject != null)
            {
                // The first row holds the runtime type of the immediate base object under the name
                // "Type".
                pdc.Add(new PowershellObjectWrapperPropertiesDescriptor(this, _mPowershellObject.InternalObject.ImmediateBaseObject.GetType(), "Type"));

                foreach (var item in _mPowershellObject.PropertyNames)
                {
                    // Each value is fetched through GetProperty, so a slow property getter can
                    // block this loop for up to three seconds per property.
                    pdc.Add(new PowershellObjectWrapperPropertiesDescriptor(this, GetProperty<object>(item, _mPowershellObject.InternalObject), item));
                }
            }
            // The "Type" row becomes the default property when present.
            _defaultPropertyDescriptor = pdc.Count > 0 ? pdc[0] : null;
            return pdc;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Reads one property through the shared queue and waits for it; on timeout, missing
        /// property or cast failure the result is default(T).
        /// </summary>
        static T GetProperty<T>(string name, PSObject obj)
        {
            var res = default(T);
            var propertyReady = new AutoResetEvent(false);

            // The task writes res and signals the event; the caller only reads res after the wait
            // returns.
            PropertiesQueue.EnqueueTask(() =>
            {
                try
                {
                    var prop = obj.Properties[name];
                    if (prop != null)
                    {
                        // With T as object, as in GetProperties, this cast cannot fail; for other
                        // T a mismatched value is skipped by the handler below.
                        res = (T)prop.Value;
                    }
                }
                catch (System.InvalidCastException)
                {
                }
                catch (System.Exception err)
                {
                    // Other errors from the property getter are logged as warnings, and the row
                    // gets the default value.
                    Logger.StaticLogWarning(err);
                }
                // Signalled on every path through the task so the wait below ends early.
                propertyReady.Set();
            });

            // Waits three seconds; if the task has not finished, the queue is aborted and replaced
            // so later lookups start on a fresh queue, and default(T) is returned.
            if (!propertyReady.WaitOne(new TimeSpan(0, 0, 3)))
            {
                PropertiesQueue.Abort();
                PropertiesQueue = new PropertiesQueue();
            }

            return res;
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        public override string ToString()
        {
            if (_mPowershellObject != null)
            {
                var ps = _mPowershellObject.InternalObject;
                // Formats the unwrapped base object when there is one, so a string shows its text
                // rather than the PSObject wrapper's.
                if (ps != null && ps.BaseObject != null)
                    return FormatObject(ps.BaseObject);
            }
            // Without a base object the PowershellObject itself is formatted; a null one prints
            // "$null".
            return FormatObject(_mPowershellObject);
        }
    }

    #endregion
}
