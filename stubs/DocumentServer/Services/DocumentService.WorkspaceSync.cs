// Stand-in for the document server's workspace-sync file limit (Autodesk.Connectivity.WebServices.DocumentService):
// kept as a vault option; a store that never set it has no limit (0).
namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        public const string WorkspaceSyncFileLimitOption = "WorkspaceSyncFileLimit";

        public uint GetWorkspaceSyncFileLimit()
        {
            uint limit;
            return uint.TryParse(Option(WorkspaceSyncFileLimitOption), out limit) ? limit : 0;
        }
    }
}
