/*
 * Plain settable values that AboutForm reads once, in its constructor, to fill its controls.
 */
using System.Drawing;

namespace Connectivity.Application.VaultBase
{
    /// <summary> What the About dialog shows. </summary>
    public class AboutDataModel
    {
        public string AboutDialogTitle { get; set; }

        public string ApplicationName { get; set; }

        public string Version { get; set; }

        public string Copyright { get; set; }

        public string TradeMark { get; set; }

        public Image SplashImage { get; set; }

        /// <summary>
        /// Passed unchanged to Process.Start when the dialog's licence link is clicked.
        /// </summary>
        public string EULALocation { get; set; }
    }
}
