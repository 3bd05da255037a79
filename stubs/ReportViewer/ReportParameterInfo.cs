// Stand-in for Microsoft.Reporting.WinForms.ReportParameterInfo and ReportParameterInfoCollection,
// the parameters a report definition declares.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Holds only the name; the library's class also gives the parameter's prompt, data type and
    /// values.
    /// </summary>
    public class ReportParameterInfo
    {
        public ReportParameterInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        public ReportParameterInfoCollection(IList<ReportParameterInfo> parameters) : base(parameters)
        {
        }
    }
}
