namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    /// <summary>
    /// Callers compare these with ordinal Equals, so an ID that differs in letter case or lacks
    /// braces is not treated as summary or document summary.
    /// </summary>
    public class PropertySetIds
    {
        // The document summary information can be accessed by using the SID SummaryInformation{F29F85E0-4FF9-1068-
        // AB91-08002B27B3D9}.
        public static string SummaryProprtySetId = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";

        // Microsoft Office application maintains an additional summary information stream so that additional properties
        // that can be associated with an office document can be stored, these properties are classified under the 
        // Document Summary Information group.
        // The document summary information can be accessed by the using the SID {D5CDD502-2E9C-101B-9397-08002B2CF9AE}.
        public static string DocSummaryProprtySetId = "{D5CDD502-2E9C-101B-9397-08002B2CF9AE}";

        // Custom properties may be retrieved by enumerating through the custom properties SID:
        // {D5CDD505-2E9C-101B-9397-08002B2CF9AE}
        public static string UserDefinedProprtySetId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

    }
}
