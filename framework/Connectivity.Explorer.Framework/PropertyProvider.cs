using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The properties a grid shows for one type of explorer object: the definitions (the
    /// columns), loaded from a definition provider, and the values, read by a value provider for
    /// the objects the grid holds.
    /// </summary>
    public partial class PropertyProvider
    {
        private PropertyDefinitionDictionary m_definitions;

        public PropertyProvider(Type objectType)
        {
            ObjectType = objectType;
        }

        /// <summary> The type of explorer object whose properties this provides. </summary>
        public Type ObjectType { get; private set; }

        /// <summary> The display name of the property set. </summary>
        public string Name { get; set; }

        public IPropertyDefinitionProvider DefinitionProvider { get; set; }

        public IPropertyValueProvider ValueProvider { get; set; }

        /// <summary> The definitions, loaded from the definition provider on first use. </summary>
        public virtual PropertyDefinitionDictionary Definitions
        {
            get
            {
                if (m_definitions == null)
                    ReloadDefinitions();
                return m_definitions;
            }
        }

        /// <summary> Loads the definitions again from the definition provider. </summary>
        public virtual void ReloadDefinitions()
        {
            m_definitions = DefinitionProvider != null ? DefinitionProvider.LoadDefinitions() : new PropertyDefinitionDictionary();
        }

        /// <summary> Reads the values in the background, reporting them to the worker as they come. </summary>
        public virtual void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            if (ValueProvider != null)
                ValueProvider.GetPropertyValues(worker, args);
        }

        /// <summary> Reads the values of the definitions for the objects. </summary>
        public virtual PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            return ValueProvider != null ? ValueProvider.GetPropertyValues(args) : new PropertyRetrievalValues();
        }

        /// <summary> The type of the saved grid layout for a grid context; null when there is none. </summary>
        public virtual Type GetPersistentGridStateType(string context)
        {
            return DefinitionProvider != null ? DefinitionProvider.GetPersistentGridStateType(context) : null;
        }

        /// <summary> Supplies the definitions and how their cells look. </summary>
        public interface IPropertyDefinitionProvider
        {
            PropertyDefinitionDictionary LoadDefinitions();

            Image GetPropertyHeaderImage(PropertyDefinition propDef);

            void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, AppearanceObject appearance);

            Type GetPersistentGridStateType(string context);

            string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue);

            string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strDisplayValue);
        }

        /// <summary> Reads property values of explorer objects. </summary>
        public interface IPropertyValueProvider
        {
            void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args);

            PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args);

            /// <summary> Forgets values that are computed and cached per object. </summary>
            void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects);
        }

        /// <summary> The objects and the definitions whose values are asked for. </summary>
        public class PropertyRetrievalArguments
        {
            public PropertyRetrievalArguments(IExplorerObject[] retrievalObjects, ICollection<PropertyDefinition> definitions)
            {
                RetrievalObjects = retrievalObjects ?? new IExplorerObject[0];
                Definitions = definitions ?? new List<PropertyDefinition>();
            }

            public PropertyRetrievalArguments(IEnumerable<IExplorerObject> retrievalObjects, ICollection<PropertyDefinition> definitions)
                : this(retrievalObjects == null ? null : new List<IExplorerObject>(retrievalObjects).ToArray(), definitions)
            {
            }

            public IExplorerObject[] RetrievalObjects { get; private set; }

            public ICollection<PropertyDefinition> Definitions { get; private set; }
        }

        /// <summary> Property values by object, then by the definition's system name. </summary>
        public class PropertyRetrievalValues
        {
            private readonly Dictionary<object, Dictionary<string, object>> m_values = new Dictionary<object, Dictionary<string, object>>();

            public void SetValue(object explorerObject, string systemName, object value)
            {
                Dictionary<string, object> values;
                if (!m_values.TryGetValue(explorerObject, out values))
                    m_values[explorerObject] = values = new Dictionary<string, object>();
                values[systemName] = value;
            }

            /// <summary> The value, or null when none was read. </summary>
            public object GetValue(object explorerObject, string systemName)
            {
                Dictionary<string, object> values;
                object value;
                return m_values.TryGetValue(explorerObject, out values) && values.TryGetValue(systemName, out value) ? value : null;
            }

            /// <summary> Whether values were read for the object. </summary>
            public bool HasValues(object explorerObject)
            {
                Dictionary<string, object> values;
                return m_values.TryGetValue(explorerObject, out values) && values.Count > 0;
            }

            /// <summary> The system names of the values read for the object (empty when none). </summary>
            public ICollection<string> GetValueKeys(object explorerObject)
            {
                Dictionary<string, object> values;
                return m_values.TryGetValue(explorerObject, out values) ? (ICollection<string>)values.Keys : new List<string>();
            }

            /// <summary> The objects that have values. </summary>
            public ICollection<object> Objects
            {
                get { return m_values.Keys; }
            }

            /// <summary> The explorer objects that have values. </summary>
            public IEnumerable<IExplorerObject> ExplorerObjects
            {
                get { return System.Linq.Enumerable.OfType<IExplorerObject>(m_values.Keys); }
            }

            /// <summary> Takes every value of the other set; its values win. </summary>
            public void Merge(PropertyRetrievalValues other)
            {
                if (other == null)
                    return;
                foreach (KeyValuePair<object, Dictionary<string, object>> entry in other.m_values)
                    foreach (KeyValuePair<string, object> value in entry.Value)
                        SetValue(entry.Key, value.Key, value.Value);
            }

            /// <summary> Values from a table of objects to tables of system name to value. </summary>
            public static PropertyRetrievalValues FromHashtable(Hashtable results)
            {
                PropertyRetrievalValues values = new PropertyRetrievalValues();
                foreach (DictionaryEntry entry in results)
                {
                    Hashtable props = entry.Value as Hashtable;
                    if (props == null)
                        continue;
                    foreach (DictionaryEntry prop in props)
                        values.SetValue(entry.Key, (string)prop.Key, prop.Value);
                }
                return values;
            }
        }

        /// <summary> One batch of values that a background read reports. </summary>
        public class PropertyRetrievalIncrementalResults
        {
            public PropertyRetrievalIncrementalResults(PropertyRetrievalValues values, ICollection<PropertyDefinition> definitions)
            {
                Values = values;
                Definitions = definitions;
            }

            public PropertyRetrievalValues Values { get; private set; }

            public ICollection<PropertyDefinition> Definitions { get; private set; }
        }
    }

    /// <summary>
    /// The properties of several providers as one: the definitions of all of them, and the values
    /// each reads for the definitions that are its own (or that the value provider given reads).
    /// </summary>
    public class MultiPropertyProvider : PropertyProvider
    {
        private PropertyDefinitionDictionary m_definitions;
        private int m_mergedProviders;

        public MultiPropertyProvider(Type objectType)
            : base(objectType)
        {
        }

        public List<PropertyProvider> Providers { get; } = new List<PropertyProvider>();

        /// <summary> The type of the saved grid layout, when the combined provider names one itself. </summary>
        public Type GridStateType { get; set; }

        public override PropertyDefinitionDictionary Definitions
        {
            get
            {
                if (m_definitions == null)
                    ReloadDefinitions();
                // Providers added after the definitions were first read join them too.
                for (; m_mergedProviders < Providers.Count; m_mergedProviders++)
                    Merge(Providers[m_mergedProviders]);
                return m_definitions;
            }
        }

        public override void ReloadDefinitions()
        {
            m_definitions = new PropertyDefinitionDictionary();
            foreach (PropertyProvider provider in Providers)
            {
                provider.ReloadDefinitions();
                Merge(provider);
            }
            m_mergedProviders = Providers.Count;
        }

        private void Merge(PropertyProvider provider)
        {
            foreach (PropertyDefinition definition in provider.Definitions.Values)
                if (!m_definitions.ContainsKey(definition.SystemName))
                    m_definitions.Add(definition);
        }

        public override void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            worker.ReportProgress(100, new PropertyRetrievalIncrementalResults(GetPropertyValues(args), args.Definitions));
        }

        public override PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            // A value provider given to the combined provider reads every value itself.
            if (ValueProvider != null)
                return base.GetPropertyValues(args);
            PropertyRetrievalValues values = new PropertyRetrievalValues();
            foreach (PropertyProvider provider in Providers)
            {
                List<PropertyDefinition> own = new List<PropertyDefinition>();
                foreach (PropertyDefinition definition in args.Definitions)
                    if (provider.Definitions.ContainsKey(definition.SystemName))
                        own.Add(definition);
                if (own.Count > 0)
                    values.Merge(provider.GetPropertyValues(new PropertyRetrievalArguments(args.RetrievalObjects, own)));
            }
            return values;
        }

        public override Type GetPersistentGridStateType(string context)
        {
            if (GridStateType != null)
                return GridStateType;
            foreach (PropertyProvider provider in Providers)
            {
                Type type = provider.GetPersistentGridStateType(context);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
