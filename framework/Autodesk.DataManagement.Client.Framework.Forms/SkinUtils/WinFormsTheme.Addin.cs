using System;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public partial class WinFormsTheme
    {
        /// <summary> Switches to the theme a CAD add-in's host uses; themed controls redraw (OnApplyTheme). </summary>
        public void ApplyThemeAddin(Theme theme)
        {
            CurrentTheme = theme;
            EventHandler handler = OnApplyTheme;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
