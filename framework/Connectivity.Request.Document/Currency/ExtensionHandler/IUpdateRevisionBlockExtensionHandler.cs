using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Writes the revision table of a drawing of the extension. </summary>
    public interface IUpdateRevisionBlockExtensionHandler
    {
        bool CanUpdateRevisionBlock(RequestContext rContext);

        bool UpdateRevisionBlock(RequestContext rContext, IUpdateRTParameterProvider urbParameterProvider);
    }
}
