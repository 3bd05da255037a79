// Stand-in for the host's COM API interop: a document open in the host.
namespace Inventor
{
    public partial interface Document
    {
        File File { get; }
        string FullFileName { get; }

        /// <summary>SkipSave true closes without writing pending changes.</summary>
        void Close(bool SkipSave = false);
        void Save();
        ReferencedOLEFileDescriptors ReferencedOLEFileDescriptors { get; }
        bool ReservedForWriteByMe { get; set; }
    }

    /// <summary>The document type that Documents.Open returns.</summary>
    public partial interface _Document : Document
    {
    }
}
