using System.Collections.Generic;

namespace Connectivity.Services.BOM.Inventor
{
  /// <summary>
  /// Extends <see cref="IInventorDocument" />.
  /// </summary>
  public interface IInventorBOMDocument : IDocument, global::Connectivity.Services.Inventor.IInventorDocument, System.IDisposable
  {
    /// <summary>
    /// The dependent BOM documents.
    /// </summary>
    IEnumerable<IInventorBOMDocument> BOMDocumentDependencies { get; }

    /// <summary>
    /// The BOM file dependencies.
    /// </summary>
    IEnumerable<Applications.Inventor.ReferencedFileDescriptorWrapper> BOMFileDependencies { get; }

    /// <summary>
    /// BOM data of the document.
    /// </summary>
    BOMData BomData { get; }

    /// <summary>
    /// Retrieves <see cref="ComponentDefinition" /> for BOM.
    /// </summary>
    /// <returns>The specific definition for model or drawing documents.</returns>
    IComponentDefinition GetComponentDefinition();

    /// <summary>
    /// A vault file searcher instance.
    /// </summary>
    IVaultFileSearcher VaultFileSearcher { get; }

    /// <summary>
    /// Wraps a child Inventor document of the current BOM document.
    /// </summary>
    /// <param name="document">The child Inventor document.</param>
    /// <returns>The child Inventor document BOM wrapper.</returns>
    IInventorBOMDocument WrapChildDocument(object document);

    /// <summary>
    /// Determines whether the document is an internal Inventor document.
    /// </summary>
    bool IsInternal { get; set; }
  }
}
