/*
 * Declares one parameterless boolean check, IsSubExt, for implementations to answer.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    public interface ISubExtUtils
    {
        bool IsSubExt();
    }
    
}
