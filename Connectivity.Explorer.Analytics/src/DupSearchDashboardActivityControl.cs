/*
 * Shows a duplicate-search dashboard web page inside an explorer pane by hosting a Chromium
 * browser that loads a URL from the proxy. The constructor sets up CEF, creates one docked browser
 * and exposes a host object to page script. Both Activate and Refresh reload the page with the
 * cache bypassed and record a usage event. A reload only happens once the browser has finished
 * initializing, but the event is recorded either way. After each load of the main frame, a 404
 * status shows an error dialog.
 */
using System.Net;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;

using CefSharp;
using CefSharp.WinForms;

using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Analytics
{
    public class DupSearchDashboardActivityControl : UserControl, IExplorerControl
    {
        public DupSearchDashboardActivityControl(DupSearchDashboardProxy proxy)
        {
            // The proxy must be stored before InitDashboardBrowser runs, because that method reads
            // its URL and passes it to the host object.
            m_proxy = proxy;

            InitializeComponent();

            this.InitDashboardBrowser();
        }

        #region ICommandProviderHost Members

        public ICustomizer Customizer
        {
            get { return null; }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get { return null; }
        }

        public ISelectionProvider SelectionProvider
        {
            get { return null; }
        }

        public Control Control
        {
            get { return this; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return null; }
        }


        #endregion // ICommandProviderHost Members

        #region IExplorerControl Members

        /// <summary>
        /// This is an explicit interface implementation, so callers reach it only through
        /// IExplorerControl, while Control.Refresh stays unchanged for calls made through the class
        /// type.
        /// </summary>
        void IExplorerControl.Refresh()
        {
            this.Reload();

            // The usage event is recorded even when Reload skips the reload because the browser is
            // not yet initialized.
            CommonApp.Instance.Services
                .Get<CIPService>()
                .RecordCommandExecuted("VaultClient.DS.DashboardRefreshCommand", CommandContext.None);
        }

        void IExplorerControl.Activate(IExplorerObject activatedObject)
        {
            // The activated object is ignored. Apart from the recorded command name, this matches
            // Refresh.
            this.Reload();

            CommonApp.Instance.Services
                .Get<CIPService>()
                .RecordCommandExecuted("VaultClient.DS.DashboardLoadCommand", CommandContext.None);
        }

        void IExplorerControl.Deactivate()
        {
        }

        void IExplorerControl.SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
        }

        #endregion // IExplorerControl Members

        #region Dashboard methods
        public void InitDashboardBrowser()
        {
            // CEF has to be initialized before the first ChromiumWebBrowser is constructed.
            CefUtil.CefInitialize();
            m_dashboardBrowser = this.CreateBrowser(m_proxy.DupSearchDashboardUrl, true);

            m_proxy.Log("LoadActivityPanel", null, false);
        }

        private ChromiumWebBrowser CreateBrowser(string url, bool handleLoadEvent)
        {
            // The browser starts with an empty address. The real URL is loaded only after
            // HostObject is registered, so the binding is in place before the page script runs.
            ChromiumWebBrowser browser = new ChromiumWebBrowser(string.Empty);
            if (handleLoadEvent)
            {
                browser.LoadError += Browser_LoadError;
                browser.FrameLoadEnd += Browser_FrameLoadEnd;
            }

            // The host object is created once per control and shared by every browser this method
            // creates.
            if (m_hostObject == null)
            {
                m_hostObject = new DupSearchDashboardHostObject(m_proxy, this);
            }

            // Legacy binding exposes the registered object to page script without the page binding
            // it itself. The third Register argument registers it as asynchronous.
            browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            browser.JavascriptObjectRepository.Register("HostObject", m_hostObject, true);
            browser.Load(url);

            this.Controls.Add(browser);
            browser.Dock = DockStyle.Fill;
            return browser;
        }

        private void Reload()
        {
            // Before the browser has initialized, the call does nothing. Passing true makes the
            // reload ignore cached content.
            if (m_dashboardBrowser != null && m_dashboardBrowser.IsBrowserInitialized)
            {
                m_dashboardBrowser.Reload(true);
            }
        }

        void Browser_LoadError(object sender, LoadErrorEventArgs e)
        {
        }

        void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            // A 404 of the main frame means the server lacks duplicate search. This fires on every
            // reload, so the error can appear again.
            if (frameLoadEndArgs.Frame.IsMain && frameLoadEndArgs.HttpStatusCode == (int)HttpStatusCode.NotFound)
            {
                Library.ShowError(Resource.serverNotSupportDuplicateSearch, ExplorerApp.Application.Title, Resource.learnDetailsHelpLink, "ID_DUPLICATESEARCH_HOWTO");
            }
        }
        #endregion // Dashboard methods

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The browser is not disposed here directly. As a child in Controls, it is disposed by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion // Dispose

        #region Fields
        /// <summary>
        /// Set once by the constructor. The browser setup and the host object both depend on it.
        /// </summary>
        DupSearchDashboardProxy m_proxy;
        /// <summary>
        /// Stays null until InitDashboardBrowser runs, which Reload guards against.
        /// </summary>
        private ChromiumWebBrowser m_dashboardBrowser;
        private DupSearchDashboardHostObject m_hostObject;
        #endregion // Fields

        #region Windows.Forms Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion // Windows.Forms Designer generated code
    }
}
