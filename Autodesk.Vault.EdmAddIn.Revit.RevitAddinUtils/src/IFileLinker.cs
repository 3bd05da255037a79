/*
 * Links or imports a retrieved root file into Revit under given options, returning a success flag.
 */
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileLinker
    {
        bool LinkOrImportFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOptions);
    }
}
