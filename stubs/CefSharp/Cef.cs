// Stand-in for CefSharp's browser-process types: the interfaces a handler implements, the load
// event data and the script-callback interface. No renderer runs; nothing here draws a page.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IWebBrowser
    {
        void Load(string url);
    }

    public interface IBrowser
    {
    }

    public interface IFrame
    {
        bool IsMain { get; }
        string Url { get; }
    }

    public interface IDragData
    {
    }

    public class DraggableRegion
    {
    }

    public interface IDragHandler
    {
        bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, Enums.DragOperationsMask mask);

        void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions);
    }

    /// <summary> A script function handed to a host object; the host calls it back with results. </summary>
    public interface IJavascriptCallback : IDisposable
    {
        Task<JavascriptResponse> ExecuteAsync(params object[] parms);
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public object Result { get; set; }
        public string Message { get; set; }
    }

    public enum CefErrorCode
    {
        None = 0,
        Aborted = -3,
        TimedOut = -7,
        ConnectionTimedOut = -118,
        NameNotResolved = -105,
        InternetDisconnected = -106,
        CacheLockTimeout = -804,
        DnsTimedOut = -803
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        /// <summary>
        /// Takes no browser, unlike CefSharp, whose load event data also carries the IBrowser.
        /// </summary>
        public FrameLoadEndEventArgs(IFrame frame, int httpStatusCode)
        {
            Frame = frame;
            HttpStatusCode = httpStatusCode;
        }

        public IFrame Frame { get; }
        public string Url => Frame?.Url;
        public int HttpStatusCode { get; }
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(IFrame frame, CefErrorCode errorCode, string errorText, string failedUrl)
        {
            Frame = frame;
            ErrorCode = errorCode;
            ErrorText = errorText;
            FailedUrl = failedUrl;
        }

        public IFrame Frame { get; }
        public CefErrorCode ErrorCode { get; }
        public string ErrorText { get; }
        public string FailedUrl { get; }
    }

    public class BindingOptions
    {
        public static BindingOptions DefaultBinder { get; } = new BindingOptions();
    }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }

    /// <summary> The objects a page may call, by the name it sees them under. </summary>
    public class JavascriptObjectRepository
    {
        private readonly Dictionary<string, object> m_objects = new Dictionary<string, object>();

        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        /// <summary>
        /// The async flag and the options are ignored, and a name already bound is silently
        /// replaced, where CefSharp throws when a name is registered twice.
        /// </summary>
        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            m_objects[name] = objectToBind;
        }

        public bool IsBound(string name)
        {
            return m_objects.ContainsKey(name);
        }

        public object this[string name] => m_objects.TryGetValue(name, out object o) ? o : null;
    }

    public class CefSettings
    {
        public string CachePath { get; set; }
        public string Locale { get; set; }
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The settings are ignored and every call succeeds, even after Shutdown, where CEF can be
        /// initialized only once per process and cannot start again after shutdown.
        /// </summary>
        public static bool Initialize(CefSettings settings)
        {
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }
}

namespace CefSharp.Enums
{
    [Flags]
    public enum DragOperationsMask : uint
    {
        None = 0,
        Copy = 1,
        Link = 2,
        Generic = 4,
        Private = 8,
        Move = 16,
        Delete = 32,
        Every = uint.MaxValue
    }
}
