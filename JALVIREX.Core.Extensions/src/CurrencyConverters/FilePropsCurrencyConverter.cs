/*
 * Maps file-property results from the core FileProperties types into the Service.Contracts types,
 * copying scalars, casting enums by numeric value and turning each nested collection into an
 * array. The top-level Get, Update and Define results call the matching per-provider
 * service-result converter for every provider entry, which in turn calls ToFileProperty or
 * ToUpdatedFileProperty for each property. Every exception field at every level goes through
 * ConvertExceptionToString on this same instance, so a subclass override changes the text for the
 * whole tree. Provider result properties are handed to a fresh ProviderPropertyCurrencyConverter,
 * which keeps no state.
 */
using System;
using System.Linq;
using JALVIREX.Service.Contracts;
using JALVIREX.Core.FileProperties;
using JALVIREX.Core.Extensions.CurrencyExtension;

namespace JALVIREX.Core.Extensions.CurrencyConverters
{
    /// <summary>
    /// Exception formatting comes from the base class; the converter itself holds no fields, so one
    /// instance can serve any number of calls.
    /// </summary>
    public class FilePropsCurrencyConverter : FileCurrencyConverterBase
    {
        #region Convert Method

        /// <summary>
        /// Copies every field one to one; PropertyDataType, ReadWrite and Classification are cast
        /// by underlying integer, so the core and contract enums must keep the same numeric values
        /// or a value lands on the wrong member without any error.
        /// </summary>
        public Service.Contracts.FileProperty ToFileProperty(FileProperties.FileProperty fProp)
        {
            return new Service.Contracts.FileProperty()
            {
                PropId = fProp.PropId,
                PropSetId = fProp.PropSetId,
                PropertyDataType = (Service.Contracts.DataTypeEnum)fProp.PropertyDataType,
                Value = fProp.Value,
                Name = fProp.Name,
                DisplayName = fProp.DisplayName,
                ReadWrite = (Service.Contracts.ReadWriteEnum)fProp.ReadWrite,
                CanRemove = fProp.CanRemove,
                CanCreateNew = fProp.CanCreateNew,
                Classification = (Service.Contracts.ClassificationEnum)fProp.Classification,
                GlobalKey = fProp.GlobalKey,
                Tag = fProp.Tag,
                ProviderId = fProp.ProviderId,
                IsDefined = fProp.IsDefined,
                Exception = ConvertExceptionToString(fProp.Exception)
            };
        }

        /// <summary>
        /// Builds the full get result: each provider entry becomes a service result through
        /// ToGetFilePropertiesServiceResult, and only the Values of ResultPropertiesDictionary are
        /// kept, so the dictionary keys do not reach the contract and array order follows the
        /// dictionary's enumeration.
        /// </summary>
        public Service.Contracts.GetFilePropertiesResult ToGetFilePropertiesResult(FileProperties.GetFilePropertiesResult getPropRes)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            // Both elapsed times pass through CurrencyExtensions.ToTicks, the same extension the
            // service-result converters call in instance form.
            return new Service.Contracts.GetFilePropertiesResult()
            {
                FileName = getPropRes.FileName,
                Success = getPropRes.Success,
                Exception = ConvertExceptionToString(getPropRes.Exception),
                ProviderFailureOccurred = getPropRes.ProviderFailureOccurred,
                IsCached = getPropRes.IsCached,
                ElapsedExecutionTime = CurrencyExtensions.ToTicks(getPropRes.ElapsedExecutionTime),
                ElapsedProviderServiceExecutionTime = CurrencyExtensions.ToTicks(getPropRes.ElapsedProviderServiceExecutionTime),
                FileProperties = getPropRes.FileProperties.ToArray(x => this.ToFileProperty(x)),
                FilePropertyProviderResults = getPropRes.FilePropertyProviderResults.ToArray(x => this.ToGetFilePropertiesServiceResult(x)),
                ResultPropertiesArray = getPropRes.ResultPropertiesDictionary.Values.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x))
            };
        }

        /// <summary>
        /// Per-provider part of a get result; called once for each entry of
        /// FilePropertyProviderResults, with its own property list and result properties.
        /// </summary>
        public Service.Contracts.GetFilePropertiesServiceResult ToGetFilePropertiesServiceResult(FileProperties.GetFilePropertiesServiceResult getRes)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            return new Service.Contracts.GetFilePropertiesServiceResult()
            {
                Name = getRes.Name,
                FileProperties = getRes.FileProperties.ToArray(x => this.ToFileProperty(x)),
                ResultProperties = getRes.ResultProperties.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x)),
                Exception = ConvertExceptionToString(getRes.Exception),
                ElapsedTime = getRes.ElapsedTime.ToTicks()
            };
        }

        /* Update File Properties */

        public Service.Contracts.UpdatedFileProperty ToUpdatedFileProperty(FileProperties.UpdatedFileProperty updProp)
        {
            // Wraps a converted FileProperty with the update outcome; Status is cast by numeric
            // value to OperationStatus, so both enums must keep matching values.
            return new Service.Contracts.UpdatedFileProperty()
            {
                FileProperty = this.ToFileProperty(updProp.FileProperty),
                Status = (Service.Contracts.OperationStatus)updProp.Status,
                Description = updProp.Description,
                Exception = ConvertExceptionToString(updProp.Exception)
            };
        }

        /// <summary>
        /// Update counterpart of ToGetFilePropertiesResult: per-provider results go through
        /// ToUpdateFilePropertiesServiceResult and result-property keys are dropped the same way.
        /// </summary>
        public Service.Contracts.UpdateFilePropertiesResult ToUpdateFilePropertiesResult(FileProperties.UpdateFilePropertiesResult result)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            return new Service.Contracts.UpdateFilePropertiesResult()
            {
                FileName = result.FileName,
                Success = result.Success,
                Exception = ConvertExceptionToString(result.Exception),
                ProviderFailureOccurred = result.ProviderFailureOccurred,
                UpdateFilePropertyProvidersResults = result.UpdateFilePropertyProvidersResults.ToArray(x => this.ToUpdateFilePropertiesServiceResult(x)),
                ResultPropertiesArray = result.ResultPropertiesDictionary.Values.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x)),
                ElapsedExecutionTime = CurrencyExtensions.ToTicks(result.ElapsedExecutionTime),
                ElapsedProviderServiceExecutionTime = CurrencyExtensions.ToTicks(result.ElapsedProviderServiceExecutionTime)
            };
        }

        /// <summary>
        /// Converts one provider's update outcome, turning each updated property through
        /// ToUpdatedFileProperty and carrying the provider-level failure flag unchanged.
        /// </summary>
        public Service.Contracts.UpdateFilePropertiesServiceResult ToUpdateFilePropertiesServiceResult(FileProperties.UpdateFilePropertiesServiceResult result)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            return new Service.Contracts.UpdateFilePropertiesServiceResult()
            {
                Name = result.Name,
                UpdatedFileProperties = result.UpdatedFileProperties.ToArray(x => this.ToUpdatedFileProperty(x)),
                UpdatedFilePropertyFailureOccurred = result.UpdatedFilePropertyFailureOccurred,
                ResultProperties = result.ResultProperties.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x)),
                ElapsedTime = result.ElapsedTime.ToTicks(),
                Exception = ConvertExceptionToString(result.Exception)
            };
        }

        /* Define File Property */

        public Service.Contracts.FilePropertyDefinitionResult ToFilePropertyDefinitionResult(FileProperties.FilePropertyDefinitionResult result)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            // Define results carry no file name and no timings; only success flags, the exception,
            // per-provider results and result-property values are mapped.
            return new Service.Contracts.FilePropertyDefinitionResult()
            {
                Success = result.Success,
                Exception = ConvertExceptionToString(result.Exception),
                ProviderFailureOccurred = result.ProviderFailureOccurred,
                FilePropertyDefinitionProviderResults = result.FilePropertyDefinitionProviderResults.ToArray(x => this.ToFilePropertyDefinitionServiceResult(x)),
                ResultPropertiesArray = result.ResultPropertiesDictionary.Values.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x))
            };
        }

        /// <summary>
        /// Converts one provider's definition result; the single defined property goes through
        /// ToFileProperty, so its enum casts and exception text follow the same rules.
        /// </summary>
        public Service.Contracts.FilePropertyDefinitionServiceResult ToFilePropertyDefinitionServiceResult(FileProperties.FilePropertyDefinitionServiceResult result)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            return new Service.Contracts.FilePropertyDefinitionServiceResult()
            {
                Name = result.Name,
                FilePropertyDefinition = this.ToFileProperty(result.FilePropertyDefinition),
                ResultProperties = result.ResultProperties.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x)),
                Exception = ConvertExceptionToString(result.Exception)
            };
        }
        #endregion
    }
}
