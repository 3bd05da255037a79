using CefSharp;
using CefSharp.WinForms;
using System.Collections.Generic;

namespace Autodesk.Connectivity.VaultConnect
{
    /// <summary>
    /// Blocks every drag into the shared views browser, since OnDragEnter always reports the drag
    /// as handled.
    /// </summary>
    public class SharedViewsDragDropHandler : IDragHandler
    {
        public bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, CefSharp.Enums.DragOperationsMask mask)
        {
            // return true to cancel the drag, false to allow it to proceed
            return true;
        }

        public void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions)
        {
        }
    }
}
