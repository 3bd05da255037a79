namespace Connectivity.Common
{
    public static class CommonProgressReporterExtensions
    {
        /// <summary> Reports the progress under a new title, keeping the lines of text shown. </summary>
        public static void ReportProgress(this ICommonProgressReporter reporter, int percent, string title)
        {
            reporter.ReportProgress(percent, title, reporter.Text1, reporter.Text2, reporter.Text3);
        }
    }
}
