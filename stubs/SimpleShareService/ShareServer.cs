// Stand-in for the cloud share service (sessions, shares and their list, short links) and its object storage
// (signed uploads): an HttpListener server on this machine that keeps uploaded objects in a folder
// and serves a share's file at its viewer and short links.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace SimpleShareService
{
    public sealed class ShareServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_dataFolder;
        private readonly object m_lock = new object();
        private readonly Dictionary<string, string> m_sessions = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_uploadKeys = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_shares = new Dictionary<string, string>();
        private readonly Thread m_thread;

        /// <param name="baseUri">for example http://localhost:8123/</param>
        /// <param name="dataFolder">where uploaded objects are kept</param>
        public ShareServer(string baseUri, string dataFolder)
        {
            BaseUri = baseUri.TrimEnd('/');
            m_dataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            m_listener.Prefixes.Add(BaseUri + "/");
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        public string BaseUri { get; }

        /// <summary> The shares made so far: viewer id to stored object path. </summary>
        public IDictionary<string, string> Shares
        {
            get { lock (m_lock) { return new Dictionary<string, string>(m_shares); } }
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
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Write(context.Response, 500, ex.Message);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string method = request.HttpMethod;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = path.Length > 0 && path[0] == "s3" ? null : reader.ReadToEnd();
                if (body == null)
                {
                    PutObject(context, path);
                    return;
                }
            }

            // simple-share/v1/viewer/<operation>
            if (path.Length >= 4 && path[0] == "simple-share")
            {
                RequireToken(request);
                string operation = path[3];
                if (operation == "session" && method == "POST")
                {
                    string fileName = (string)JObject.Parse(body)["filename"];
                    string id = Guid.NewGuid().ToString("N");
                    lock (m_lock) { m_sessions[id] = fileName; }
                    WriteJson(context.Response, new { id, ossBucket = "shares", ossFileName = id + "/" + fileName, ossAccessToken = "local-" + id, status = 0 });
                    return;
                }
                if (operation == "session" && method == "GET" && path.Length == 5)
                {
                    string fileName;
                    lock (m_lock) { m_sessions.TryGetValue(path[4], out fileName); }
                    if (fileName == null) { Write(context.Response, 404, "no such session"); return; }
                    WriteJson(context.Response, new { id = path[4], ossBucket = "shares", ossFileName = path[4] + "/" + fileName });
                    return;
                }
                if (operation == "createShare" && method == "POST")
                {
                    JObject share = JObject.Parse(body);
                    string objectId = (string)share["ossUploadObjectId"];
                    string session = (string)share["uploadSessionTokenId"];
                    lock (m_lock)
                    {
                        if (!m_sessions.ContainsKey(session ?? string.Empty) || !File.Exists(ObjectPath(objectId)))
                        {
                            Write(context.Response, 400, "unknown session or object");
                            return;
                        }
                    }
                    string viewerId = Guid.NewGuid().ToString("N");
                    lock (m_lock) { m_shares[viewerId] = ObjectPath(objectId); }
                    WriteJson(context.Response, new { viewerId, viewerUrl = BaseUri + "/viewer/" + viewerId, thumbnailUrl = BaseUri + "/thumbnail/" + viewerId });
                    return;
                }
                if (operation == "getShareUrl" && method == "GET")
                {
                    string id = request.QueryString["designShareId"];
                    bool known;
                    lock (m_lock) { known = m_shares.ContainsKey(id ?? string.Empty); }
                    if (!known) { Write(context.Response, 404, "no such share"); return; }
                    Write(context.Response, 200, JsonConvert.SerializeObject(BaseUri + "/s/" + id));
                    return;
                }
                if (operation == "shares" && method == "GET")
                {
                    lock (m_lock) { WriteJson(context.Response, m_shares.Select(s => new { viewerId = s.Key, name = Path.GetFileName(s.Value), viewerUrl = BaseUri + "/viewer/" + s.Key }).ToArray()); }
                    return;
                }
                if (operation == "deleteShare" && method == "POST")
                {
                    string id = (string)JObject.Parse(body)["designShareId"];
                    lock (m_lock) { m_shares.Remove(id ?? string.Empty); }
                    Write(context.Response, 200, string.Empty);
                    return;
                }
            }

            // oss/v2/buckets/<bucket>/objects/<key...>/signeds3upload
            if (path.Length >= 7 && path[0] == "oss" && path[path.Length - 1] == "signeds3upload")
            {
                RequireToken(request);
                string bucket = path[3];
                string key = string.Join("/", path.Skip(5).Take(path.Length - 6));
                string objectKey = bucket + "/" + key;
                if (method == "GET")
                {
                    string uploadKey = Guid.NewGuid().ToString("N");
                    lock (m_lock) { m_uploadKeys[uploadKey] = objectKey; }
                    // The public OSS service's signeds3upload GET hands out presigned links into
                    // S3 storage, one per part asked for. This stub ignores the query and always
                    // returns one link. That link points back at this server's s3 path, where
                    // PutObject stores the uploaded body under the object key.
                    WriteJson(context.Response, new { uploadKey, urls = new[] { BaseUri + "/s3/" + uploadKey } });
                    return;
                }
                if (method == "POST")
                {
                    string uploadKey = (string)JObject.Parse(body)["uploadKey"];
                    string expected;
                    lock (m_lock) { m_uploadKeys.TryGetValue(uploadKey ?? string.Empty, out expected); }
                    string file = ObjectPath(objectKey);
                    if (expected != objectKey || !File.Exists(file)) { Write(context.Response, 400, "upload not complete"); return; }
                    WriteJson(context.Response, new { bucketKey = bucket, objectKey = key, objectId = objectKey, size = new FileInfo(file).Length, contentType = "application/octet-stream", location = BaseUri + "/oss/v2/buckets/" + bucket + "/objects/" + key });
                    return;
                }
            }
            // viewer/<id> and s/<id>: the links handed out for a share serve its file.
            if (path.Length == 2 && (path[0] == "viewer" || path[0] == "s") && method == "GET")
            {
                string file;
                lock (m_lock) { m_shares.TryGetValue(path[1], out file); }
                if (file != null && File.Exists(file))
                {
                    byte[] content = File.ReadAllBytes(file);
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.AddHeader("Content-Disposition", "inline; filename=\"" + Path.GetFileName(file) + "\"");
                    context.Response.ContentLength64 = content.Length;
                    context.Response.OutputStream.Write(content, 0, content.Length);
                    context.Response.Close();
                    return;
                }
            }
            Write(context.Response, 404, "not found");
        }

        private void PutObject(HttpListenerContext context, string[] path)
        {
            string objectKey = null;
            if (context.Request.HttpMethod == "PUT" && path.Length == 2)
            {
                lock (m_lock) { m_uploadKeys.TryGetValue(path[1], out objectKey); }
            }
            if (objectKey == null)
            {
                Write(context.Response, 403, "unknown signed link");
                return;
            }
            string file = ObjectPath(objectKey);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream stream = File.Create(file))
            {
                context.Request.InputStream.CopyTo(stream);
            }
            Write(context.Response, 200, string.Empty);
        }

        private string ObjectPath(string objectKey)
        {
            string relative = (objectKey ?? string.Empty).Replace("..", "_").Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(m_dataFolder, relative);
        }

        private static void RequireToken(HttpListenerRequest request)
        {
            // Only the header's form is checked here: any value that starts with "Bearer " passes.
            // The public OSS service instead answers 401 for a token it does not accept. Here a
            // missing header throws, and Serve turns that into a 500 answer.
            string auth = request.Headers["Authorization"];
            if (string.IsNullOrEmpty(auth) || !auth.StartsWith("Bearer "))
            {
                throw new UnauthorizedAccessException("no bearer token");
            }
        }

        private static void WriteJson(HttpListenerResponse response, object value)
        {
            response.ContentType = "application/json";
            Write(response, 200, JsonConvert.SerializeObject(value));
        }

        private static void Write(HttpListenerResponse response, int status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            response.StatusCode = status;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        public void Dispose()
        {
            m_listener.Close();
        }
    }
}
