/*
 * Looks up a file reference handler by file extension and lists every supported file type.
 */
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileReferenceHandlerManager
    {
        IFileReferenceHandler GetFileReferenceHandler(string fileExtension);

        string[] GetAllSupportFileTypes();
    }
}
