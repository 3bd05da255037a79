/*
 * Property value kinds; castStringValue parses text differently for each.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum CustomInfoType
    {
        Unknown=0,
        Number = 3,
        YesOrNo=11,
        Text = 30,
        Date = 64
    }
}
