using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Application.VaultBase
{
    /// <summary>
    /// Reads the mime (image) properties of a grid's objects in the background: one pass per
    /// property and object, each reported to the worker as its own slice of the progress.
    /// </summary>
    public static class MimePropertyUtils
    {
        /// <summary> The passes the mime properties take: one per property and object. </summary>
        public static int CalculateMimePasses(int mimePropertyCount, int objectCount)
        {
            return mimePropertyCount * objectCount;
        }

        /// <summary>
        /// Reads each mime property of each object through the value provider and reports the
        /// values, the first at pass <paramref name="percent"/> of <paramref name="requestsCount"/>;
        /// returns the passes done.
        /// </summary>
        public static int ProcessMimeProperties(PropertyProvider.IPropertyValueProvider valueProvider, PropertyDefinitionDictionary mimeProps,
            BackgroundWorker worker, IExplorerObject[] retrievalObjects, int requestsCount, int percent)
        {
            int passes = 0;
            if (requestsCount <= 0)
                return passes;
            foreach (PropertyDefinition definition in mimeProps.Values.ToList())
            {
                List<PropertyDefinition> definitions = new List<PropertyDefinition> { definition };
                foreach (IExplorerObject explorerObject in retrievalObjects)
                {
                    if (worker != null && worker.CancellationPending)
                        return passes;
                    PropertyProvider.PropertyRetrievalArguments args =
                        new PropertyProvider.PropertyRetrievalArguments(new[] { explorerObject }, definitions);
                    PropertyProvider.PropertyRetrievalIncrementalResults result =
                        new PropertyProvider.PropertyRetrievalIncrementalResults(valueProvider.GetPropertyValues(args), definitions);
                    if (worker != null)
                        worker.ReportProgress((100 / requestsCount) * (percent + passes), result);
                    passes++;
                }
            }
            return passes;
        }
    }
}
