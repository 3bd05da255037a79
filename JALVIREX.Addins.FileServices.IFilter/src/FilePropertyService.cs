/*
 * Reads a file's properties through a native IFilter wrapper and turns them into framework
 * property objects, reached through a lazily created single instance. GetFileProperties calls the
 * wrapper once and gets back raw properties plus a numeric return code. The code either becomes an
 * exception carried inside the result or lets processing go on. Each raw property is then matched
 * to a definition in the supplied configuration by its IDs, data type and provider ID. Errors from
 * the return code or from the mapping step come back as ProcessedWithErrors results rather than as
 * thrown exceptions.
 */
using System;
using System.Collections.Generic;

using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.Configuration;
using JALVIREX.SDK.Common;
using Common.ManagedUtils;
using JALVIREX.Common.Utils;
using Common.ManagedUtils.PropertyUtil;
using IFilterWrapper;
using System.Diagnostics;
using System.Reflection;

namespace JALVIREX.Addins.FileServices.IFilter
{
    public class FilePropertyService
    {
        /// <summary>
        /// Codes returned through the wrapper's out parameter; any other value reaches the default
        /// branch in GetFileProperties.
        /// </summary>
        private enum ErrorCode
        {
            None = 0,

            IFilterNotFound = 1,

            ObjectCorruptError = 2,

            ObjectAccessError = 3,

            NotSupported = 4,
        }

        /// <summary>
        /// The false argument selects LazyThreadSafetyMode.None, so the instance is created on the
        /// first read of Instance without locking.
        /// </summary>
        private static readonly Lazy<FilePropertyService> lazy = new Lazy<FilePropertyService>(() =>
        {
            return new FilePropertyService();
        }, false);

        /// <summary>
        ///     Gets the instance.
        /// </summary>
        /// <value>
        ///     The instance.
        /// </value>
        public static FilePropertyService Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        /// <summary>
        /// Gets the file properties.
        /// </summary>
        public GetFilePropertiesResult GetFileProperties(
            SourceFile file,
            ProviderPropertyManagerInstance propertyManagerInstance,
            FilePropertyCfgMgr propertyCfg,
            string providerId)
        {
            if (propertyManagerInstance == null)
            {
                throw new ArgumentNullException(nameof(propertyManagerInstance));
            }

            if (propertyCfg == null)
            {
                throw new ArgumentNullException(nameof(propertyCfg));
            }

            IFilterWrapper.IFilterWrapper iFilter = new IFilterWrapper.IFilterWrapper();
            int ret;
            FilePropertyData[] properties;
            try
            {
                properties = iFilter.GetFileProperties(file.FileName, out ret);// returns error i.e not found
            }
            catch (Exception ex)
            {
                throw new Exception(Resource.IFilterInitializationError, ex);
            }

            // This setting is read before the switch because the not-found branch uses it to
            // choose between failing and carrying on.
            ProviderPropertyValue returnBasicPropsIfIFilterNotFound =
                propertyManagerInstance.GetProperty(ProviderPropertyNames.ReturnBasicPropertiesIfIFilterNotFound);
            bool returnBasicPropsIfNotFound = returnBasicPropsIfIFilterNotFound.GetValueAsBool();
            Exception iFilterException = null;
            bool filterNotFoundAndBasicProps = false;
            switch (ret)
            {
                case (int)ErrorCode.ObjectAccessError:
                    iFilterException = new Exception(string.Format(Resource.IFilterObjectAccessError, file.FileName));
                    break;

                case (int)ErrorCode.ObjectCorruptError:
                    iFilterException = new Exception(string.Format(Resource.IFilterObjectCorruptError, file.FileName));
                    break;

                // With the setting on, no exception is set, so processing continues with whatever
                // the wrapper returned and the result entry later reports True. With it off, the
                // call fails with the not-found message.
                case (int)ErrorCode.IFilterNotFound:
                    filterNotFoundAndBasicProps = true;
                    iFilterException = returnBasicPropsIfNotFound ? null : new Exception(Resource.IFilterNotFound);
                    break;

                case (int)ErrorCode.None:
                    break;

                // An unrecognised code, for example 7, produces the unknown-exception message
                // formatted with that number.
                default:
                    iFilterException = new Exception(string.Format(Resource.IFilterUnknownException, ret));
                    break;
            }

            List<ProviderPropertyResult> _resultProperties = new List<ProviderPropertyResult>();
            List<FileProperty> _fileProperties = new List<FileProperty>();

            // Every code-reported error stops here with empty lists, before any configuration
            // lookup runs.
            if (iFilterException != null)
            {
                return new GetFilePropertiesResult(_fileProperties.ToEmptyArray(), _resultProperties.ToEmptyArray(), ProcessedStatus.ProcessedWithErrors, iFilterException);
            }

            try
            {
                // The entry is added only when the setting is a provider property. Its value
                // records whether the basic-properties fallback was taken, so a normal read
                // reports False.
                if (returnBasicPropsIfIFilterNotFound.IsProviderProperty)
                {
                    _resultProperties.Add(
                        new ProviderPropertyResult(
                            returnBasicPropsIfIFilterNotFound.Property.PropertyResult.Name,
                            filterNotFoundAndBasicProps ? "True" : "False",
                            /*Mandatory */ true,
                            TraceEventType.Information, string.Empty));
                }

                // A null array is tolerated and yields no file properties, only the provider
                // property entry.
                if (properties != null)
                {
                    foreach (FilePropertyData FProperty in properties)
                    {
                        // A matched definition receives the raw value and is collected.
                        FilePropertyDefinitionResult result = propertyCfg.GetFilePropertyDefinition(FProperty.m_PropertyID, FProperty.m_PropertySetID, FProperty.m_DataType, providerId);

                        if (result.Success)
                        {
                            FileProperty property = result.FilePropertyDefinition;
                            property.Value = FProperty.m_PropertyValue;
                            _fileProperties.Add(property);
                        }
                        else
                        {
                            // An unmatched property goes to the shared handler; if the handler
                            // throws, the catch below returns a ProcessedWithErrors result
                            // carrying that exception.
                            FilePropertyUtilily.HandleFilePropertyDefinitionResultException(result.Exception, result.FilePropertyDefinition);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return new GetFilePropertiesResult(_fileProperties.ToEmptyArray(), _resultProperties.ToEmptyArray(), ProcessedStatus.ProcessedWithErrors, ex);
            }

            // Reached only when the return code was None, or was not-found with the fallback on,
            // and no exception occurred during mapping.
            return new GetFilePropertiesResult(_fileProperties.ToArray(), _resultProperties.ToArray(), ProcessedStatus.Processed, null);
        }
    }
}
