/*
 * Gives each report parameter name a single shared constant, so code that sets or reads a
 * parameter uses the same key everywhere. Each value is the same text as its field name, so
 * renaming a field without editing its literal changes only the code name, not the key.
 */
namespace Connectivity.Explorer.Analytics
{
    public class DSReportParameterNames
    {
        public const string DuplicateRatio = @"DuplicateRatio";
        public const string DuplicateGroupCount = @"DuplicateGroupCount";
        public const string DuplicateCount = @"DuplicateCount";
        public const string IndexedIPTCount = @"IndexedIPTCount";
        public const string CandidateIPTCount = @"CandidateIPTCount";
        public const string VaultedIPTCount = @"VaultedIPTCount";
        public const string DuplicateRatioLabel = @"DuplicateRatioLabel";
        public const string PartFilesNotIndexedText = @"PartFilesNotIndexedText";
        public const string TotalIndexedPartsText = @"TotalIndexedPartsText";
        public const string GroupHeaderText = @"GroupHeaderText";
        public const string InaccessibleDuplicatesText = @"InaccessibleDuplicatesText";
        public const string EmptyRowsLabel = @"EmptyRowsLabel";
    }
}
