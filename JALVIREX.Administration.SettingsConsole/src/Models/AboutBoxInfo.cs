/*
 * Plain data for the about dialog, which ProviderInfo fills from its provider configuration and
 * hands to AboutBoxViewModel.
 */
using System.Windows.Media;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    /// <summary>What the about box shows for a provider.</summary>
    public class AboutBoxInfo
    {
        public string Title { get; set; }

        public string AppName { get; set; }

        public string BuildNumber { get; set; }

        public string CopyrightInfo { get; set; }

        public string ReleaseInfo { get; set; }

        public string LegalNotice { get; set; }

        public string Credits { get; set; }

        /// <summary>
        /// Left null when the provider configuration has no logo bytes.
        /// </summary>
        public ImageSource BrandingLogo { get; set; }
    }
}
