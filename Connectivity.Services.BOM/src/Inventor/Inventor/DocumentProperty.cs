namespace Connectivity.Services.BOM.Inventor.Inventor
{
  /// <summary>
  /// Partial copy of the <see cref="Inventor.DocumentPropertyEnum" />.
  /// </summary>
  public enum DocumentProperty
  {
    /// <summary>
    /// The document "<see cref="Inventor.Document.DisplayName" />".
    /// </summary>
    DisplayName,

    /// <summary>
    /// Corresponds to the "<see cref="Inventor.Document.DisplayName" />" property of the document only if it a 'native' Inventor document (not just open with AutoCAD/JTOpen/SAT).
    /// </summary>
    InternalName,
  }
}
