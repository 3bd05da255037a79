/*
 * Exposes one boolean add-in option whose effective value depends on two static switches: while
 * Visible is false, reads return DefaultSetting, and otherwise the stored value is used.
 */
namespace Connectivity.AutoCAD.Forms
{
   public class IgnoreAutoCADViewOnlyChanges
   {
      private const string PROPERTY = "Ignore AutoCAD View Only Changes";
      private static string CATEGORY = "ACADAddIn Options";
     
      /// <summary>
      /// Also passed as the default to the stored read.
      /// </summary>
      private static bool m_DefaultSetting = false;
      private static bool m_Visible = true;

      public static bool DefaultSetting
      {
         get
         {
            return m_DefaultSetting;
         }
         set
         {
            m_DefaultSetting = value;
         }
      }

      public static bool Visible
      {
         get
         {
            return m_Visible;
         }
         set
         {
            m_Visible = value;
         }
      }

      /// <summary>
      /// If the item is not visible, the default value will be used 
      /// otherwise the stored preference is returned
      /// </summary>
      public static bool Setting
      {
         get 
         { 
            return (m_Visible == false) ? m_DefaultSetting : AppPreferences.Get(CATEGORY, PROPERTY, m_DefaultSetting); 
         }
         set 
         { 
            // Writes are stored even while Visible is false, so they only take effect once Visible
            // becomes true again.
            AppPreferences.Set(CATEGORY, PROPERTY, value); 
         }
      }
   }
}
