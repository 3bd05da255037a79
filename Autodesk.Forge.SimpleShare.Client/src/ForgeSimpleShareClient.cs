/*
 * Client for a share service and its object storage. UploadFileToSimpleShare drives the main path:
 * it creates a session through the fluent REST client, uploads the file to storage using the
 * bucket, object key and token that the session returns, then creates a share item and merges the
 * session and share data into one response. Storage uploads go through the raw HttpClient in three
 * calls: fetch a signed upload address, PUT the file to it, then POST the upload key to finish.
 * The other public methods each build one fluent request under simple-share/v1/viewer and return
 * its typed response. Both injected clients are disposed along with this object.
 */
using Autodesk.Extensions;
using Autodesk.Forge.SimpleShare.Client.Entities;
using Autodesk.Http;
using Autodesk.Http.Fluent;
using Autodesk.Http.Fluent.Implementation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.Forge.SimpleShare.Client
{
    /// <summary>
    /// Holds no per-call state. Each upload builds its own UploadParameter, so concurrent calls
    /// share only the injected clients and the file system.
    /// </summary>
    public class ForgeSimpleShareClient : IForgeSimpleShareClient, IDisposable
    {
        /// <summary>
        /// Sends every share-service call. Requests here add only path fragments, query items and
        /// bodies, so the base address comes from the client itself.
        /// </summary>
        private readonly IFluentRestClient fluentRestClient;

        /// <summary>
        /// Used to open the file for storage uploads in UploadFileToOSS.
        /// </summary>
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Sends the three storage calls. They carry full absolute addresses, so this client needs
        /// no base address of its own.
        /// </summary>
        private readonly HttpClient httpClient;


        /// <summary>
        /// Stores the three dependencies as given. None is checked for null, so a missing one fails
        /// on first use.
        /// </summary>
        public ForgeSimpleShareClient(IFluentRestClient fluentRestClient, IFileSystem fileSystem, HttpClient httpClient)
        {
            this.fluentRestClient = fluentRestClient;
            this.fileSystem = fileSystem;
            this.httpClient = httpClient;

        }


        #region IDisposable Support
        /// <summary>
        /// Disposes the clients that were passed in, so the caller hands ownership of them to this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) does nothing, since the only fields are managed clients.
            if (disposing) {
                ((IDisposable)this.fluentRestClient).Dispose();
                this.httpClient.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Picks the storage base address. Without the setting, env "production" maps to the
        /// production host, and every other value, including null and "mock", maps to the staging
        /// host. The result always ends in /oss/v2.
        /// </summary>
        private static string GetOSSEndpointUrl(string env) {
            // A configured share-service address (ForgeSimpleShareURI) serves storage as well.
            string configured = System.Configuration.ConfigurationManager.AppSettings["ForgeSimpleShareURI"];
            if (!string.IsNullOrEmpty(configured))
            {
                // GetLeftPart(Authority) keeps scheme, host and port and drops any path, so a
                // configured address with a path still yields the host root plus /oss/v2. A
                // setting that is not an absolute URI throws UriFormatException here.
                return new Uri(configured).GetLeftPart(UriPartial.Authority) + "/oss/v2";
            }
            string endpoint;
            switch (env) {
                case "production":
                    endpoint = "developer.api.autodesk.com";
                    break;
                case "staging":
                    endpoint = "developer-stg.api.autodesk.com";
                    break;
                default:
                    endpoint = "developer-stg.api.autodesk.com";
                    break;
            }
            return "https://" + endpoint + "/oss/v2";
        }

        /// <summary>
        /// Bundles what the three storage calls need. The "staging" default applies only when no
        /// env is passed; an explicit null still reaches the staging branch of GetOSSEndpointUrl.
        /// </summary>
        private static UploadParameter CreateUploadParam(string strBucket, string strObject, string token, string ossEnv = "staging") {

            var par = new UploadParameter();
            par.BucketName = strBucket;
            par.ObjectKey = strObject;
            par.OSSEndpoint = GetOSSEndpointUrl(ossEnv);
            par.Token = token;

            return par;
        }

        /// <summary>
        /// Used when ossEnv is "mock". It sends a body-less PUT through the fluent client to
        /// oss/v2/buckets/{bucket}/objects/{key}, the same path shape the storage calls use,
        /// relative to the fluent client's base address. The response text is read and discarded.
        /// </summary>
        private async Task<JsonResponse<UploadFileToOSSResponse>> ConnectToMockOSSServer(UploadFileToOSSRequest request)
        {
            var fluentRestRequest = fluentRestClient.BuildRequest("ConnectToMockOSSServer")
                                        .PUT
                                        .AddPathFragment("oss")
                                        .AddPathFragment("v2")
                                        .AddPathFragment("buckets")
                                        .AddPathFragment(request.BucketName)
                                        .AddPathFragment("objects")
                                        .AddPathFragment(request.ObjectKey)
                                        ;

            await fluentRestRequest.SendingNoBody
                .WithExceptionOnFailure(new ForgeSimpleShareExceptionMarshaller())
                .GetResponseAsStringAsync();

            return new JsonResponse<UploadFileToOSSResponse>() { StatusCode = System.Net.HttpStatusCode.BadRequest };

        }

        /// <summary>
        /// First storage step: asks for a signed upload address, authorised with the bearer token.
        /// For bucket b and key k the address ends in /buckets/b/objects/k/signeds3upload. Any
        /// status other than 200 collapses to BadRequest, so callers never see the storage
        /// service's own status.
        /// </summary>
        private async Task<JsonResponse<GetOSSUploadUrlResponse>> GetOSSUploadUrl(UploadParameter uParam, CancellationToken ctx)
        {
            var requestMessage = new HttpRequestMessage()
            {
                Method = HttpMethod.Get,
                RequestUri = new Uri(uParam.OSSEndpoint + "/buckets/" + uParam.BucketName + "/objects/" + uParam.ObjectKey + "/signeds3upload")
            };
            requestMessage.Headers.Add("Authorization", "Bearer " + uParam.Token);

            // The response is disposed on both paths, and the body is read inside the using block
            // before disposal.
            using (var response = await httpClient.SendAsync(requestMessage, ctx).ConfigureAwait(false))
            {
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var str = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var uploadUrlRes = JsonConvert.DeserializeObject<GetOSSUploadUrlResponse>(str);
                    return new JsonResponse<GetOSSUploadUrlResponse>() { StatusCode = System.Net.HttpStatusCode.OK, Body = uploadUrlRes };
                }
            }
            return new JsonResponse<GetOSSUploadUrlResponse>() { StatusCode = System.Net.HttpStatusCode.BadRequest };
        }

        /// <summary>
        /// Second step: PUTs the file body to the signed address exactly as returned. No
        /// Authorization header is added because the signed address carries the grant.
        /// ProgressableStreamContent reads from uParam, where UploadFileToOSS placed the stream,
        /// the progress event and the cancellation source.
        /// </summary>
        private async Task<JsonResponse<object>> UploadFileToS3(UploadParameter uParam, String uploadUrl, CancellationToken ctx)
        {
            var requestMessage = new HttpRequestMessage()
            {
                Method = HttpMethod.Put,
                RequestUri = new Uri(uploadUrl),
                Content = new ProgressableStreamContent(uParam)
            };
            var response = await httpClient.SendAsync(requestMessage, ctx).ConfigureAwait(false);

            using (response)
            {
                // Only 200 counts as success; any other 2xx code is treated as a failure.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return new JsonResponse<object>() { StatusCode = System.Net.HttpStatusCode.OK };
                }
            }
            return new JsonResponse<object>() { StatusCode = System.Net.HttpStatusCode.BadRequest };
        }


        /// <summary>
        /// Third step: POSTs the upload key as JSON to the same signeds3upload address the first
        /// step used, which finalizes the object. The 200 body is deserialized into the object
        /// description that the share step needs later.
        /// </summary>
        private async Task<JsonResponse<UploadFileToOSSResponse>> CompleteOSSUpload(UploadParameter uParam, String uploadKey, CancellationToken ctx)
        {
            var obj = new CompleteOSSUploadRequest() { UploadKey = uploadKey };
            var requestMessage = new HttpRequestMessage()
            {
                Method = HttpMethod.Post,
                RequestUri = new Uri(uParam.OSSEndpoint + "/buckets/" + uParam.BucketName + "/objects/" + uParam.ObjectKey + "/signeds3upload"),
                Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json")

            };
            requestMessage.Headers.Add("Authorization", "Bearer " + uParam.Token);

            using (var response = await httpClient.SendAsync(requestMessage, ctx).ConfigureAwait(false))
            {
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var str = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var createRes = Newtonsoft.Json.JsonConvert.DeserializeObject<UploadFileToOSSResponse>(str);
                    return new JsonResponse<UploadFileToOSSResponse>() { StatusCode = System.Net.HttpStatusCode.OK, Body = createRes };
                }
            }
            return new JsonResponse<UploadFileToOSSResponse>() { StatusCode = System.Net.HttpStatusCode.BadRequest };
        }

        /// <summary>
        /// Copies the six fields into a fresh response object instead of passing the deserialized
        /// one through. On failure it throws TaskCanceledException if ctx was cancelled, so a
        /// cancelled run surfaces as an exception rather than a BadRequest status.
        /// </summary>
        private async Task<JsonResponse<UploadFileToOSSResponse>> CompleteOSSUploadTask(UploadParameter uParam, String uploadKey, CancellationToken ctx)
        {
            var completeUploadRes = await CompleteOSSUpload(uParam, uploadKey, ctx).ConfigureAwait(false);
            if (completeUploadRes.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var body = completeUploadRes.Body;
                var res = new UploadFileToOSSResponse() {
                    bucketKey = body.bucketKey,
                    objectId = body.objectId,
                    objectKey = body.objectKey,
                    size = body.size,
                    contentType = body.contentType,
                    location = body.location
                };
                return new JsonResponse<UploadFileToOSSResponse>() { StatusCode = System.Net.HttpStatusCode.OK, Body = res };
            }
            // Checked only after a failed step, so a success that races with cancellation is still
            // returned as a success.
            if (ctx.IsCancellationRequested)
            {
                throw new TaskCanceledException();
            }
            return new JsonResponse<UploadFileToOSSResponse>() { StatusCode = completeUploadRes.StatusCode };
        }

        /// <summary>
        /// Uses only Urls[0], so the whole file goes up as one PUT, and an empty Urls list throws
        /// on indexing. It continues to completion only on 200, passing along the UploadKey from
        /// the first step.
        /// </summary>
        private async Task<JsonResponse<UploadFileToOSSResponse>> UploadFileToS3Task(UploadParameter uParam, GetOSSUploadUrlResponse uploadUrlRes, CancellationToken ctx)
        {
            var uploadRes = await UploadFileToS3(uParam, uploadUrlRes.Urls[0], ctx).ConfigureAwait(false);
            if (uploadRes.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return await CompleteOSSUploadTask(uParam, uploadUrlRes.UploadKey, ctx).ConfigureAwait(false);
            }
            if (ctx.IsCancellationRequested)
            {
                throw new TaskCanceledException();
            }
            return new JsonResponse<UploadFileToOSSResponse>() { StatusCode = uploadRes.StatusCode };
        }

        /// <summary>
        /// Start of the three-step chain. Each Task method runs its step and moves on only on 200;
        /// otherwise it reports that step's status.
        /// </summary>
        private async Task<JsonResponse<UploadFileToOSSResponse>> UploadFileToOSSTask(UploadParameter uParam, CancellationToken ctx)
        {
            var getUploadUrlRes = await GetOSSUploadUrl(uParam, ctx).ConfigureAwait(false);
            if (getUploadUrlRes.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return await UploadFileToS3Task(uParam, getUploadUrlRes.Body, ctx).ConfigureAwait(false);
            }
            if (ctx.IsCancellationRequested)
            {
                throw new TaskCanceledException();
            }
            return new JsonResponse<UploadFileToOSSResponse>() { StatusCode = getUploadUrlRes.StatusCode };
        }

        /// <summary>
        /// Public storage upload. It opens the file, wires up progress and cancellation on a new
        /// UploadParameter, and runs the three-step chain.
        /// </summary>
        public async Task<JsonResponse<UploadFileToOSSResponse>> UploadFileToOSS(UploadFileToOSSRequest request, CancellationToken ctx)
        {
            var uParam = CreateUploadParam(request.BucketName, request.ObjectKey, request.token, request.ossEnv);

            // A separate source is handed to the stream content. Registering on ctx makes caller
            // cancellation cancel it too, so the content itself can stop mid-transfer, as well as
            // the SendAsync calls that receive ctx directly.
            var source = new CancellationTokenSource();
            uParam.CancellationToken = source;
            var unregisterToken = ctx.Register(() => source.Cancel());

            // The progress handler is attached to this call's parameter object only, so handlers
            // do not carry over between uploads.
            uParam.OnProgress += request.OnUploadProgress;

            // FileShare.ReadWrite lets other processes keep the file open for writing while it is
            // read. Because the await sits inside the using block, the stream stays open until the
            // whole chain finishes, and it is closed on success, failure or exception.
            using (var fileStream = fileSystem.File.Open(request.filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                uParam.IOStreamArray = fileStream;
                return await UploadFileToOSSTask(uParam, ctx).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Runs session creation, storage upload and share creation in order, each step only after
        /// a 200 from the one before. The first failing step's status is returned with no body; for
        /// example, a storage failure yields BadRequest and no share is created. Only the file
        /// name, not the directory, goes to the session.
        /// </summary>
        public async Task<JsonResponse<UploadFileToSimpleShareResponse>> UploadFileToSimpleShare(UploadFileToSimpleShareRequest request, CancellationToken ctx)
        {
            var fileName = Path.GetFileName(request.filePath);
            var createSessionRequest = new CreateSessionRequest() { filename = fileName };

            // 1. Create session
            var createSessionResponse = await CreateSession(createSessionRequest, ctx);

            if (createSessionResponse.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // 2. if success, upload object to OSS(Amazon S3)
                var uploadObjParam = new UploadFileToOSSRequest()
                {
                    filePath = request.filePath,
                    BucketName = createSessionResponse.Body.ossBucket,
                    ObjectKey = createSessionResponse.Body.ossFileName,
                    token = createSessionResponse.Body.ossAccessToken,
                    ossEnv = request.ossEnv,
                    OnUploadProgress = request.OnUploadProgress
                };

                JsonResponse<UploadFileToOSSResponse> uploadFileToOSSRes;
                // "mock" is compared exactly, so any other spelling takes the real storage path.
                if (request.ossEnv == "mock")
                {
                    uploadFileToOSSRes = await ConnectToMockOSSServer(uploadObjParam).ConfigureAwait(false);
                }
                else
                {
                    uploadFileToOSSRes = await UploadFileToOSS(uploadObjParam, ctx).ConfigureAwait(false);
                }

                // 3. if success, create share item
                if (uploadFileToOSSRes.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // The size becomes a string because CreateShare requires a non-whitespace
                    // ossUploadSize. The session id links the share to the session created in step
                    // 1.
                    var createShareReq = new CreateShareRequest()
                    {
                        ossUploadObjectId = uploadFileToOSSRes.Body.objectId,
                        ossUploadSize = uploadFileToOSSRes.Body.size.ToString(),
                        uploadSessionTokenId = createSessionResponse.Body.id,
                        displayName = request.displayName,
                        showExplode = request.showExplode,
                        showMeasure = request.showMeasure,
                        showModelBrowser = request.showModelBrowser,
                        showSection = request.showSection
                    };

                    var createShareRes = await CreateShare(createShareReq, ctx);
                    if (createShareRes.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // Merges both calls: the viewer and thumbnail addresses come from the
                        // share, sessionId comes from the session, and both full items are kept
                        // for callers that need more fields.
                        return new JsonResponse<UploadFileToSimpleShareResponse>()
                        {
                            StatusCode = System.Net.HttpStatusCode.OK,
                            Body = new UploadFileToSimpleShareResponse()
                            {
                                viewerUrl = createShareRes.Body.ViewerUrl,
                                thumbnailUrl = createShareRes.Body.ThumbnailUrl,
                                sessionId = createSessionResponse.Body.id,
                                shareItem = createShareRes.Body,
                                sessionItem = createSessionResponse.Body
                            }
                        };
                    }
                    return new JsonResponse<UploadFileToSimpleShareResponse>() { StatusCode = createShareRes.StatusCode };
                }
                return new JsonResponse<UploadFileToSimpleShareResponse>() { StatusCode = uploadFileToOSSRes.StatusCode };
            }
            return new JsonResponse<UploadFileToSimpleShareResponse>() { StatusCode = createSessionResponse.StatusCode };
        }

        /// <summary>
        /// Step 1 of UploadFileToSimpleShare. It POSTs the request as JSON to
        /// simple-share/v1/viewer/session and deserializes a SessionItem, whose ossBucket,
        /// ossFileName, ossAccessToken and id the later steps rely on.
        /// </summary>
        public async System.Threading.Tasks.Task<Autodesk.Http.Fluent.JsonResponse<Autodesk.Forge.SimpleShare.Client.Entities.SessionItem>> CreateSession(Autodesk.Forge.SimpleShare.Client.Entities.CreateSessionRequest request, System.Threading.CancellationToken ctx)
        {

            var fluentRestRequest = fluentRestClient.BuildRequest("CreateSession")
            .POST
            .AddPathFragment("simple-share")
            .AddPathFragment("v1")
            .AddPathFragment("viewer")
            .AddPathFragment("session")
                ;

            return await fluentRestRequest.SendingJsonBody(request)
            .WithExceptionOnFailure(new ForgeSimpleShareExceptionMarshaller())
            .GetResponseAsync<SessionItem>(ctx);
            
        }
        /// <summary>
        /// Validates the three fields the server needs before sending, so a missing value fails
        /// locally through Check instead of as a server error. The request is POSTed as JSON to
        /// createShare.
        /// </summary>
        public async System.Threading.Tasks.Task<Autodesk.Http.Fluent.JsonResponse<Autodesk.Forge.SimpleShare.Client.Entities.CreateShareResponse>> CreateShare(Autodesk.Forge.SimpleShare.Client.Entities.CreateShareRequest request, System.Threading.CancellationToken ctx)
        {
            // verify the required parameter 'request' is set
            Check.IsNotNull(request, "request");
            // verify the required parameter 'ossUploadObjectId' is set
            Check.IsNotNullOrWhitespace(request.ossUploadObjectId, "ossUploadObjectId");
            // verify the required parameter 'uploadSessionTokenId' is set
            Check.IsNotNullOrWhitespace(request.uploadSessionTokenId, "uploadSessionTokenId");
            // verify the required parameter 'ossUploadSize' is set
            Check.IsNotNullOrWhitespace(request.ossUploadSize, "ossUploadSize");


            var fluentRestRequest = fluentRestClient.BuildRequest("CreateShare")
               .POST
               
               .AddPathFragment("simple-share")
               .AddPathFragment("v1")
               .AddPathFragment("viewer")
               .AddPathFragment("createShare")
                   ;

            return await fluentRestRequest.SendingJsonBody(request)
            .WithExceptionOnFailure(new ForgeSimpleShareExceptionMarshaller())
            .GetResponseAsync<CreateShareResponse>(ctx);

        }

        /// <summary>
        /// Not marked async, so the Check calls throw at call time rather than inside the returned
        /// task, and the fluent chain's task is returned as is. The session id becomes the last
        /// path fragment.
        /// </summary>
        public Task<JsonResponse<SessionItem>> GetSession(GetSessionRequest request, CancellationToken ctx)
        {
            // verify the required parameter 'request' is set
            Check.IsNotNull(request, "request");
            // verify the required parameter 'sessionId' is set
            Check.IsNotNullOrWhitespace(request.sessionId, "sessionId");
            

            var fluentRestRequest = fluentRestClient.BuildRequest("GetSession")
                .GET
                .AddPathFragment("simple-share")
                .AddPathFragment("v1")
                .AddPathFragment("viewer")
                .AddPathFragment("session")
                .AddPathFragment(request.sessionId)
            ;

            return fluentRestRequest.SendingNoBody
                .WithExceptionOnFailure(new ForgeSimpleShareExceptionMarshaller())
                .GetResponseAsync<SessionItem>(ctx);

        }


        /// <summary>
        /// Builds a three-part form: viewerFile carries the file stream with its file name, while
        /// parentFile and uploadSessionTokenId carry text. Content-Disposition is set by hand to
        /// control the part names and the filename.
        /// </summary>
        private MultipartFormDataContent GenerateMFDContent(UploadFileRequest request)
        {
            var fileName = Path.GetFileName(request.filePath);

            var mfd = new MultipartFormDataContent();

            // The opened stream is owned by the returned content and is released when that content
            // is disposed.
            var streamContent = new StreamContent(File.OpenRead(request.filePath));
            var cont_field1_disp = string.Format("form-data; name=\"viewerFile\"; filename=\"{0}\"", fileName);
            streamContent.Headers.Add("Content-Disposition", cont_field1_disp);
            mfd.Add(streamContent);

            // The parentFile value is passed to StringContent, with an empty string when none is set.
            var strContent2 = new StringContent(request.parentFile ?? string.Empty);
            var cont_field2_disp = string.Format("form-data; name=\"parentFile\"");
            strContent2.Headers.Add("Content-Disposition", cont_field2_disp);
            // Removing the default text/plain Content-Type sends the text parts as bare form
            // fields.
            strContent2.Headers.Remove("Content-Type");
            mfd.Add(strContent2);

            // UploadFile checks that sessionId is not blank before this runs.
            var strContent3 = new StringContent(request.sessionId);
            var cont_field3_disp = string.Format("form-data; name=\"uploadSessionTokenId\"");
            strContent3.Headers.Add("Content-Disposition", cont_field3_disp);
            strContent3.Headers.Remove("Content-Type");
            mfd.Add(strContent3);

            return mfd;
        }

        /// <summary>
        /// Validates the path and session id, sets GenerateMFDContent as the request's content
        /// builder, replacing any builder already set, and delegates the send to RawUpdateFile.
        /// </summary>
        public async System.Threading.Tasks.Task<Autodesk.Http.Fluent.JsonResponse<Autodesk.Forge.SimpleShare.Client.Entities.FileItem>> UploadFile(Autodesk.Forge.SimpleShare.Client.Entities.UploadFileRequest request, System.Threading.CancellationToken ctx)
        {
            // verify the required parameter 'request' is set
            Check.IsNotNull(request, "request");
            Check.IsNotNullOrWhitespace(request.filePath, "filePath");
            Check.IsNotNullOrWhitespace(request.sessionId, "sessionId");

            request.ContentStreamMarshaller = GenerateMFDContent;

            return await RawUpdateFile(request, ctx);

        }

        /// <summary>
        /// Can be called directly with a custom ContentStreamMarshaller. It makes no checks of its
        /// own, so UploadFile is the checked entry point. The body comes from a
        /// RawUploadResponseMarshaller built from that builder and the request.
        /// </summary>
        public async System.Threading.Tasks.Task<Autodesk.Http.Fluent.JsonResponse<Autodesk.Forge.SimpleShare.Client.Entities.FileItem>> RawUpdateFile(Autodesk.Forge.SimpleShare.Client.Entities.UploadFileRequest request, System.Threading.CancellationToken ctx)
        {
            RawUploadResponseMarshaller responseMarshaller = new RawUploadResponseMarshaller(request.ContentStreamMarshaller, request);

            var fluentRestRequest = fluentRestClient.BuildRequest("RawUpdateFile")
                .POST
                .AddPathFragment("simple-share")
                .AddPathFragment("v1")
                .AddPathFragment("viewer")
                .AddPathFragment("upload")
                ;

            // POSTs to simple-share/v1/viewer/upload and deserializes the response into a
            // FileItem.
            return await fluentRestRequest.SendingBody(responseMarshaller.GetMFDContent).WithExceptionOnFailure(new ForgeSimpleShareExceptionMarshaller())
                .GetResponseAsync<FileItem>(ctx);

        }
        /// <summary>
        /// Deletion is a POST with a JSON body, not an HTTP DELETE. Only the status comes back, as
        /// an EmptyResponse.
        /// </summary>
        public async System.Threading.Tasks.Task<Autodesk.Http.Fluent.EmptyResponse> DeleteShare(Autodesk.Forge.SimpleShare.Client.Entities.DeleteShareRequest request, System.Threading.CancellationToken ctx)
        {
            // verify the required parameter 'request' is set
            Check.IsNotNull(request, "request");
            // verify the required parameter 'designShareId' is set
            Check.IsNotNullOrWhitespace(request.designShareId, "designShareId");


            var fluentRestRequest = fluentRestClient.BuildRequest("DeleteShare")
               .POST
               
               .AddPathFragment("simple-share")
               .AddPathFragment("v1")
               .AddPathFragment("viewer")
               .AddPathFragment("deleteShare")
                   ;

            return await fluentRestRequest.SendingJsonBody(request)
            .WithExceptionOnFailure(new ForgeSimpleShareExceptionMarshaller())
            .SendAsync(ctx);


        }

        /// <summary>
        /// Reads the share URL as plain text, passing designShareId as a query item.
        /// </summary>
        public async System.Threading.Tasks.Task<Autodesk.Http.Fluent.StringResponse> GetShareUrl(Autodesk.Forge.SimpleShare.Client.Entities.GetShareUrlRequest request, System.Threading.CancellationToken ctx)
        {
            // verify the required parameter 'request' is set
            Check.IsNotNull(request, "request");
            // verify the required parameter 'designShareId' is set
            Check.IsNotNullOrWhitespace(request.designShareId, "designShareId");


            var fluentRestRequest = fluentRestClient.BuildRequest("GetShareUrl")
                .GET
                .AddPathFragment("simple-share")
                .AddPathFragment("v1")
                .AddPathFragment("viewer")
                .AddPathFragment("getShareUrl")
                .QueryItem("designShareId", request.designShareId)
                   ;

            var response = await fluentRestRequest.SendingNoBody
               .WithExceptionOnFailure(new ForgeSimpleShareExceptionMarshaller())
               .GetResponseAsStringAsync(ctx);

            if(response!=null && !string.IsNullOrEmpty(response.Body))
            {
                // The body arrives as a JSON string literal, so every double quote is stripped: a
                // quoted body "abc" comes back as abc. Quotes inside the value are removed as
                // well.
                response.Body = response.Body.Replace("\"", string.Empty);
            }
            

            return response;


        }

    }
}
