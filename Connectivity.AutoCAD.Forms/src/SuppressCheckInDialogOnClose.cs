/*
 * Boolean flag stored under a close-specific category, so it is separate from the other check-in
 * suppress flags.
 */
namespace Connectivity.AutoCAD.Forms
{
	public class SuppressCheckInDialogOnClose
   {
      private const string SUPPRESS_SETTING = "Suppress CheckIn Dialog";
      private static string CATEGORY = "Checkin Dlg On Close Options";

      public static bool SuppressSetting 
      {
         get
         {
            // Passes false as the default for the stored read, so suppression is off unless a
            // value has been set.
            return AppPreferences.Get(CATEGORY, SUPPRESS_SETTING, false);     
         }

         set
         {
            AppPreferences.Set(CATEGORY, SUPPRESS_SETTING, value);     
         }
      }     
   }
}
