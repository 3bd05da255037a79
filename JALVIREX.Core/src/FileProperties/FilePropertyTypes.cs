/*
 * Defines core-side file property records that mirror the add-in host views, with helpers that
 * convert between the two, plus the per-provider and combined results of a property-definition
 * request. FileProperty.Convert copies each field of a host property and casts its enums.
 * FilePropertyIn.MAFList goes the other way, for values about to be written.
 * FilePropertyDefinitionResult gathers FilePropertyDefinitionServiceResult items and works out its
 * success and provider-failure flags once, when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HostFileProperties = JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;

namespace JALVIREX.Core.FileProperties
{
    /// <summary>
    /// One property of a file, as a provider reported it.
    /// </summary>
    [Serializable]
    public class FileProperty
    {
        /// <summary>
        /// Only stores its arguments; nothing is checked or defaulted, so null values reach the
        /// properties unchanged.
        /// </summary>
        public FileProperty(string propId, string propSetId, DataTypeEnum propertyDataType, object value, string name, string displayName,
            ReadWriteEnum readWrite, bool canRemove, bool canCreateNew, ClassificationEnum classification, string globalKey, object tag,
            string providerId, bool isDefined, Exception exception)
        {
            PropId = propId;
            PropSetId = propSetId;
            PropertyDataType = propertyDataType;
            Value = value;
            Name = name;
            DisplayName = displayName;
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
        public DataTypeEnum PropertyDataType { get; private set; }
        public object Value { get; private set; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public ReadWriteEnum ReadWrite { get; private set; }
        public bool CanRemove { get; private set; }
        public bool CanCreateNew { get; private set; }
        public ClassificationEnum Classification { get; private set; }
        public string GlobalKey { get; private set; }
        public object Tag { get; private set; }
        public string ProviderId { get; private set; }
        public bool IsDefined { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>
        /// Copies the host-view property field by field. The data type, read/write and
        /// classification enums are converted by cast, so they keep their numeric value; this gives
        /// the right member only while the core and host enums share the same numbering.
        /// </summary>
        internal static FileProperty Convert(HostFileProperties.FileProperty prop)
        {
            return new FileProperty(prop.PropId, prop.PropSetId, (DataTypeEnum)prop.PropertyDataType, prop.Value, prop.Name, prop.DisplayName,
                (ReadWriteEnum)prop.ReadWrite, prop.CanRemove, prop.CanCreateNew, (ClassificationEnum)prop.Classification, prop.GlobalKey, prop.Tag,
                prop.ProviderId, prop.IsDefined, prop.Exception);
        }
    }

    /// <summary>
    /// A property value to write to a file.
    /// </summary>
    [Serializable]
    public class FilePropertyIn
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
        public object Value { get; private set; }

        /// <summary>
        /// Converts core write values into host-view values for a provider call. A null sequence
        /// gives an empty list rather than null, so the result can be passed straight on. The data
        /// type enum is cast by number.
        /// </summary>
        internal static IList<HostFileProperties.FilePropertyIn> MAFList(IEnumerable<FilePropertyIn> props)
        {
            var list = new List<HostFileProperties.FilePropertyIn>();
            if (props != null)
            {
                list.AddRange(props.Select(p => new HostFileProperties.FilePropertyIn(p.PropId, p.PropSetId, (HostFileProperties.DataTypeEnum)p.PropertyDataType, p.Value)));
            }
            return list;
        }
    }

    /// <summary>
    /// One provider's property definition (or its failure).
    /// </summary>
    public class FilePropertyDefinitionServiceResult : OperationProperties.IProviderResultProperties
    {
        public FilePropertyDefinitionServiceResult(Guid providerId, string providerName, FileProperty filePropertyDefinition, Exception exception)
        {
            Id = providerId;
            Name = providerName;
            FilePropertyDefinition = filePropertyDefinition;
            Exception = exception;
            // The result-property list starts empty; nothing in this type adds to it.
            ResultProperties = new List<OperationProperties.ProviderPropertyResult>();
        }

        public Guid Id { get; private set; }
        public string Name { get; private set; }
        public FileProperty FilePropertyDefinition { get; private set; }
        public Exception Exception { get; private set; }
        public IList<OperationProperties.ProviderPropertyResult> ResultProperties { get; private set; }
    }

    /// <summary>
    /// The answer to a property-definition request: one result per provider that supports the file.
    /// </summary>
    public class FilePropertyDefinitionResult : OperationProperties.IResultPropertiesDictionary
    {
        private IDictionary<string, OperationProperties.ProviderPropertyResult> m_returnPropsDict;

        /// <summary>
        /// A null results sequence becomes an empty list. Success depends only on the request-level
        /// exception, while ProviderFailureOccurred is true as soon as any provider result has an
        /// exception. So a request can succeed overall and still report a provider failure. Both
        /// flags are computed here once and do not follow later changes.
        /// </summary>
        public FilePropertyDefinitionResult(IEnumerable<FilePropertyDefinitionServiceResult> results, Exception exception)
        {
            FilePropertyDefinitionProviderResults = results ?? new List<FilePropertyDefinitionServiceResult>();
            Exception = exception;
            Success = exception == null;
            ProviderFailureOccurred = FilePropertyDefinitionProviderResults.Any(r => r.Exception != null);
        }

        public bool Success { get; private set; }
        public Exception Exception { get; private set; }
        public bool ProviderFailureOccurred { get; private set; }
        public IEnumerable<FilePropertyDefinitionServiceResult> FilePropertyDefinitionProviderResults { get; private set; }

        public IDictionary<string, OperationProperties.ProviderPropertyResult> ResultPropertiesDictionary
        {
            get
            {
                // Built from the provider results on first read and then kept, so every later read
                // returns the same dictionary instance.
                return m_returnPropsDict ?? (m_returnPropsDict = Utils.CurrencyUtil.GetResultPropertiesDictionary(FilePropertyDefinitionProviderResults));
            }
        }
    }
}
