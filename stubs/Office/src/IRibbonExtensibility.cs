// Stand-in for Microsoft.Office.Core.IRibbonExtensibility of the Office core interop assembly:
// the host asks an add-in for its ribbon XML through it.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
}
