/*
 * Declares conversion between Revit ModelPath objects and visible path strings.
 */
using Autodesk.Revit.DB;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IRevitPath
    {
        string GetVisiblePath(ModelPath modelPath);
        ModelPath GetModelPath(string path);
    }
}
