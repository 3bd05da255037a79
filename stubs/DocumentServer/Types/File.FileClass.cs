// Stand-in for the document server's web-service data types (Autodesk.Connectivity.WebServices):
// the classification of a file version, as given when it was added or checked in.
namespace Autodesk.Connectivity.WebServices
{
    public partial class File
    {
        public FileClassification FileClass { get; set; }
    }
}
