using System;
using System.Collections.Generic;
using System.Reflection;
using JALVIREX.Core.OperationProperties;


namespace JALVIREX.Core.Utils
{

    /// <summary>
    ///  Util class to process operations result
    /// </summary>
    internal static class CurrencyUtil
    {

        /// <summary>
        /// Calculates the total elapsed time of file operations.
        /// </summary>
        /// <typeparam name="T">type of the files operation result</typeparam>
        /// <param name="providerResults">the results of the provider services</param>
        /// <returns>The elapased time of an operation</returns>
        internal static TimeSpan CalculateElapsedProviderServiceExecutionTime<T>(IEnumerable<T> providerResults)
        {
            var totalExecutionTime = new TimeSpan();

            // Only a public instance property named ElapsedTime is read, looked up on each item's
            // runtime type; items without it, or whose value is null or not a TimeSpan, add
            // nothing. An empty sequence gives TimeSpan.Zero.
            foreach (var providerService in providerResults)
            {
                // Get the elapased time of every service

                var elapsedTimeProperty = providerService.GetType().GetProperty("ElapsedTime");

                if (elapsedTimeProperty != null)
                {
                    // Both TimeSpan and TimeSpan? values box to a TimeSpan, so the as-cast accepts
                    // either. Example: results of 1.5 s and 2 s total 3.5 s.
                    var providerServiceElapsedTime = elapsedTimeProperty.GetValue(providerService) as TimeSpan?;


                    if (providerServiceElapsedTime != null)
                    {
                        // Aggregate the elapased time
                        totalExecutionTime = totalExecutionTime.Add(providerServiceElapsedTime.Value);
                    }
                }

            }

            return totalExecutionTime;
        }

        /// <summary>
        /// Gets a dictionary of the properties that are in those results
        /// </summary>
        /// <typeparam name="T">The type of the provider service return result</typeparam>
        /// <param name="providerResults">The results</param>
        /// <returns>a dictionary of the properties</returns>
        internal static Dictionary<string, ProviderPropertyResult> GetResultPropertiesDictionary<T>(
            IEnumerable<T> providerResults)
        {
            // Keys use the default ordinal comparer, so names differing only in case are kept as
            // separate entries.
            var propertiesDictionary = new Dictionary<string, ProviderPropertyResult>();

            // The first result that names a property wins; later results with the same name are
            // skipped, so the order of providerResults decides which value is kept.
            foreach (var providerResult in providerResults)
            {
                // Items that do not implement IProviderResultProperties contribute no properties.
                var resultProperties = providerResult as IProviderResultProperties;

                if (resultProperties == null)
                {
                    continue;
                }

                // Iterate on all providers
                if (resultProperties.ResultProperties != null)
                {
                    foreach (var providerPropertyResult in resultProperties.ResultProperties)
                    {
                        // No override if the property is a duplication.
                        if (!propertiesDictionary.ContainsKey(providerPropertyResult.Name))
                        {
                            propertiesDictionary.Add(providerPropertyResult.Name, providerPropertyResult);
                        }
                    }
                }
            }

            return propertiesDictionary;
        }

        /// <summary>
        /// Fills a dictionary of the global properties in the operation result.
        /// </summary>
        /// <param name="resultProperties"> The return results </param>
        /// <param name="propertiesDictionary">propertiesDictionary</param>
        internal static void AddGlobalReturnPropertiesToDictionary(
            IList<ProviderPropertyResult> resultProperties,
            IDictionary<string, string> propertiesDictionary)
        {
            // Both arguments are checked before any entry is written, so a null argument leaves
            // the dictionary unchanged.
            if (propertiesDictionary == null)
            {
                throw new ArgumentNullException("propertiesDictionary");
            }

            if (resultProperties == null)
            {
                throw new ArgumentNullException("resultProperties");
            }

            // Non-global properties are ignored. An existing key is overwritten rather than
            // rejected, so the last global property with a given name wins.
            foreach (var resultProperty in resultProperties)
            {
                if (resultProperty.IsGlobal)
                {
                    propertiesDictionary[resultProperty.Name] = resultProperty.Value;
                }
            }
        }
    }
}
