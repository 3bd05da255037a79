using System.Collections.Generic;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> Writes the transmittal report of the files a command sends or packs. </summary>
    public interface ITransmittalReportProvider
    {
        /// <summary> Exports the report to the given file; empty when no report is written. </summary>
        string Export(List<IExplorerObject> explorerObjects, List<string> sources, string action, string destination, string filesCountAndSize, string exportToFilePath);

        string GetFilePath(Connectivity.Services.Document.File file);
    }

    /// <summary> A transmittal-report provider with its own settings control in the pack-and-go dialog. </summary>
    public interface IPackAndGoTransmittalReportProvider : ITransmittalReportProvider
    {
        System.Windows.Forms.Control TransmittalReportControl { get; }

        bool ValidateSelectedTemplate();
    }
}
