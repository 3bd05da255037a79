namespace Connectivity.Request.Document.Currency
{
    /// <summary> Progress of a long file operation, shown by the caller and cancellable by the user. </summary>
    public interface IProgressNotifier
    {
        int NumFiles { get; set; }

        string Status { get; set; }

        bool CancellationPending { get; }

        void IncrementProgress();
    }
}
