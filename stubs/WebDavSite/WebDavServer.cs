// Stand-in for the collaboration site's document folders over WebDAV: an HttpListener server on
// this machine that maps the addresses under its base address to a local folder. It answers the
// requests the publishing client sends: HEAD (exists), PROPFIND depth 0 (is it a folder), MKCOL
// (new folder) and PUT (file content). With a user name set, every request needs Basic sign-in.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace WebDavSite
{
    public sealed class WebDavServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_basePath;
        private readonly string m_folder;
        private readonly string m_credentials;
        private readonly Thread m_thread;

        /// <param name="baseUri">for example http://localhost:8124/sites/</param>
        /// <param name="folder">the local folder that holds the site's content</param>
        /// <param name="userName">the user that signs in (domain\user form allowed); null lets every request in</param>
        public WebDavServer(string baseUri, string folder, string userName = null, string password = null)
        {
            Uri uri = new Uri(baseUri.TrimEnd('/') + "/");
            m_basePath = Uri.UnescapeDataString(uri.AbsolutePath);
            m_folder = folder;
            m_credentials = userName == null ? null : userName + ":" + password;
            Directory.CreateDirectory(folder);
            m_listener.Prefixes.Add(uri.AbsoluteUri);
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Answer(context.Response, 500, ex.Message);
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            if (m_credentials != null && !SignedIn(request.Headers["Authorization"]))
            {
                response.AddHeader("WWW-Authenticate", "Basic realm=\"site\"");
                Answer(response, 401, null);
                return;
            }
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            string local = Path.Combine(m_folder, path.Substring(Math.Min(path.Length, m_basePath.Length)).Trim('/'));
            bool isFolder = Directory.Exists(local);
            bool exists = isFolder || File.Exists(local);
            switch (request.HttpMethod)
            {
                case "HEAD":
                    Answer(response, exists ? 200 : 404, null);
                    break;
                // The Depth header and the request body are ignored. The answer always describes
                // just this one address, with a single D:isFolder of "t" or "f". A WebDAV server
                // answers a depth 1 request with an entry for each member of the folder as well.
                case "PROPFIND":
                    Answer(response, exists ? 207 : 404, exists ? "<?xml version=\"1.0\"?><D:multistatus xmlns:D=\"DAV:\"><D:response><D:href>"
                        + request.Url.AbsolutePath + "</D:href><D:propstat><D:prop><D:isFolder>" + (isFolder ? "t" : "f")
                        + "</D:isFolder></D:prop><D:status>HTTP/1.1 200 OK</D:status></D:propstat></D:response></D:multistatus>" : null);
                    break;
                case "MKCOL":
                    if (exists || !Directory.Exists(Path.GetDirectoryName(local)))
                    {
                        Answer(response, exists ? 405 : 409, null);
                        break;
                    }
                    Directory.CreateDirectory(local);
                    Answer(response, 201, null);
                    break;
                case "PUT":
                    if (isFolder || !Directory.Exists(Path.GetDirectoryName(local)))
                    {
                        Answer(response, 409, null);
                        break;
                    }
                    using (FileStream file = File.Create(local))
                        request.InputStream.CopyTo(file);
                    Answer(response, 201, null);
                    break;
                default:
                    Answer(response, 405, null);
                    break;
            }
        }

        private bool SignedIn(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return false;
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())) == m_credentials;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static void Answer(HttpListenerResponse response, int status, string body)
        {
            response.StatusCode = status;
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }

        public void Dispose()
        {
            m_listener.Stop();
            m_listener.Close();
        }
    }
}
