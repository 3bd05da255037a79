namespace Connectivity.Common
{
    /// <summary> What background work reports its progress to, and asks whether to stop. </summary>
    public interface ICommonProgressReporter
    {
        bool CancellationPending { get; }

        string DialogTitle { get; }

        string Text1 { get; }

        string Text2 { get; }

        string Text3 { get; }

        void ReportProgress(int percent, string title, string text1, string text2, string text3);
    }

    public partial class CommonProgressDlg : ICommonProgressReporter
    {
        /// <summary> A progress dialog whose title and text come from the work's first report. </summary>
        public CommonProgressDlg() : this(string.Empty, string.Empty)
        {
        }
    }
}
