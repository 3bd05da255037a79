/*
 * Declares a visitor over directory trees. An element's Accept passes itself to the matching Visit
 * overload, so directories and files get separate handling without type checks.
 */
using Connectivity.Services.Document;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using DataManagement.Common.Logging;
using Autodesk.Vault.EdmAddIn.Revit.Utils;


namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles
{
    public interface IDirectoryVisitor
    {
        void Visit(Directory directory);
        void Visit(File file);
    }
    public interface IDirectoryVisitorElement
    {
        void Accept(IDirectoryVisitor visitor);
    }
}
