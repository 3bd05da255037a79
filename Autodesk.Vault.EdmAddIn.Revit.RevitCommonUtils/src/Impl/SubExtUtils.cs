/*
 * Implements ISubExtUtils, where IsSubExt returns true unconditionally.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(ISubExtUtils))]
    public class SubExtUtils : ISubExtUtils
    {
        public bool IsSubExt()
        {
            return true;
        }
    }
}
