/*
 * Stores a boolean flag through AppPreferences under its own category; only the setting name
 * matches the other check-in suppress classes, and the flag defaults to false.
 */
namespace Connectivity.AutoCAD.Forms
{
	public class SuppressCheckInDialog
   {
      private const string SUPPRESS_SETTING = "Suppress CheckIn Dialog";
      private static string CATEGORY = "Checkin Dlg Options";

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
