using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    /// <summary>
    /// File opener tools for file show in revit client.
    /// </summary>
    public interface IFileOpener
    {
        /// <summary>
        /// Opens the retrieved root file in Revit and returns whether that succeeded.
        /// </summary>
        bool OpenFile(FileRetrieveInfo rootFileRetrieveInfo);
    }
}
