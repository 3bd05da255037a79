using System.Net;

namespace Autodesk.Http.Fluent
{
    /// <summary> The status of a call whose answer carries no body. </summary>
    public class EmptyResponse
    {
        public HttpStatusCode StatusCode { get; set; }
    }

    /// <summary> A call's status and its body as text. </summary>
    public class StringResponse : EmptyResponse
    {
        public string Body { get; set; }
    }

    /// <summary> A call's status and its body read from JSON. </summary>
    public class JsonResponse<T> : EmptyResponse
    {
        public T Body { get; set; }
    }
}
