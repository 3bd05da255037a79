namespace Connectivity.Explorer.Document
{
    /// <summary> The file filter of report templates. </summary>
    public partial class Resource
    {
        public static string ReportRdlcText { get { return "Report Templates (*.rdlc)"; } }

        public static string ReportRdlcFilter { get { return "*.rdlc"; } }
    }
}
