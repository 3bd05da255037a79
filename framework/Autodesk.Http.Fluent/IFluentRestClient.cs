/*
 * Declares the fluent chain the REST clients use: IFluentRestClient starts a request, and
 * IFluentRequest sets its method, path and query. Choosing the body turns the request into an
 * IFluentSender, which sets failure handling and sends, so path and query can no longer be added
 * after the body is chosen.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.Http.Fluent
{
    /// <summary> Builds requests against one host. </summary>
    public interface IFluentRestClient : IDisposable
    {
        IFluentRequest BuildRequest(string operationName);
    }

    /// <summary> A request being built: its method, path and query. </summary>
    public interface IFluentRequest
    {
        IFluentRequest GET { get; }
        IFluentRequest POST { get; }
        IFluentRequest PUT { get; }
        IFluentRequest DELETE { get; }

        IFluentRequest AddPathFragment(string fragment);

        IFluentRequest QueryItem(string name, string value);

        IFluentSender SendingNoBody { get; }

        IFluentSender SendingJsonBody(object body);

        /// <summary>
        /// The function is asked for the content when the request is sent.
        /// </summary>
        IFluentSender SendingBody(Func<HttpContent> content);
    }

    /// <summary> A request ready to send. </summary>
    public interface IFluentSender
    {
        IFluentSender WithExceptionOnFailure(IExceptionMarshaller marshaller);

        Task<JsonResponse<T>> GetResponseAsync<T>(CancellationToken cancellationToken = default(CancellationToken));

        Task<StringResponse> GetResponseAsStringAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<EmptyResponse> SendAsync(CancellationToken cancellationToken = default(CancellationToken));
    }
}
