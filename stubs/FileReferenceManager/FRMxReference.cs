// Stand-in for the native file-reference-manager library (FRMx): one reference stored in a host
// document (see FRMxDocumentFile). FileID is the reference's index in the document; Foreign marks
// a reference to a file the host does not own (an image, a sheet, ...).
public class FRMxReference
{
    public int FileID;
    public string Path;
    public string Library;
    public bool Foreign;
    public bool Cloud;
    public string DriveId;
}
