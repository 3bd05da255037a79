using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Names the bill-of-materials component of a file of the extension. </summary>
    public interface IBomBuilderExtensionHandler
    {
        string GetComponentName(RequestContext rContext, string fileName, bool internalPart);
    }
}
