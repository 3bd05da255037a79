// Stand-in for the document server's document service: the vault's project-file setting for the
// CAD host (which project file, a vault path, and whether users must use it), kept as vault
// options.
namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        public const string InventorProjectFileOption = "InventorProjectFile";
        public const string EnforceInventorProjectFileOption = "EnforceInventorProjectFile";

        public string GetInventorProjectFileLocation()
        {
            return Read((d, u) =>
            {
                string value;
                return KnowledgeVaultService.LoadOptions().TryGetValue(InventorProjectFileOption, out value) ? value : null;
            });
        }

        public bool GetEnforceInventorProjectFile()
        {
            return Read((d, u) =>
            {
                string value;
                return KnowledgeVaultService.LoadOptions().TryGetValue(EnforceInventorProjectFileOption, out value) && bool.Parse(value);
            });
        }
    }
}
