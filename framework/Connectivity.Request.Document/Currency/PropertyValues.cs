namespace Connectivity.Request.Document.Currency
{
    /// <summary> Fixed values of system properties, as the property grids show and key them. </summary>
    public static class PropertyValues
    {
        /// <summary> The values of the compliance property: the status columns key their images by them. </summary>
        public static class ComplianceStrings
        {
            public const string NotCalculated = "NotCalculated";
            public const string Compliant = "Compliant";
            public const string NonCompliantFormat = "NonCompliantFormat";
            public const string NonCompliantWriteBack = "NonCompliantWriteBack";
            public const string NonCompliantWriteBackAndFormat = "NonCompliantWriteBackAndFormat";
            public const string CompliancePending = "CompliancePending";
            public const string ComplianceError = "ComplianceError";
        }
    }
}
