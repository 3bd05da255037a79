/*
 * Names four corner positions, numbered 0 (BottomLeft) through 3 (TopRight).
 */
namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    public enum DBTextLocation
    {
        BottomLeft,
        BottomRight,
        TopLeft,
        TopRight
    }
}
