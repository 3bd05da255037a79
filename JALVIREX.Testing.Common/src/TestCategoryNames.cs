/*
 * Holds the string labels used as test categories, grouped by kind of test in nested static
 * classes. Most values join a platform or format name with the group's suffix: for example,
 * AutoCAD plus SmokeTests gives AutoCADSmokeTests. Each member is a const string, so its value is
 * copied into every assembly that references it at compile time. Changing a value therefore takes
 * effect there only after those assemblies are rebuilt. The values across all groups are currently
 * distinct, so a label alone identifies both the group and the target.
 */
namespace JALVIREX.Testing.Common
{
    public static class TestCategoryNames
    {
        public static class PerformanceTests
        {
            public const string AutoCADTests = "AutoCADPerformanceTests";
            public const string HtmlTests = "HtmlPerformanceTests";
            public const string IFilterTests = "IFilterPerformanceTests";
            public const string InventorTests = "InventorPerformanceTests";
            public const string MSOfficeTests = "MSOfficePerformanceTests";
            public const string MSOfficeOpenXmlTests = "MSOfficeOpenXmlPerformanceTests";
            public const string OutlookTests = "OutlookPerformanceTests";
            public const string SampleTests = "SamplePerformanceTests";
            public const string SolidworksTests = "SolidworksPerformanceTests";
        }

        public static class ProviderTests
        {
            public const string AutoCADTests = "AutoCADProviderTests";
            public const string HtmlTests = "HtmlProviderTests";
            public const string IFilterTests = "IFilterProviderTests";
            public const string InventorTests = "InventorProviderTests";
            public const string MSOfficeTests = "MSOfficeProviderTests";
            public const string MSOfficeOpenXmlTests = "MSOfficeOpenXmlProviderTests";
            public const string OutlookTests = "OutlookProviderTests";
            public const string SampleTests = "SampleProviderTests";
            public const string SolidworksTests = "SolidworksProviderTests";
            /// <summary>
            /// Common has no matching entry in the other groups, which only list per-platform names
            /// here.
            /// </summary>
            public const string CommonTests = "CommonProviderTests";
        }

        public static class SmokeTests
        {
            public const string AutoCADTests = "AutoCADSmokeTests";
            public const string HtmlTests = "HtmlSmokeTests";
            public const string IFilterTests = "IFilterSmokeTests";
            public const string InventorTests = "InventorSmokeTests";
            public const string MSOfficeTests = "MSOfficeSmokeTests";
            public const string MSOfficeOpenXmlTests = "MSOfficeOpenXmlSmokeTests";
            public const string OutlookTests = "OutlookSmokeTests";
            public const string SampleTests = "SampleSmokeTests";
            public const string SolidworksTests = "SolidworksSmokeTests";
            /// <summary>
            /// Showcase appears only in the smoke group and has no per-platform counterpart
            /// elsewhere.
            /// </summary>
            public const string ShowcaseTests = "ShowcaseSmokeTests";
        }

        public static class SystemTests
        {
            public const string AutoCADTests = "AutoCADSystemTests";
            /// <summary>
            /// The value does not follow the name or the group suffix: it ends in PerformanceTests,
            /// not SystemTests. It also differs from the AutoCAD value in the performance group, so
            /// the two labels select different tests.
            /// </summary>
            public const string AutoCADDedicatedPerfTests = "AutoCADCustomerDataPerformanceTests";
            public const string HtmlTests = "HtmlSystemTests";
            public const string IFilterTests = "IFilterSystemTests";
            public const string InventorTests = "InventorSystemTests";
            public const string MSOfficeTests = "MSOfficeSystemTests";
            public const string MSOfficeOpenXmlTests = "MSOfficeOpenXmlSystemTests";
            public const string OutlookTests = "OutlookSystemTests";
            public const string SampleTests = "SampleSystemTests";
            public const string SolidworksTests = "SolidworksSystemTests";
            /// <summary>
            /// This entry and the two after it carry no platform prefix, unlike the entries above
            /// them in this group.
            /// </summary>
            public const string ProviderPropertiesTests = "ProviderPropertiesTests";
            public const string PlatformUpdateTests = "PlatformUpdateTests";
            public const string ExtensionFuzzingTests = "ExtensionFuzzingTests";
        }

        /// <summary>
        /// Values in this group name the component under test and carry no group suffix.
        /// </summary>
        public static class WcfServiceTests
        {
            public const string ServiceConfigTests = "ServiceConfigTests";
            public const string JalvirexServiceManagerTests = "JalvirexServiceManagerTests";
            public const string JalvirexCoreInitializerTests = "JalvirexCoreInitializerTests";
        }
    }
}
