/*
 * Declares how a file adder is chosen: by document, by its name, or as the default.
 */
using Autodesk.Revit.DB;

namespace Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor
{
    public interface IFileAddorManager
    {
        IFileAddor PickupFileAddor(Document document);
        IFileAddor GetFileAddor(string fileAddorName);
        IFileAddor GetDefaultAddor();
    }
}
