using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Tells which application's file a local file of the extension is. </summary>
    public interface IFileClassificationExtensionHandler
    {
        FileClassification GetFileClassification(RequestContext rContext, string fullFileName);
    }
}
