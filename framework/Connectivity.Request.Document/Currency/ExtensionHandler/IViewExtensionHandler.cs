using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Shows a file of the extension in a viewer. </summary>
    public interface IViewExtensionHandler
    {
        ViewInfo GetViewInfo(RequestContext rContext, FileVersion selectedFileVersion, string tempDownLoadDir);

        void SetViewerApplication(string viewer);
    }
}
