namespace Connectivity.Explorer.Document
{
    /// <summary> A view whose rows the export commands can write out. </summary>
    public interface IExportable
    {
    }
}
