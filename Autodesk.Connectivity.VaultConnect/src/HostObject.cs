/*
 * Bridges JavaScript running in the embedded CefSharp Shared Views page to the desktop side. The
 * page calls these methods; most of them first marshal themselves onto the host control's UI
 * thread, then ask ShareViewProxy about sign-in, tokens or entitlement and answer through the
 * supplied IJavascriptCallback. Sign-in is asynchronous, so GetOAuth2Token and SignIn store their
 * callback, and OnLoginStatusChanged, invoked by the proxy when the SSO state changes, later sends
 * the token to it. Each method that talks to the proxy catches exceptions and shows them through
 * Library.ShowError instead of passing them to the page.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using CefSharp;
using Connectivity.Common;
using Connectivity.Common.Vault;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Connectivity.Common.Vault.Interfaces.ShareView;

namespace Autodesk.Connectivity.VaultConnect
{
    public class HostObject
    {
        /// <summary>
        /// Delegate types that let each method re-enter itself through Control.Invoke with the same
        /// arguments.
        /// </summary>
        private delegate void refreshDelegate(IJavascriptCallback callback);

        private delegate void signInDelegate(IJavascriptCallback javascriptCallback);

        private delegate void launchHelpDelegate();

        private delegate void getIsEntitledDelegate(IJavascriptCallback javascriptCallback);
        
        private delegate void launchBrowserDelegate(string url, bool sign);

        private delegate void startCollaborationDelegate(IJavascriptCallback javascriptCallback);

        private ShareViewProxy m_proxy;

        /// <summary>
        /// Callback from the latest SignIn call; OnLoginStatusChanged answers it when no refresh
        /// callback is pending. It stays set after being answered, so each later login change sends
        /// it the token again.
        /// </summary>
        private IJavascriptCallback m_signinCallback;

        /// <summary>
        /// Callback held by GetOAuth2Token while an interactive login runs; cleared after
        /// OnLoginStatusChanged answers it.
        /// </summary>
        private IJavascriptCallback m_refreshCallback;

        /// <summary>
        /// Last result of GetIsEntitled; LaunchHelp reads it to pick a help topic.
        /// </summary>
        private EntitlementStatus m_entitlementStatus;
        private SharedViewsActivityControl m_hostControl;

        public HostObject(ShareViewProxy proxy, SharedViewsActivityControl host)
        {
            m_proxy = proxy;
            m_hostControl = host;
        }

        public void GetOAuth2Token(IJavascriptCallback callback)
        {
            // The page may call from a non-UI thread; Invoke runs the same method on the control's
            // thread and blocks until it returns.
            if (m_hostControl.InvokeRequired)
            {
                m_hostControl.Invoke(new refreshDelegate(GetOAuth2Token), callback);
                return;
            }
            try
            {
                // A missing login or expired token needs an interactive login, and the callback is
                // answered later by OnLoginStatusChanged. If LogIn returns false, the panel is
                // reloaded instead and the callback stays held.
                if (!m_proxy.GetSsoService().IsLoggedIn() || m_proxy.GetSsoService().IsOAuth2TokenExpired())
                {
                    m_refreshCallback = callback;
                    if (!m_proxy.SSOServicesLogIn())
                    {
                        m_hostControl.ReloadSharedViews(false);
                    }
                }
                else
                {
                    // Already signed in: a fresh token is fetched from SSO into the cache before
                    // it is returned.
                    m_proxy.RefreshOAuth2Token();
                    callback.ExecuteAsync(m_proxy.GetOAuth2Token());
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        public void ErrorPageRefresh()
        {
            m_hostControl.ReloadSharedViews(false);
        }

        public void GetIsLoggedIn(IJavascriptCallback callback)
        {
            try
            {
                // No thread marshalling here; the answer is the SSO login flag as is.
                callback.ExecuteAsync(m_proxy.GetSsoService().IsLoggedIn());
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        public void GetIsEntitled(IJavascriptCallback callback)
        {
            if (m_hostControl.InvokeRequired)
            {
                m_hostControl.Invoke(new getIsEntitledDelegate(GetIsEntitled), callback);
                return;
            }
            try
            {
                // With the entitlement check on, the server result decides the status;
                // not-logged-in, denied and error results change the panel and return without
                // answering the callback. Any ServiceEntitlement value not listed leaves
                // m_entitlementStatus at its previous value before it is sent.
                if (m_proxy.UseEntitlementCheck)
                {
                    ServiceEntitlement serviceEntitlement = m_proxy.GetServiceEntitlement();
                    switch (serviceEntitlement)
                    {
                        case ServiceEntitlement.TrialEntitled:
                            m_entitlementStatus = EntitlementStatus.Entitled;
                            break;
                        case ServiceEntitlement.TrialNotEntitled:
                            // A trial that is not entitled still counts as Entitled for a
                            // subscriber.
                            m_entitlementStatus = ((!LicenseManager.Instance.IsSubscriber()) ? EntitlementStatus.NotEntitled : EntitlementStatus.Entitled);
                            break;
                        case ServiceEntitlement.NotLoggedIn:
                            m_hostControl.ReloadSharedViews(false);
                            return;
                        case ServiceEntitlement.VaultNotEntitled:
                            m_hostControl.DisplayError(SharedViewsErrorType.Denied);
                            return;
                        case ServiceEntitlement.Error:
                            m_hostControl.DisplayError(SharedViewsErrorType.Generic);
                            return;
                        case ServiceEntitlement.NoConnection:
                            m_hostControl.DisplayError(SharedViewsErrorType.Generic);
                            return;
                    }
                }
                else
                {
                    // Without the check only subscription matters, and it yields Subscribed rather
                    // than Entitled, which LaunchHelp treats like not entitled.
                    m_entitlementStatus = (LicenseManager.Instance.IsSubscriber() ? EntitlementStatus.Subscribed : EntitlementStatus.NotEntitled);
                }
                // The page receives the enum as its integer value.
                callback.ExecuteAsync((int)m_entitlementStatus);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }
        public void OnLoginStatusChanged()
        {
            try
            {
                // A pending token refresh takes priority over the sign-in callback; only one of
                // them is answered per login change.
                if (m_refreshCallback != null)
                {
                    m_refreshCallback.ExecuteAsync(m_proxy.GetOAuth2Token());
                }
                else
                {
                    m_signinCallback?.ExecuteAsync(m_proxy.GetOAuth2Token());
                }
                m_refreshCallback = null;
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        public void SignIn(IJavascriptCallback callback)
        {
            if (m_hostControl.InvokeRequired)
            {
                m_hostControl.Invoke(new signInDelegate(SignIn), callback);
                return;
            }
            try
            {
                // Stored before the check so that, when LogIn is needed, OnLoginStatusChanged can
                // answer it once the login completes.
                m_signinCallback = callback;
                if (m_proxy.GetSsoService().IsLoggedIn() && !m_proxy.GetSsoService().IsOAuth2TokenExpired())
                {
                    // Valid session: the cached user and token data are refreshed first, since the
                    // token handed to the page is read from that cache.
                    m_proxy.SetAuthData();
                    m_signinCallback.ExecuteAsync(m_proxy.GetOAuth2Token());
                }
                else
                {
                    m_proxy.SSOServicesLogIn();
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        public void StartCollaboration(IJavascriptCallback startCollaborationCallback)
        {
            if (m_hostControl.InvokeRequired)
            {
                m_hostControl.Invoke(new startCollaborationDelegate(StartCollaboration), startCollaborationCallback);
                return;
            }
        }

        public void LaunchBrowser(string url, bool sign)
        {
            if (m_hostControl.InvokeRequired)
            {
                m_hostControl.Invoke(new launchBrowserDelegate(LaunchBrowser), url, sign);
                return;
            }
            try
            {
                // Only absolute http or https addresses are opened; anything else returns without
                // any message.
                if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    return;
                }
                // Process.Start with a URL hands it to the system's default handler for that
                // scheme.
                Process.Start(uri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        public void LaunchHelp()
        {
            if (m_hostControl.InvokeRequired)
            {
                m_hostControl.Invoke(new launchHelpDelegate(LaunchHelp));
                return;
            }
            try
            {
                // The panel-specific topic is used only when signed in and the last entitlement
                // check gave Entitled; otherwise the general topic is shown.
                string subTopic = (m_proxy.GetSsoService().IsLoggedIn() && m_entitlementStatus == EntitlementStatus.Entitled) ? "SHAREPANEL" : "ABOUTDESIGNSHARE";
                HelpManager.Instance.RedirectHelp(subTopic, string.Empty);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }
    }
}
