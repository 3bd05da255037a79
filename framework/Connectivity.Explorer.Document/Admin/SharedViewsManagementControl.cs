/*
 * Lists and deletes the views held by the share service's viewer API. The constructor builds a
 * status label, a two-column list and a Delete button, and defers the first load until the
 * control's window handle exists. Reload and DeleteSelected both go through Send, which signs in
 * through the proxy, attaches the current bearer token and blocks until the answer arrives. Each
 * view's viewerId rides in its list item's Tag, which is how DeleteSelected names the view to
 * remove.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;
using Autodesk.Connectivity.IDServicesWrapper;
using Autodesk.Connectivity.VaultConnect;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;

namespace Connectivity.Explorer.Document.Admin
{
    /// <summary>
    /// The Collaboration page's shared views: the views shared through the share service (app
    /// setting ForgeSimpleShareURI), signed in through the shared-views proxy; the selected one is deleted.
    /// </summary>
    public partial class SharedViewsManagementControl : XtraUserControl
    {
        /// <summary>
        /// Send appends the operation name to this prefix, so "shares" becomes
        /// simple-share/v1/viewer/shares, resolved against the service's base address.
        /// </summary>
        private const string ViewerApi = "simple-share/v1/viewer/";
        /// <summary>
        /// Used only for the sign-in check that Send makes before every request.
        /// </summary>
        private readonly ShareViewProxy m_proxy = new ShareViewProxy();
        private readonly ListView m_views = new ListView { Name = "m_views", Location = new Point(0, 20), Size = new Size(400, 120), View = View.Details, FullRowSelect = true, MultiSelect = false };
        private readonly Label m_status = new Label { Name = "m_status", Location = new Point(0, 0), Size = new Size(400, 18), Text = "Shared views" };
        private readonly Button m_delete = new Button { Name = "m_deleteButton", Location = new Point(0, 146), Size = new Size(85, 23), Text = "Delete" };

        public SharedViewsManagementControl()
        {
            m_views.Columns.Add("Name", 160);
            m_views.Columns.Add("Link", 230);
            m_delete.Click += (s, e) => DeleteSelected();
            Controls.AddRange(new Control[] { m_status, m_views, m_delete });
            Size = new Size(404, 172);
            // The first service call happens when the control's window is created, not in the
            // constructor.
            HandleCreated += (s, e) => Reload();
        }

        /// <summary> Lists the shared views the service holds. </summary>
        public void Reload()
        {
            // The list is cleared before the call, so a failed load leaves an empty list and only
            // the error in the status label.
            m_views.Items.Clear();
            try
            {
                // The answer must be a JSON array of objects with name, viewerUrl and viewerId. A
                // missing key gives a null cell or Tag, and an answer that is not an array throws
                // into the catch below.
                foreach (JToken view in JArray.Parse(Send(HttpMethod.Get, "shares", null)))
                    m_views.Items.Add(new ListViewItem(new[] { (string)view["name"], (string)view["viewerUrl"] }) { Tag = (string)view["viewerId"] });
                m_status.Text = string.Format("Shared views: {0}", m_views.Items.Count);
            }
            catch (Exception e)
            {
                // Blocking on .Result wraps failures in an AggregateException, so the inner
                // exception's message is the useful one.
                m_status.Text = "Shared views cannot be listed: " + (e.InnerException ?? e).Message;
            }
        }

        /// <summary> Deletes the selected shared view from the service, then lists the views again. </summary>
        public void DeleteSelected()
        {
            // MultiSelect is off, so at most one item can be selected; with none selected, no
            // request is sent.
            if (m_views.SelectedItems.Count == 0)
                return;
            try
            {
                // The item's Tag holds the view's viewerId, which is sent as designShareId.
                Send(HttpMethod.Post, "deleteShare", new JObject { ["designShareId"] = (string)m_views.SelectedItems[0].Tag }.ToString());
            }
            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError((e.InnerException ?? e).Message, Text);
            }
            // Runs after both success and failure, so the list always shows what the service holds
            // after the attempt.
            Reload();
        }

        /// <summary> A call of the share service's viewer API, signed in; its answer. </summary>
        private string Send(HttpMethod method, string operation, string body)
        {
            // Every call signs in first; a false result stops the call before any HTTP request is
            // made.
            if (!m_proxy.SSOLogin())
                throw new InvalidOperationException("Not signed in.");
            using (HttpClient client = new HttpClient { BaseAddress = new EndPointInfo().ForgeSimpleShareURI })
            using (HttpRequestMessage request = new HttpRequestMessage(method, ViewerApi + operation))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", IDServicesManaged.GetInstance().GetOAuth2AccessToken());
                if (body != null)
                    request.Content = new StringContent(body, Encoding.UTF8, "application/json");
                // Waits synchronously, so the whole exchange finishes before Reload or
                // DeleteSelected continue.
                HttpResponseMessage response = client.SendAsync(request).Result;
                // A non-success status throws HttpRequestException, which the callers turn into
                // status text or an error box.
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
