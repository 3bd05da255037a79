using System;
using System.ComponentModel;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Common.Utils;
using Connectivity.Common.Vault;
using Connectivity.Common.Vault.Interfaces.ShareView;

namespace Autodesk.Connectivity.VaultConnect
{
    /// <summary>
    /// This user control contains 2 chromium browsers:
    /// - SharedViewsBrowser displaying the SharedViews CIP web page
    /// - ErrorBrowser displaying a local error page
    /// Only one of the two browsers is visible at any time
    /// </summary>
    public class SharedViewsActivityControl : UserControl
    {
        private ShareViewProxy m_proxy;
        private HostObject m_hostObject;
        private ChromiumWebBrowser m_sharedViewsBrowser;
        private ChromiumWebBrowser m_errorBrowser;

        // Once a cross-site request has been made, the CefCef Browser lose
        // the JS modifications from the previous state 
        // The control will be reloaded
        private bool m_crossSiteHappened;

        private IContainer components;

        internal HostObject HostObject => m_hostObject;

        public SharedViewsActivityControl(ShareViewProxy proxy)
        {
            m_proxy = proxy;
            InitializeComponent();

            InitSharedViewsBrowser();
            // Every theme change reloads the panel with updateTheme set, so the page is loaded
            // fresh.
            WinFormsTheme.Instance.OnApplyTheme += OnApplyTheme;
        }

        private void OnApplyTheme(object sender, EventArgs e)
        {
            ReloadSharedViews(true);
        }

        public void InitSharedViewsBrowser()
        {
            try
            {
                // CEF must be initialized before any ChromiumWebBrowser is constructed.
                CefUtil.CefInitialize();

                m_crossSiteHappened = false;

                // Create the browser to display the web panel
                m_sharedViewsBrowser = CreateBrowser(m_proxy.SharedViewsPanelUri, true /*Listen for LoadError and FrameLoadEnd events*/);

                // Log the start of the SharedViews CIP web page load
                m_proxy.Log("LoadActivityPanel", null, false);
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        public void InitErrorBrowser(string url)
        {
            try
            {
                CefUtil.CefInitialize();

                // Create the browser to display the local error page
                m_errorBrowser = CreateBrowser(url, false /*No event to listen to */);

            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        private ChromiumWebBrowser CreateBrowser(string url, bool handleLoadEvent)
        {
            // The browser starts empty and its handlers are attached before Load, so events from
            // the first load are not missed.
            ChromiumWebBrowser browser = new ChromiumWebBrowser(string.Empty);

            // Set the browser behavior
            browser.DragHandler = new SharedViewsDragDropHandler();
            if (handleLoadEvent)
            {
                browser.LoadError += Browser_LoadError;
                browser.FrameLoadEnd += Browser_FrameLoadEnd;
            }

            // Load the page
            browser.Load(url);

            // Create the host
            if (m_hostObject == null)
            {
                // One HostObject is created for the life of the control and shared by every
                // browser, including the error browser and any recreated ones.
                m_hostObject = new HostObject(m_proxy, this);
            }

            // Register the host as "HostObject" on the browser javascript window
            browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            // The third argument registers the object as async, so its methods return promises in
            // JavaScript. Legacy binding exposes it on window without an explicit bind call from
            // the page.
            browser.JavascriptObjectRepository.Register("HostObject", m_hostObject, true);
                        
            // Add the browser as a child
            Controls.Add(browser);
            browser.Dock = DockStyle.Fill;

            return browser;
        }

        // Display an error in case of HTTP error
        private void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            // CEF raises this event off the UI thread. Invoke blocks until the handler has run on
            // the UI thread.
            if (InvokeRequired)
            {
                // Move execution to the UI thread, so that it can be possible to modify the visibility of UI objects
                Invoke(new EventHandler<FrameLoadEndEventArgs>(Browser_FrameLoadEnd), sender, frameLoadEndArgs);
                return;
            }

            if (!frameLoadEndArgs.Frame.IsMain)
            {
                return;
            }

            // Only path and query are compared, case-insensitively, so a change of scheme or host
            // alone does not set the flag. Any finished main frame load on another path marks the main
            // browser for recreation on the next reload.
            if (!IsTargetPanelUrl(frameLoadEndArgs.Url))
            {
                m_crossSiteHappened = true;
            }

            // We cannot rely on LoadError event to check HTTP status code
            // Check is made for every status code outside of the 2xx range
            if (frameLoadEndArgs.HttpStatusCode < 200 || frameLoadEndArgs.HttpStatusCode > 299)
            {
                // Search first for timeout status codes to display the timeout error page.
                // Otherwise check for internet connectivity and if not available display the no network error page,
                // else display the generic error page
                SharedViewsErrorType errorType = SharedViewsErrorType.None;
                switch (frameLoadEndArgs.HttpStatusCode)
                {
                    case 504: //Gateway timeout
                    case 522: //connection timed out
                    case 524: //a timeout occurred
                    case 599: //network connect timeout
                        errorType = SharedViewsErrorType.TimeoutError;
                        break;
                    default:
                        // Connectivity is checked only for non-timeout codes. If the internet is
                        // reachable, errorType stays None and DisplayError receives None.
                        if (!new NetworkConnectivity().IsInternetAvailable)
                        {
                            errorType = SharedViewsErrorType.InternetUnavailableError;
                        }
                        break;
                }
                DisplayError(errorType);
            }
        }

        // Manage error that occurred while loading the Shared Views CIP web Page
        private void Browser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Same thread switch as for FrameLoadEnd.
            if (InvokeRequired)
            {
                // Move execution to the UI thread, so that it can be possible to modify the visibility of UI objects
                Invoke(new EventHandler<LoadErrorEventArgs>(Browser_LoadError), sender, e);
                return;
            }

            try
            {
                if (!e.Frame.IsMain)
                {
                    return;
                }

                SharedViewsErrorType errorType = SharedViewsErrorType.None;
                switch (e.ErrorCode)
                {
                    // Request aborted
                    case CefErrorCode.Aborted:
                        // An aborted request is neither logged nor shown as an error, for example
                        // when a new Load replaces a load still in progress.
                        return;

                    // Name not resolved
                    // Internet disconnected
                    case CefErrorCode.NameNotResolved:
                    case CefErrorCode.InternetDisconnected:
                        errorType = SharedViewsErrorType.InternetUnavailableError;
                        break;

                    // Timed out
                    // Connection timed out
                    // Cache lock timeout
                    // DNS timed out
                    case CefErrorCode.TimedOut:
                    case CefErrorCode.ConnectionTimedOut:
                    case CefErrorCode.CacheLockTimeout:
                    case CefErrorCode.DnsTimedOut:
                        errorType = SharedViewsErrorType.TimeoutError;
                        break;
                    default:
                        break;
                }

                // Log error
                m_proxy.Log("LoadActivityPanel", errorType.ToString(), true);

                DisplayError(errorType);
            }
            catch (Exception error)
            {
                Library.ShowError(error);
            }
        }

        // Reload the shared views files
        public void ReloadSharedViews(bool updateTheme = false)
        {
            if (InvokeRequired)
            {
                // Move execution to the UI thread, so that it can be possible to modify the visibility of UI objects
                Invoke(new Action<bool>(ReloadSharedViews), updateTheme);
                return;
            }

            try
            {
                // Update visibility : error browser -> shared views browser
                if (Visible && !m_sharedViewsBrowser.Visible && m_errorBrowser is not null)
                {
                    m_errorBrowser.Visible = false;

                    if (m_crossSiteHappened)
                    {
                        // If the browser has been redirected cross-site, recreate a new browser and dispose the current one
                        Controls.Remove(m_sharedViewsBrowser);
                        m_sharedViewsBrowser.Dispose();
                        // A new browser is created with the flag cleared and the same HostObject.
                        // It loads the panel URI itself and is usually not initialized yet, so the
                        // Load or Reload below is skipped for it.
                        InitSharedViewsBrowser();
                    }
                    else
                    {
                        m_sharedViewsBrowser.Visible = true;
                    }
                }

                // Calls that arrive before the browser is initialized do nothing here.
                if (m_sharedViewsBrowser.IsBrowserInitialized)
                {
                    // Reload the Shared Views Browser
                    if (updateTheme)
                    {
                        // A theme change loads the panel URI again instead of reloading the
                        // current address, which may be a redirected page.
                        m_sharedViewsBrowser.Load(m_proxy.SharedViewsPanelUri);
                    }
                    else
                    {
                        // Reload repeats the current address, so after a redirect the redirected
                        // page is reloaded.
                        m_sharedViewsBrowser.Reload();
                    }
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        // Load the Local error page in a new browser or retrieve an existing one
        public void DisplayError(SharedViewsErrorType errorType)
        {
            if (InvokeRequired)
            {
                // Move execution to the UI thread, so that it can be possible to modify the visibility of UI objects
                Invoke(new DisplayErrorDelegate(DisplayError), errorType);
                return;
            }

            try
            {
                // Deactivate the SharedViews web browser if activated
                m_sharedViewsBrowser.Visible = false;

                // Get the URL of the requested error
                string errorUrl = HtmlErrorPageHelper.Instance.BuildErrorPageUrl(errorType);

                // Display the error page
                if (m_errorBrowser is null)
                {
                    // Create a new ChromiumBrowser if ErrorBrowser has never been initialized
                    InitErrorBrowser(errorUrl);
                }
                else
                {
                    // Display the error page
                    m_errorBrowser.Visible = true;
                    m_errorBrowser.Load(errorUrl);
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        //Check if the provided url corresponds to the shared views panel url
        private bool IsTargetPanelUrl(string url)
        {
            // Both URLs must be absolute, or the Uri constructor throws.
            var urlUri = new Uri(m_proxy.SharedViewsPanelUri);
            var folderViewUri = new Uri(url);

            return urlUri.PathAndQuery.Equals(folderViewUri.PathAndQuery, StringComparison.OrdinalIgnoreCase);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
