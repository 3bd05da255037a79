namespace JALVIREX.Addins.Common.Utils
{
    /// <summary>
    /// Ids of the standard OLE property sets, as the property configuration names them.
    /// </summary>
    public static class PropertySetIdDefinitions
    {
        public const string MicrosoftSummaryId = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";
        public const string MicrosoftDocumentSummaryId = "{D5CDD502-2E9C-101B-9397-08002B2CF9AE}";
        public const string CustomPropertySetId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
        public const string StorageId = "{B725F130-47EF-101A-A5F1-02608C9EEBAC}";
    }
}
