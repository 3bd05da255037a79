using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    /// <summary>
    /// The theme of the client's windows. InitTheme is set by the application before any themed
    /// control is created; the instance then applies its colours to forms.
    /// </summary>
    public partial class WinFormsTheme
    {
        private static WinFormsTheme s_instance;

        public static Theme InitTheme { get; set; }

        public static WinFormsTheme Instance
        {
            get { return s_instance ?? (s_instance = new WinFormsTheme(InitTheme)); }
        }

        private WinFormsTheme(Theme theme)
        {
            CurrentTheme = theme;
        }

        public Theme CurrentTheme { get; private set; }

        /// <summary> Gives the form and its panels the theme's background colour. </summary>
        public void ApplyThemeToForm(Form form)
        {
            Color back;
            switch (CurrentTheme)
            {
                case Theme.Blue: back = Color.FromArgb(214, 226, 240); break;
                case Theme.Desert: back = Color.FromArgb(236, 229, 212); break;
                case Theme.Dark: back = Color.FromArgb(60, 60, 60); break;
                default: back = SystemColors.Control; break;
            }
            form.BackColor = back;
            if (CurrentTheme == Theme.Dark)
                form.ForeColor = Color.WhiteSmoke;
        }
    }
}
