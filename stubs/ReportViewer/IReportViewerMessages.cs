// Stand-in for Microsoft.Reporting.WinForms.IReportViewerMessages, the texts a report viewer shows.
namespace Microsoft.Reporting.WinForms
{
    public interface IReportViewerMessages
    {
    }
}
