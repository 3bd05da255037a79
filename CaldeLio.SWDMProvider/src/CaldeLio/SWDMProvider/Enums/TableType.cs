namespace CaldeLio.SWDMProvider.Enums
{
    /// <summary>
    /// Unsupported is 0, so any type the document manager does not recognise reads as unsupported
    /// by default.
    /// </summary>
    public enum TableType
    {
        TableTypeUnsupported = 0, // The table type is not supported by the Document Manager
        TableTypeRevision, // The table is a revision table
        TableTypeBOM, // The table is a BOM
        TableTypeBOMHidden // The table is a BOM hidden in the drawing
    }
}
