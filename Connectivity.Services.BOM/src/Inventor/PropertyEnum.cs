namespace Connectivity.Services.BOM.Inventor
{
  /// <summary>
  /// Partial copy of the <see cref="Inventor.PropertySetIdEnum" />.
  /// </summary>
  public enum PropertySetIdEnum
  {
    /// <summary>
    /// Property set containing standard property type data.
    /// </summary>
    enumSummaryInformation,

    /// <summary>
    /// Associated with <see cref="enumSummaryInformation" />.
    /// </summary>
    enumDocumentSummaryInformation,

    /// <summary>
    /// Property set containing design tracking data.
    /// </summary>
    enumDesignTrackingProperties,

    /// <summary>
    /// Property set defined by iProperties.
    /// </summary>
    enumUserDefinedProperties,

    /// <summary>
    /// Content library component properties.
    /// </summary>
    enumContentLibraryComponentProperties,

    /// <summary>
    /// The correct set of references for a content library ref component.
    /// </summary>
    enumInstanceProperties,
  }

  /// <summary>
  /// Copy of the <see cref="Inventor.PropSetIdEnum" />.
  /// </summary>
  public enum PropSetIdEnum
  {
    /// <summary>
    /// Property set containing standard property type data.
    /// </summary>
    ENUM_SummaryInformation,

    /// <summary>
    /// Associated with <see cref="ENUM_SummaryInformation" />.
    /// </summary>
    ENUM_DocumentSummaryInformation,

    /// <summary>
    /// Property set containing design tracking data.
    /// </summary>
    ENUM_DesignTrackingProperties,

    /// <summary>
    /// Property set defined by iProperties.
    /// </summary>
    ENUM_UserDefinedProperties,
  }
}
