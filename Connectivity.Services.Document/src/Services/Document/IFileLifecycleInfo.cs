namespace Connectivity.Services.Document
{
    /// <summary> A file's lifecycle state as the job handlers match it to another file's lifecycle. </summary>
    public interface IFileLifecycleInfo
    {
        string StateName { get; }
        bool IsConsumable { get; }
        bool IsObsolete { get; }
    }
}
