// Stand-in for the document server's assignment of user property definitions to files
// (Autodesk.Connectivity.WebServices.DocumentService): the store holds only the system
// properties of files (see PropertyService), so the call answers with fault 199.
namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        public File[] UpdateFilePropertyDefinitions(long[] masterIds, long[] addedPropDefIds, long[] removedPropDefIds, string comment)
        {
            throw Fault(ErrorNotSupported, "User property definitions of files are not held by this server.");
        }
    }
}
