/*
 * Declares visualizing one vault file from its local copy with options and comments; a flag marks
 * the root source file.
 */
using Connectivity.Services.Document;

using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IVisualManager
    {
        bool VisualizeFile(Folder folder, File file, string localFilePath, VizOptions vizOptions, string checkOutComments, string checkInComments, bool isRootSourceFile);
    }
}
