using System;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public partial class WinFormsTheme
    {
        /// <summary> Raised after a new theme is applied, so themed controls can redraw. </summary>
        public event EventHandler OnApplyTheme;
    }
}
