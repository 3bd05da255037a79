using System.Collections.Generic;
using DevExpress.Utils;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The base of the explorer's grid and tree drivers: how their views are drawn. </summary>
    public partial class BaseDriver
    {
        /// <summary> Gives each appearance of a view the system's icon title font, as the explorer's views use. </summary>
        public static void SetAppearanceFont(IEnumerable<AppearanceObject> appearances)
        {
            foreach (AppearanceObject appearance in appearances)
                appearance.Font = Connectivity.Common.SystemFonts.IconTitleFont;
        }
    }
}
