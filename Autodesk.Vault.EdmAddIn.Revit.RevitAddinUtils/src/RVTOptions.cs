/*
 * Enums for link options: which worksets to open, how a link is placed, and the link file type.
 * Each pairs base members with aliases that reuse their values.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public enum RVTLinkWorkSet
    {
        All = 0,
        Specify,
        // The link side bar's names (019).
        OpenPreset,
        /// <summary>
        /// OpenAll adds no new value: it equals All (0), beside Specify (1) and OpenPreset (2).
        /// </summary>
        OpenAll = All
    };

    public enum RVTLinkPosition
    {
        A_Center2Center = 0,
        A_Origin2Origin,
        A_BySharedCoordinates,
        M_Original,
        M_BasePoint,
        M_Center,
        // The link side bar's names (019).
        OriginToOrigin = A_Origin2Origin,
        AutoByShared = A_BySharedCoordinates,
        AutoByCenter = A_Center2Center,
        AutoByOrigin = A_Origin2Origin,
        Manually = M_Original
    };

    public enum LinkOptionType
    {
        Normal = 0,
        RVT,
        CAD,
        Unknown,
        // The link side bar's names (019).
        TypeNonLinkable = Normal,
        TypeRvt = RVT,
        TypeCAD = CAD,
        TypeUndefine = Unknown
    }
}
