namespace Autodesk.Belretec
{
    /// <summary>
    /// These are const, so any assembly that reads them keeps the values from its own build.
    /// </summary>
    class AssemblyInformation
    {
        public const string BuildTag = "C3D_129_20230131_0156";
        public const string Comments = "";
        public const string CompanyName = "Autodesk, Inc.";
        public const string ProductName = "Autodesk Civil 3D";
        public const string ProductVersion = "13.6.129.0";
        public const string LegalTrademarks = "";
        public const string CopyrightNotice = "©Autodesk, Inc. 1998-2023. All rights reserved.";
        public const string FileVersion = "13.6.129.0";
    }
}
