/*
 * Three-state result: -1 not defined, 0 false, 1 true.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum SheetFormatPathResult
    {
        NotDefined = -1,
        False = 0,
        True = 1
    }
}
