namespace Connectivity.Common
{
    /// <summary>
    /// Progress of work done in labelled steps: each report gives the percentage of the current
    /// step; IncrementStep moves on to the next step.
    /// </summary>
    public interface IMultiStepProgressReporter
    {
        bool CancellationPending { get; }

        string DialogTitle { get; }

        string Text1 { get; set; }

        string Text2 { get; set; }

        void ReportProgress(int percent, string title, string text1, string text2);

        /// <summary> New texts without a new percentage. </summary>
        void ReportProgress(string title, string text1, string text2);

        void IncrementStep();
    }
}
