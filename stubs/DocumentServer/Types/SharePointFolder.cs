// Stand-in for the document server's web-service type SharePointFolder: a collaboration-site folder
// linked to the vault, by name and address.
namespace Autodesk.Connectivity.WebServices
{
    public partial class SharePointFolder
    {
        public string Name { get; set; }
        public string FolderHTTPUrl { get; set; }
    }
}
