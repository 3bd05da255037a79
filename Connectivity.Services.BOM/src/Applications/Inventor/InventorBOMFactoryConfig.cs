/*
 * Holds process-wide static switches for Inventor BOM factory behavior, both on by default.
 */
namespace Connectivity.Services.BOM.Applications.Inventor
{
    public class InventorBOMFactoryConfig
    {
        public static bool UsingGetPropertyInfo { get; set; } = true;
        public static bool SkipPropertiesFromExternalDoc { get; set; } = true;
    }
}
