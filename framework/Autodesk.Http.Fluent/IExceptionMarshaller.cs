using System.Net.Http;

namespace Autodesk.Http.Fluent
{
    /// <summary> Turns a failed answer into the exception a client throws. </summary>
    public interface IExceptionMarshaller
    {
        System.Exception Marshal(HttpResponseMessage response, string body);
    }
}

namespace Autodesk.Http.Fluent.DevPortal
{
    /// <summary> Marks services published on the developer portal; the clients only import it. </summary>
    internal static class DevPortalMarker
    {
    }
}
