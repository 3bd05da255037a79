/*
 * Sends REST requests built in a fluent chain: BuildRequest hands out a new Request bound to this
 * client, the caller sets its method, path fragments, query items and body, and one of the three
 * send methods runs the shared Send. Send puts the escaped path and query onto the options' host,
 * adds a bearer header when the token provider gives a non-empty token, and sends through the
 * client's one HttpClient. A failed status becomes an exception only when a marshaller was set and
 * it returns one. Dispose ends the HttpClient that every request of the client uses.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.Http.Fluent.Implementation
{
    /// <summary>
    /// Sends the built requests with an HttpClient to the options' host; a bearer token is read
    /// from the token provider for each request.
    /// </summary>
    public class FluentRestClient : IFluentRestClient
    {
        private readonly HttpClient m_httpClient;
        private readonly RestClientOptions m_options;
        /// <summary>
        /// May be null; Send then skips it and no Authorization header is sent.
        /// </summary>
        private readonly Func<string> m_tokenProvider;

        public FluentRestClient(RestClientOptions options, Func<string> tokenProvider)
        {
            m_options = options;
            m_tokenProvider = tokenProvider;
            m_httpClient = new HttpClient();
            // The options' timeout applies to every request sent through this client.
            m_httpClient.Timeout = options.Timeout;
        }

        public IFluentRequest BuildRequest(string operationName)
        {
            return new Request(this);
        }

        public void Dispose()
        {
            m_httpClient.Dispose();
        }

        private class Request : IFluentRequest, IFluentSender
        {
            private readonly FluentRestClient m_client;
            /// <summary>
            /// A new request starts as GET; the last method chosen wins.
            /// </summary>
            private HttpMethod m_method = HttpMethod.Get;
            private readonly List<string> m_path = new List<string>();
            private readonly List<string> m_query = new List<string>();
            /// <summary>
            /// A factory that Send calls, so the content is made only when the request goes out.
            /// </summary>
            private Func<HttpContent> m_content;
            private IExceptionMarshaller m_marshaller;

            internal Request(FluentRestClient client)
            {
                m_client = client;
            }

            private IFluentRequest Method(HttpMethod method)
            {
                m_method = method;
                return this;
            }

            public IFluentRequest GET => Method(HttpMethod.Get);
            public IFluentRequest POST => Method(HttpMethod.Post);
            public IFluentRequest PUT => Method(HttpMethod.Put);
            public IFluentRequest DELETE => Method(HttpMethod.Delete);

            public IFluentRequest AddPathFragment(string fragment)
            {
                // Escaping keeps a fragment as one segment: "a/b" becomes "a%2Fb".
                m_path.Add(Uri.EscapeDataString(fragment));
                return this;
            }

            public IFluentRequest QueryItem(string name, string value)
            {
                // A null value gives "name="; a value of "x y" is sent as "x%20y".
                m_query.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value ?? string.Empty));
                return this;
            }

            public IFluentSender SendingNoBody => this;

            public IFluentSender SendingJsonBody(object body)
            {
                // The body is serialized at send time, so changes made to the object before
                // sending are included.
                m_content = () => new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                return this;
            }

            public IFluentSender SendingBody(Func<HttpContent> content)
            {
                m_content = content;
                return this;
            }

            public IFluentSender WithExceptionOnFailure(IExceptionMarshaller marshaller)
            {
                m_marshaller = marshaller;
                return this;
            }

            private async Task<Tuple<HttpResponseMessage, string>> Send(CancellationToken ctx)
            {
                UriBuilder builder = new UriBuilder(m_client.m_options.Host.ToUri());
                // Fragments "items" and "42" give the path "items/42", which replaces any path the
                // host had.
                builder.Path = string.Join("/", m_path);
                builder.Query = string.Join("&", m_query);
                HttpRequestMessage message = new HttpRequestMessage(m_method, builder.Uri);
                // The provider is asked on every send, so a renewed token is picked up.
                string token = m_client.m_tokenProvider?.Invoke();
                if (!string.IsNullOrEmpty(token))
                {
                    message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                }
                if (m_content != null)
                {
                    message.Content = m_content();
                }
                HttpResponseMessage response = await m_client.m_httpClient.SendAsync(message, ctx).ConfigureAwait(false);
                // The whole body is read as text before the status check, so the marshaller and
                // the callers get the same text.
                string body = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Without a marshaller, or when it returns null, a failed status is returned like
                // a success.
                if (!response.IsSuccessStatusCode && m_marshaller != null)
                {
                    Exception ex = m_marshaller.Marshal(response, body);
                    if (ex != null)
                    {
                        throw ex;
                    }
                }
                return Tuple.Create(response, body);
            }

            public async Task<JsonResponse<T>> GetResponseAsync<T>(CancellationToken cancellationToken = default(CancellationToken))
            {
                var result = await Send(cancellationToken).ConfigureAwait(false);
                JsonResponse<T> response = new JsonResponse<T> { StatusCode = result.Item1.StatusCode };
                // On a failed status or an empty body, Body keeps its default, such as null.
                if (result.Item1.IsSuccessStatusCode && !string.IsNullOrEmpty(result.Item2))
                {
                    response.Body = JsonConvert.DeserializeObject<T>(result.Item2);
                }
                return response;
            }

            public async Task<StringResponse> GetResponseAsStringAsync(CancellationToken cancellationToken = default(CancellationToken))
            {
                var result = await Send(cancellationToken).ConfigureAwait(false);
                // The body text is returned whatever the status.
                return new StringResponse { StatusCode = result.Item1.StatusCode, Body = result.Item2 };
            }

            public async Task<EmptyResponse> SendAsync(CancellationToken cancellationToken = default(CancellationToken))
            {
                var result = await Send(cancellationToken).ConfigureAwait(false);
                // The body was read in Send but is dropped here.
                return new EmptyResponse { StatusCode = result.Item1.StatusCode };
            }
        }
    }
}
