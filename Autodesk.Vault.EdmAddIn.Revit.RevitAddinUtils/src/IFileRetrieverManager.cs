/*
 * Declares a factory returning an IFileRetriever chosen by a latest flag.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileRetrieverManager
    {
        IFileRetriever GetFileRetriever(bool isLatest);
    }
}
