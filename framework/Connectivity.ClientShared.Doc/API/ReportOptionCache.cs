namespace Connectivity.ClientShared.Doc.API
{
    /// <summary> The vault folder the report templates were last taken from, for folder reports and for other reports. </summary>
    public static class ReportOptionCache
    {
        private static string s_folderReportLocation;
        private static string s_otherReportLocation;

        /// <summary> The folder last used ("$" when none). </summary>
        public static string GetReportTemplateLocation(bool folderReport)
        {
            return (folderReport ? s_folderReportLocation : s_otherReportLocation) ?? "$";
        }

        public static void UpdateReportTemplateLocation(string location, bool folderReport)
        {
            if (folderReport)
                s_folderReportLocation = location;
            else
                s_otherReportLocation = location;
        }
    }
}
