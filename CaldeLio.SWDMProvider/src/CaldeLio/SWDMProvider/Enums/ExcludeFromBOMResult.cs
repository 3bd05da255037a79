/*
 * Three-state answer: -1 means not defined, otherwise false or true.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum ExcludeFromBOMResult
    {
        NotDefined = -1,
        FALSE = 0,
        TRUE = 1
    }
}
