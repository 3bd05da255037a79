/*
 * Extension methods that turn configuration currency types into their add-in framework host view
 * counterparts. Scalar settings are copied field by field into new host view objects, and enums
 * are cast by numeric value. A whole ReferencesCfg becomes a FileRefServiceConfig, whose
 * constructor in turn calls the other converters here.
 */
using System.Collections.Generic;
using System.Linq;
using MAFCore = JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREXCore = JALVIREX.Core;
using JALVIREX.Core.Configuration.Currencies;

namespace JALVIREX.Core.Configuration
{
    using EnabledStatus = JALVIREX.Core.Configuration.Currencies.EnabledStatus;

    internal static class MAFCurrencyConverters
    {
        /// <summary>
        /// A null refCfg surfaces as an ArgumentNullException from the FileRefServiceConfig
        /// constructor.
        /// </summary>
        public static MAFCore.References.IFileReferenceServiceConfiguration ToMAFCfg(this ReferencesCfg refCfg)
        {
            return new FileRefServiceConfig(refCfg);
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatus ToMAFStatus(this EnabledStatus status)
        {
            // The cast keeps the underlying number, so both EnabledStatus enums must give each
            // status the same value.
            return (MAFCore.EnabledStatus)status;
        }

        public static List<MAFCore.EnabledStatus> ToMAFStatus(this IEnumerable<EnabledStatus> status)
        {
            // Builds a new list in the same order as the input. A null sequence makes Select throw
            // ArgumentNullException.
            return status.Select(x => (MAFCore.EnabledStatus)x).ToList();
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg ToMAFCfg(this BoolCfg value)
        {
            // Like the other single-value converters here, this dereferences value, so a null
            // argument throws NullReferenceException.
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg
                                    (value.Options, value.Value, value.ReadOnly, value.Default);
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg ToMAFCfg(this StringsCfg value)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg
                                    (value.Value, value.ReadOnly, value.Default);
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg ToMAFCfg(this IntegerCfg value)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg
                                    (value.Minimum, value.Maximum, value.Value, value.ReadOnly, value.Default);
        }

        public static List<JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty> ToMAFProviderProperty(this IEnumerable<ProviderPropertyCfg> status)
        {
            // Each ProviderPropertyCfg becomes one host ProviderProperty, in input order. Both
            // DataType and ResultPropDataType are cast by numeric value to PropertyDataType.
            return status.Select(x => new JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty
                                                                                (x.Name,
                                                                                x.Id,
                                                                                (MAFCore.PropertyDataType)x.DataType,
                                                                                x.Description,
                                                                                x.IsPublic,
                                                                                x.ReadOnly,
                                                                                x.Default,
                                                                                x.ResultPropName,
                                                                                (MAFCore.PropertyDataType)x.ResultPropDataType,
                                                                                x.ResultIsGlobal)).ToList();
        }
    }
}
