/*
 * Follows the same pattern as the other check-in suppress classes, but its own category keeps this
 * value separate from theirs even though the setting name is identical.
 */
namespace Connectivity.AutoCAD.Forms
{
	public class SuppressCheckInDialogOnAutoCheckin
   {
      private const string SUPPRESS_SETTING = "Suppress CheckIn Dialog";
      private static string CATEGORY = "CheckIn On Auto Checkin Options";

      public static bool SuppressSetting 
      {
         get
         {
            return AppPreferences.Get(CATEGORY, SUPPRESS_SETTING, false);     
         }

         set
         {
            AppPreferences.Set(CATEGORY, SUPPRESS_SETTING, value);     
         }
      } 
   }
}
