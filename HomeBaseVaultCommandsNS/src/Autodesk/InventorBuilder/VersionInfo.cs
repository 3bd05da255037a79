namespace Autodesk.InventorBuilder
{
    /// <summary>
    /// Internal, so only code in this assembly can read these constants; it holds no state and no
    /// methods.
    /// </summary>
    internal static class VersionInfo
    {
        /// <summary>
        /// A four-part dotted version string in the same major.minor.build.revision form used by
        /// assembly version attributes.
        /// </summary>
        public const string AssemblyVersion = "28.0.15300.0000";

        public const string ProductVersionYear = "2024";

        public const string CopyRightFrom1996 = "Copyright \u00A9 1996-2022 Example Corp.";
        public const string CopyRightFrom1997 = "Copyright \u00A9 1997-2022 Example Corp.";
        public const string CopyRightFrom1998 = "Copyright \u00A9 1998-2022 Example Corp.";
        public const string CopyRightFrom1999 = "Copyright \u00A9 1999-2022 Example Corp.";
        public const string CopyRightFrom2000 = "Copyright \u00A9 2000-2022 Example Corp.";
        public const string CopyRightFrom2001 = "Copyright \u00A9 2001-2022 Example Corp.";
        public const string CopyRightFrom2002 = "Copyright \u00A9 2002-2022 Example Corp.";
        public const string CopyRightFrom2003 = "Copyright \u00A9 2003-2022 Example Corp.";
        public const string CopyRightFrom2004 = "Copyright \u00A9 2004-2022 Example Corp.";
        public const string CopyRightFrom2005 = "Copyright \u00A9 2005-2022 Example Corp.";
        public const string CopyRightFrom2006 = "Copyright \u00A9 2006-2022 Example Corp.";
        public const string CopyRightFrom2007 = "Copyright \u00A9 2007-2022 Example Corp.";
        public const string CopyRightFrom2008 = "Copyright \u00A9 2008-2022 Example Corp.";
        public const string CopyRightFrom2009 = "Copyright \u00A9 2009-2022 Example Corp.";
        public const string CopyRightFrom2010 = "Copyright \u00A9 2010-2022 Example Corp.";
        public const string CopyRightFrom2011 = "Copyright \u00A9 2011-2022 Example Corp.";
        public const string CopyRightFrom2012 = "Copyright \u00A9 2012-2022 Example Corp.";
        public const string CopyRightFrom2013 = "Copyright \u00A9 2013-2022 Example Corp.";
        public const string CopyRightFrom2014 = "Copyright \u00A9 2014-2022 Example Corp.";
        public const string CopyRightFrom2015 = "Copyright \u00A9 2015-2022 Example Corp.";
        public const string CopyRightFrom2016 = "Copyright \u00A9 2016-2022 Example Corp.";
        public const string CopyRightFrom2017 = "Copyright \u00A9 2017-2022 Example Corp.";
        /// <summary>
        /// From start year 2018 through 2022 the notice carries the single year 2022 instead of a
        /// range.
        /// </summary>
        public const string CopyRightFrom2018 = "Copyright \u00A9 2022 Example Corp.";
        public const string CopyRightFrom2019 = "Copyright \u00A9 2022 Example Corp.";
        public const string CopyRightFrom2020 = "Copyright \u00A9 2022 Example Corp.";
        public const string CopyRightFrom2021 = "Copyright \u00A9 2022 Example Corp.";
        public const string CopyRightFrom2022 = "Copyright \u00A9 2022 Example Corp.";
    }
}
