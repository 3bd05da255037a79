using Autodesk.DataManagement.Addin.Vault.Configuration;

namespace Autodesk.DataManagement.Addin.Vault
{
    public partial class Options
    {
        /// <summary> The host's files have revisions on the server. </summary>
        public bool SupportRevision { get; set; }

        /// <summary> The host's files can be turned into items. </summary>
        public bool SupportItem { get; set; }

        public UITheme Theme { get; set; }

        /// <summary> The content library's source name (the host's). </summary>
        public string ContentSource { get; set; }

        /// <summary> The help domain of the host ("INV", ...). </summary>
        public string HelpDomainId { get; set; }

        /// <summary> The add-in framework's options (main window, font, working folders). </summary>
        public Autodesk.DataManagement.Addin.Framework.Configuration.Options SystemOptions
        {
            get { return Autodesk.DataManagement.Addin.Framework.Entry.Options; }
        }
    }
}
