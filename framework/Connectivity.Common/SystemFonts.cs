using System.Drawing;

namespace Connectivity.Common
{
    /// <summary>The fonts of the system the client draws its text with.</summary>
    public static partial class SystemFonts
    {
        public static Font IconTitleFont
        {
            get { return System.Drawing.SystemFonts.IconTitleFont; }
        }

        public static Font StatusFont
        {
            get { return System.Drawing.SystemFonts.StatusFont; }
        }
    }
}
