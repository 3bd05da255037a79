// Added for the file-operation service: one reference of a local file.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX
{
    /// <summary>A reference from a parent file to a child file, as a provider reported it.</summary>
    public class Reference
    {
        public Reference(string parent, string child, string sourceApplication, string refId, bool isCloud, bool isRequired)
        {
            Parent = parent;
            Child = child;
            SourceApplication = sourceApplication;
            RefId = refId;
            IsCloud = isCloud;
            IsRequired = isRequired;
        }

        public string Parent { get; private set; }

        public string Child { get; private set; }

        /// <summary>The application whose provider found the reference; null when the provider is not a known one.</summary>
        public string SourceApplication { get; private set; }

        public string RefId { get; private set; }

        public bool IsCloud { get; private set; }

        /// <summary>Whether the child must come along with the parent (an upload may relax this).</summary>
        public bool IsRequired { get; set; }
    }
}
