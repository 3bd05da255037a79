// Stand-in for the document manager's application interfaces (SolidWorks.Interop.swdocumentmgr):
// the members the wrapper calls, no implementation (only the licensed engine provides one).
namespace SolidWorks.Interop.swdocumentmgr
{
    public interface SwDMApplication
    {
        SwDMDocument GetDocument(string FullPathName, SwDmDocumentType docType, bool allowReadOnly, out SwDmDocumentOpenError result);
        int GetLatestSupportedFileVersion();
        SwDMSearchOption GetSearchOptionObject();
    }

    public interface SwDMApplication4 : SwDMApplication
    {
        SwDMExternalReferenceOption2 GetExternalReferenceOptionObject2();
    }
}
