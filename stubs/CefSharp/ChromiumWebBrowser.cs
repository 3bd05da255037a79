// Stand-in for CefSharp.WinForms' browser control: no renderer. It records the address it is
// asked to load and reports the load ended (status 200) for local files and for http(s) addresses
// that answer, and a load error otherwise, on the caller's thread.
using System;
using System.Net;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private class Frame : IFrame
        {
            public bool IsMain => true;
            public string Url { get; set; }
        }

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            // Set at once here, where in CefSharp the control becomes initialized only later, once
            // the underlying browser has been created.
            IsBrowserInitialized = true;
        }

        public string Address { get; private set; }

        public bool IsBrowserInitialized { get; private set; }

        public IDragHandler DragHandler { get; set; }

        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public event EventHandler<LoadErrorEventArgs> LoadError;

        /// <summary>
        /// Blocks until the request ends (up to the 10-second timeout set below), where CefSharp
        /// returns at once and loads in the background.
        /// </summary>
        public void Load(string url)
        {
            Address = url;
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            Frame frame = new Frame { Url = url };
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                LoadError?.Invoke(this, new LoadErrorEventArgs(frame, CefErrorCode.NameNotResolved, "bad address", url));
                return;
            }
            if (uri.IsFile)
            {
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(frame, System.IO.File.Exists(uri.LocalPath) ? 200 : 404));
                return;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.Timeout = 10000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(frame, (int)response.StatusCode));
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(frame, (int)((HttpWebResponse)ex.Response).StatusCode));
            }
            catch (WebException ex)
            {
                CefErrorCode code = ex.Status == WebExceptionStatus.Timeout ? CefErrorCode.TimedOut
                    : ex.Status == WebExceptionStatus.NameResolutionFailure ? CefErrorCode.NameNotResolved
                    : CefErrorCode.InternetDisconnected;
                LoadError?.Invoke(this, new LoadErrorEventArgs(frame, code, ex.Message, url));
            }
        }

        public void Reload(bool ignoreCache = false)
        {
            Load(Address);
        }
    }
}
