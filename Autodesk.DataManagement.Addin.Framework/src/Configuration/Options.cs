using System;
using System.Drawing;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Services;

namespace Autodesk.DataManagement.Addin.Framework.Configuration
{
    /// <summary>
    /// The add-in's system options: its look (icon, font, dialog title), the host's main window,
    /// the user's profile and preferences, whether status icons show, and the mapping of local
    /// folders to the server's.
    /// </summary>
    public class Options
    {
        private static readonly IApplicationPreferencesService s_preferences = new ApplicationPreferencesService();

        public Options()
        {
            Icon = SystemIcons.Application;
            Font = SystemFonts.DefaultFont;
        }

        public Icon Icon { get; set; }
        public Font Font { get; set; }
        public string Profile { get; set; }
        public string DialogTitle { get; set; }
        public IntPtr MainWindow { get; set; }
        public bool DisplayStatusIcon { get; set; }
        public IFolderMapping WorkingFolderMapping { get; set; }

        /// <summary> The user's preferences, shared by every Options of the process. </summary>
        public IApplicationPreferencesService Preferences
        {
            get { return s_preferences; }
        }
    }
}
