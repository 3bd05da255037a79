using System;
using System.Globalization;

namespace Connectivity.Explorer.Admin
{
    /// <summary> Formatting helpers of the explorer's property pages. </summary>
    public static class Utilities
    {
        /// <summary> The time as local time, in the user's culture's short date and long time format. </summary>
        public static string ConvertTimeToLocalCultureString(DateTime time)
        {
            DateTime local = time.Kind == DateTimeKind.Utc ? time.ToLocalTime() : time;
            return local.ToString("G", CultureInfo.CurrentCulture);
        }
    }
}
