namespace Autodesk.Forge.SimpleShare.Client
{
    using Autodesk.Forge.SimpleShare.Client.Entities;
    using Autodesk.Http.Fluent;
    using Autodesk.Http.Fluent.DevPortal;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Async client for the share service; every call accepts a cancellation token, and the client
    /// must be disposed.
    /// </summary>
    public interface IForgeSimpleShareClient : IDisposable
    {
        //
        // Summary:
        //     Create a session and get upload OSS token
        Task<JsonResponse<SessionItem>> CreateSession(CreateSessionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        //
        // Summary:
        //     Get upload OSS token
        Task<JsonResponse<SessionItem>> GetSession(GetSessionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        //
        // Summary:
        //     Upload a single file
        Task<JsonResponse<FileItem>> UploadFile(UploadFileRequest request, CancellationToken cancellationToken = default(CancellationToken));

        //
        // Summary:
        //     Simple Way to Upload a single file to SimpleShare. Internally mixing multiple APIs to get quicker into action..
        Task<JsonResponse<UploadFileToSimpleShareResponse>> UploadFileToSimpleShare(UploadFileToSimpleShareRequest request, CancellationToken cancellationToken = default(CancellationToken));

        //
        // Summary:
        //     Create Share viewer Link for batch id
        Task<JsonResponse<CreateShareResponse>> CreateShare(CreateShareRequest request, CancellationToken cancellationToken = default(CancellationToken));

        //
        // Summary:
        //     Delete share
        Task<EmptyResponse> DeleteShare(DeleteShareRequest request, CancellationToken cancellationToken = default(CancellationToken));

        //
        // Summary:
        //     Returns the Simple Share url. If the session has expired -&gt; :sessionId
        //     parameter, it is regenerated.
        Task<StringResponse> GetShareUrl(GetShareUrlRequest request, CancellationToken cancellationToken = default(CancellationToken));
    }
}
