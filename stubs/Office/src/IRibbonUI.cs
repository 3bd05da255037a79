// Stand-in for Microsoft.Office.Core.IRibbonUI of the Office core interop assembly: the host's
// ribbon, handed to an add-in's onLoad callback.
namespace Microsoft.Office.Core
{
    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }
}
