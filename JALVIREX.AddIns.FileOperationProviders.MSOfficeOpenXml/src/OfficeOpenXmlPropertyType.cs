namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    /// <summary>
    /// Values are separate bits (1, 16, 256), so several section kinds can be combined as flags.
    /// </summary>
    public enum OfficeOpenXmlPropertyType
    {
        Core = 1,
        Custom = 1 << 4,
        Extended = 1 << 8,
        // The names the provider (FilePropertyProvider.cs) uses; FileProperty is the package's own
        // (file-level) thumbnail.
        CoreProperty = Core,
        CustomProperty = Custom,
        ExtendedProperty = Extended,
        FileProperty = 1 << 12
    }
}
