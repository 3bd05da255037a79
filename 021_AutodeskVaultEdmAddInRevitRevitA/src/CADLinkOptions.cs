namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    /// <summary>
    /// Colors option for linked CAD file
    /// </summary>
    public enum CADLinkColors
    {
        Invert,
        Preserve,
        BlackWhite,
    }

    /// <summary>
    /// Layers option for linked CAD file
    /// </summary>
    public enum CADLinkLayer
    {
        All,
        Visible,
        Specify,
    }

    /// <summary>
    /// Positioning option for linked CAD file
    /// </summary>
    public enum CADLinkPosition
    {
        A_Center2Center,
        A_Origin2Origin,
        A_BySharedCoordinates,
        M_Original,
        M_BasePoint,
        M_Center,
    }

    /// <summary>
    /// Units option for linked CAD file
    /// </summary>
    public enum CADLinkUnit
    {
        AutoDetect,
        Feet,
        Inch,
        Meter,
        Decimeter,
        Centimeter,
        Millimeter,
        /// <summary>
        /// CustomFactor means a scale given by the user instead of a named unit.
        /// </summary>
        CustomFactor,
    }
}
