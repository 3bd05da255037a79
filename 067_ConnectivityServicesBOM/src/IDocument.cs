namespace Connectivity.Services.BOM
{
    /// <summary>
    /// A file as seen by the BOM code, known only by its name.
    /// </summary>
    public partial interface IDocument
    {
        /// <summary>
        /// File name with extension.
        /// </summary>
        string Name { get; }
    }
}
