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
        // The link side bar's names (019): black and grey has no colour mode of its own.
        BlackGrey,
    }

    /// <summary>
    /// Layers option for linked CAD file
    /// </summary>
    public enum CADLinkLayer
    {
        All,
        Visible,
        Specify,
        // The link side bar's "filter defined" choice (019); it names no layers.
        Filtered,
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
        // The link side bar's names (019); first corner to first corner has no placement of its own.
        AutoByCorner,
        OriginToOrigin = A_Origin2Origin,
        AutoByShared = A_BySharedCoordinates,
        AutoByCenter = A_Center2Center,
        AutoByOrigin = A_Origin2Origin,
        Manually = M_Original,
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
        // The link side bar's names (019): feet and fractional inches, and decimal inches, count
        // drawing units in inches.
        Auto = AutoDetect,
        Foot = Feet,
        FractionalInch = Inch,
        Meters = Meter,
        DecimalFeet = Feet,
        DecimalInch = Inch,
        Milimeter = Millimeter,
        CustomInch = CustomFactor,
    }
}
