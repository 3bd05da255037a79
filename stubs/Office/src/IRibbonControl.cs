// Stand-in for Microsoft.Office.Core.IRibbonControl of the Office core interop assembly: the
// ribbon control that a callback is asked about.
namespace Microsoft.Office.Core
{
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }
}
