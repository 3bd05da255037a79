// Stand-in for the document server's file relationship type (Autodesk.Connectivity.WebServices):
// how one file or item refers to a file, in the numbering the client's association kinds share.
namespace Autodesk.Connectivity.WebServices
{
    public partial class FileRel
    {
        public enum FileRelTyp
        {
            None = 0,
            Dependency = 1,
            Attachment = 2,
        }
    }
}
