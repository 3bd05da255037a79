/*
 * Boolean option sharing the add-in options category with IgnoreAutoCADViewOnlyChanges, but with
 * no visibility switch and a default of true.
 */
namespace Connectivity.AutoCAD.Forms
{
   public class UseLargeIcons
   {
      private const string PROPERTY = "Use Large Icons";
      private static string CATEGORY = "ACADAddIn Options";

      public static bool Setting
      {
         get 
         { 
            return AppPreferences.Get(CATEGORY, PROPERTY, true); 
         }
         set 
         { 
            AppPreferences.Set(CATEGORY, PROPERTY, value); 
         }
      }
   }   
}
