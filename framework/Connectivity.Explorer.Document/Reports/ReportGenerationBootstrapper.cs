using System;
using System.Data;

namespace Connectivity.Explorer.Document
{
    /// <summary> Builds a report's data from its provider; the data is null when the building was cancelled. </summary>
    public class ReportGenerationBootstrapper
    {
        public ReportGenerationBootstrapper(ReportDataTableProvider provider)
        {
            try
            {
                DataTable = provider.Table;
            }
            catch (OperationCanceledException)
            {
                DataTable = null;
            }
        }

        public DataTable DataTable { get; private set; }
    }
}
