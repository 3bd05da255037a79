/*
 * Parsed YesOrNo value; castStringValue maps "yes" and "true" to Yes.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum PropertyYesNoValue
    {
        No = 0,
        Yes = 1
    }
}
