/*
 * Shared read-only strings: two date-time display formats, the second adding milliseconds, a UI
 * theme name and a pipe separator.
 */
namespace JALVIREX.Common.Utils
{
    public static class GlobalConstants
    {
        public static readonly string DateTimeDisplayFormat = @"dd/MM/yyyy hh:mm:ss";
        public static readonly string DateTimeDisplayFormatMilliSecs = @"dd/MM/yyyy hh:mm:ss fff";
        public static readonly string UITheme = @"Office2013";
        public static readonly string Separator = @"|";
    }
}
