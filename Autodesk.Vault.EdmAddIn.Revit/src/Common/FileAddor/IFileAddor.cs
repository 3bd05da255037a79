/*
 * Declares a pluggable file adder with a name, an integer priority, a check for whether it handles
 * a document, and the add operation itself.
 */
using Autodesk.Revit.DB;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor
{
    public interface IFileAddor
    {
        int GetAddorPriority();
        string GetFileAddorName();
        File AddFile(Document dcoument);
        bool IsSupport(Document document);
    }
}
