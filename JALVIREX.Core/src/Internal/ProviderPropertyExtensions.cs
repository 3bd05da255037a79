/*
 * Converts between the add-in framework's ProviderProperty array and the core's list of
 * ProviderProperty, in which each property carries a value.
 */
using System.Collections.Generic;

namespace JALVIREX.Core.Internal
{
    internal static class ProviderPropertyExtensions
    {
        public static List<ProviderProperty> ToCoreProviderPropertyArray(
                                                                    this AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] providerProps)
        {
            // A null input gives an empty list. Each property starts with its DefaultValue as
            // value, and one that List.Contains already finds in the result is skipped, so the
            // first occurrence wins.
            var rtn = new List<ProviderProperty>();
            if (providerProps != null)
            {
                foreach (var pp in providerProps)
                {
                    var cPP = new ProviderProperty(pp, pp.DefaultValue);
                    if (!rtn.Contains(cPP))
                    {
                        rtn.Add(cPP);
                    }
                }
            }

            return rtn;
        }

        /// <summary>
        /// Together with ToProviderPropertyValueArray this builds parallel arrays in which index i
        /// of each comes from the same list entry. A null list gives an empty array.
        /// </summary>
        public static AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] ToProviderPropertyArray(
                                                                        this List<ProviderProperty> coreProviderProps)
        {
            var rtn = new List<AddInFramework.FileOperationProviders.HostViews.ProviderProperty>();
            if (coreProviderProps != null)
            {
                foreach (var pp in coreProviderProps)
                {
                    rtn.Add(pp.Property);
                }
            }

            return rtn.ToArray();
        }

        public static string[] ToProviderPropertyValueArray(
                                                            this List<ProviderProperty> coreProviderProps)
        {
            var rtn = new List<string>();
            if (coreProviderProps != null)
            {
                foreach (var pp in coreProviderProps)
                {
                    rtn.Add(pp.Value);
                }
            }

            return rtn.ToArray();
        }

        /// <summary>
        /// Delegates to the static ProviderProperty.IndexOf, so a lookup by property id can be
        /// written on the list itself.
        /// </summary>
        public static int IndexOf(this List<ProviderProperty> coreProviderProps, System.Guid id)
        {
            return ProviderProperty.IndexOf(coreProviderProps, id);
        }
    }
}
