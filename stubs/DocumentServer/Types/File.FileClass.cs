// Stand-in for the document server's web-service data types (Autodesk.Connectivity.WebServices):
// the classification of a file version; the stand-in stores plain files (None).
namespace Autodesk.Connectivity.WebServices
{
    public partial class File
    {
        public FileClassification FileClass { get; set; }
    }
}
