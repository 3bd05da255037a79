/*
 * Converts provider property descriptions and provider result properties into Service.Contracts
 * types; ToProviderProperty wraps a converted base description, and the other converters call
 * ToProviderPropertyResult for each result property.
 */
using System;
using System.Linq.Expressions;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using Jalvirex = JALVIREX.Core.OperationProperties;
using Pros = JALVIREX.Core.Extensions.OperationProperties;
using JALVIREX.Core.Extensions.CurrencyExtension;
using JALVIREX.Core.OperationProperties;

namespace JALVIREX.Core.Extensions.CurrencyConverters
{
    using Service = JALVIREX.Service.Contracts;

    public class ProviderPropertyCurrencyConverter
    {
        #region Convert Method

        /// <summary>
        /// DataType and ResultDataType are both cast by numeric value to PropertyDataType; Id goes
        /// through CurrencyExtensions.ToArray.
        /// </summary>
        public Service.BaseProviderProperty ToBaseProviderProperty(ProviderProperty prop)
        {
            return new Service.BaseProviderProperty()
            {
                Name = prop.Name,
                Id = CurrencyExtensions.ToArray(prop.Id),
                DataType = (Service.PropertyDataType)prop.DataType,
                Description = prop.Description,
                IsPublic = prop.IsPublic,
                ReadOnly = prop.ReadOnly,
                DefaultValue = prop.DefaultValue,
                ResultPropertyName = prop.ResultPropertyName,
                ResultDataType = (Service.PropertyDataType)prop.ResultDataType,
                ResultIsGlobal = prop.ResultIsGlobal
            };
        }

        /// <summary>
        /// The nested Property is converted by ToBaseProviderProperty, while this wrapper adds its
        /// own Id, Name and Value.
        /// </summary>
        public Service.ProviderProperty ToProviderProperty(Pros.ProviderProperty prop)
        {
            return new Service.ProviderProperty()
            {
                Property = this.ToBaseProviderProperty(prop.Property),
                Id = CurrencyExtensions.ToArray(prop.Id),
                Name = prop.Name,
                Value = prop.Value
            };
        }

        /// <summary>
        /// A null Status stays null through the nullable cast, and a null StatusMessage becomes an
        /// empty string, so for a result with neither set the contract carries Status null and
        /// StatusMessage empty.
        /// </summary>
        public Service.ProviderPropertyResult ToProviderPropertyResult(Jalvirex.ProviderPropertyResult res)
        {
            return new Service.ProviderPropertyResult()
            {
                Name = res.Name,
                Value = res.Value,
                IsGlobal = res.IsGlobal,
                Status = (Service.TraceEventTypeResult?)res.Status,
                StatusMessage = res.StatusMessage ?? string.Empty
            };
        }
        #endregion
    }
}
