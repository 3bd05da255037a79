using Autodesk.Connectivity.WebServices;
using System;
using System.Windows.Forms;

namespace Connectivity.Common.Vault.Interfaces.ShareView
{
    /// <summary> The shared-views plug-in as the explorer client sees it: sign-in, entitlement, upload of a file to a share and its link, and the panel. </summary>
    public interface IShareViewProxy
    {
        bool UseEntitlementCheck { get; }

        void SetApplicationHandle(IntPtr applicationHandle);

        bool SSOLogin();

        ServiceEntitlement GetServiceEntitlement();

        IUploadFileResponse UploadFile(string inputFilePath);

        ITinyUrlResponse GetTinyUrl(string viewerID);

        UserControl GetSharedViewsControl();

        void ReloadSharedViews();

        void DisplayErrorInSharedViewsPanel(SharedViewsErrorType errorType);

        event EventHandler OnSSOLogin;

        event LogHandler OnLog;
    }

    public delegate void LogHandler(string operationName, string message, bool isError);

    public enum StatusCode
    {
        Success,
        Error,
        Cancel
    }

    public enum ReasonCode
    {
        UnexpectedError,
        InvalidUsernameOrPassword,
        ExceptionInvalidLogin
    }

    /// <summary> The outcome of an upload: the share's viewer link, id and thumbnail. </summary>
    public interface IUploadFileResponse
    {
        StatusCode Status { get; }

        ReasonCode Reason { get; }

        System.Net.HttpStatusCode HttpResponseCode { get; }

        string UploadedFileURL { get; }

        string UploadedFileID { get; }

        string UploadedFileThumbnailURL { get; }
    }

    /// <summary> The short link of a share. </summary>
    public interface ITinyUrlResponse
    {
        StatusCode Status { get; }

        string TinyUrl { get; }
    }

    public enum SharedViewsErrorType
    {
        None,
        Generic,
        Denied,
        TimeoutError,
        InternetUnavailableError,
        InternetDisconnected,
        TimeOut,
        Unauthorized,
        UnknownError
    }
}
