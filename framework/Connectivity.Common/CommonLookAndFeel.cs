using System.Drawing;
using System.Reflection;

namespace Connectivity.Common
{
    /// <summary>The client's common look: the font its lists and trees are drawn with.</summary>
    public static partial class CommonLookAndFeel
    {
        /// <summary>The font of list and tree text: the system's icon-title font.</summary>
        public static Font ListFont
        {
            get { return System.Drawing.SystemFonts.IconTitleFont; }
        }

        /// <summary>
        /// Gives every appearance of the collection (each of its properties that has a settable
        /// Font) the list font.
        /// </summary>
        public static void SetAppearanceFont(object appearances)
        {
            if (appearances == null)
                return;
            foreach (PropertyInfo property in appearances.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0)
                    continue;
                object appearance = property.GetValue(appearances, null);
                PropertyInfo font = appearance == null ? null : appearance.GetType().GetProperty("Font", typeof(Font));
                if (font != null && font.CanWrite)
                    font.SetValue(appearance, ListFont, null);
            }
        }
    }
}
