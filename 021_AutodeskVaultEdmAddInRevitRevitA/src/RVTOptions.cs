namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public enum RVTLinkWorkSet
    {
        All = 0,
        Specify
    };

    public enum RVTLinkPosition
    {
        /// <summary>
        /// Names starting with A_ are automatic placements; names starting with M_ are manual ones.
        /// </summary>
        A_Center2Center = 0,
        A_Origin2Origin,
        A_BySharedCoordinates,
        M_Original,
        M_BasePoint,
        M_Center
    };

    public enum LinkOptionType
    {
        Normal = 0,
        RVT,
        CAD,
        Unknown
    }
}
