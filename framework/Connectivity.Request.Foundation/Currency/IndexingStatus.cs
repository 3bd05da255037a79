namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> How far the server's search index is built, as a search reports it with its results. </summary>
    public enum IndexingStatus
    {
        None,
        IndexingComplete,
        IndexingInProgress,
    }
}
