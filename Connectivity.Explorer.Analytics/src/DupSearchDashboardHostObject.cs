/*
 * Bridges an embedded CefSharp browser page and the desktop client. The page asks for the
 * dashboard state. The service builds it, it is serialized to JSON and handed back through a
 * JavaScript callback, and then a usage record is sent. A report request is moved onto the host
 * control's UI thread, loads an RDLC template that sits next to the assembly, and shows the report
 * in a modal form. Help requests are passed through by context id.
 */
using System.IO;
using System.Reflection;
using Connectivity.Explorer.Analytics.Models;
using Connectivity.Explorer.Analytics.Services;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Util;
using System.Windows.Forms;
using DateTime = System.DateTime;
using CefSharp;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Web.Script.Serialization;

namespace Connectivity.Explorer.Analytics
{
    public class DupSearchDashboardHostObject
    {
        private DupSearchDashboardProxy m_proxy;
        private DupSearchDashboardActivityControl m_hostControl;
        private readonly DashboardService m_dashboardService = new DashboardService();
        public DupSearchDashboardHostObject(DupSearchDashboardProxy proxy, DupSearchDashboardActivityControl host)
        {
            m_proxy = proxy;
            m_hostControl = host;
        }

        /// <summary>
        /// Being async void, this method lets no exception reach the page, so every failure must
        /// end in the catch below.
        /// </summary>
        public async void GetDupSearchDashboardState(IJavascriptCallback callback)
        {
            try
            {
            DSComponentState dashboardState = m_dashboardService.GetDashboardState();
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var response = serializer.Serialize(dashboardState);
            // The state is sent before the usage record is made. If recording throws, the page
            // still has its state and the error is swallowed.
            await callback.ExecuteAsync(response);
            RecordDashBoardAccessCommand(dashboardState);
            }
            catch (System.Exception)
            {
                // The page does not await this call, so there is no caller to receive the failure.
            }
        }
        
        public void GenerateDupSearchReport()
        {
            // When called from a thread other than the control's own, Invoke runs this same method
            // synchronously on the UI thread, where the else branch does the work. This lets the
            // modal dialog get a proper owner thread.
            if (m_hostControl.InvokeRequired)
            {
                m_hostControl.Invoke((System.Action)GenerateDupSearchReport);
            }
            else
            {
                try
                {
                    // The template is found relative to the folder of the executing assembly, not
                    // the working directory.
                    string reportTemplatePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Report Templates", "Duplicates Report.rdlc");
                    XmlDocument report = ReportingUtils.Instance.OpenReportTemplate(reportTemplatePath, reportTemplatePath, string.Empty, typeof(IExplorerObject), true);
                    DSReportDataProvider dataProvider = new DSReportDataProvider(report);
                    var bootstrapper = new ReportGenerationBootstrapper(dataProvider);

                    // A null table ends the request quietly, with no dialog and no error shown.
                    if (null == bootstrapper.DataTable)
                    {
                        return;
                    }
                    // The using block disposes the form once ShowDialog returns, after the user
                    // closes it.
                    using (ReportViewForm reportForm = new ReportViewForm(bootstrapper.DataTable, report, dataProvider.GetReportParams()))
                    {
                        reportForm.SetReportDisplayName(Resource.DuplicatesReportText);
                        reportForm.ShowDialog();
                    }

                }
                catch(System.Exception ex)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                }
            }
        }

        private void RecordDashBoardAccessCommand(DSComponentState dashboardState)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            bool isDSSupported = false;
            bool isDSEnabled = false;
            var folderCount = 0;
            // Each check is reached only when the one before it passes. For example, Disabled
            // gives supported true, enabled false and count 0. Error gives false, false and 0. Any
            // other non-error status also queries the folder count.
            if (!dashboardState.Status.Equals(UIStatus.Error))
            {
                isDSSupported = !dashboardState.Status.Equals(UIStatus.ServerNotSupport);
                if (isDSSupported)
                {
                    isDSEnabled = !dashboardState.Status.Equals(UIStatus.Disabled);
                    if (isDSEnabled)
                    {
                        folderCount = m_dashboardService.GetDSConfiguredFoldersCount();
                    }
                }
            }
            
            attributes.Add(PRIRORIOConstants.DSSeverSupportedAttribute, isDSSupported.ToString());
            attributes.Add(PRIRORIOConstants.DSEnabledAttribute, isDSEnabled.ToString());
            // The invariant culture keeps the count's text the same whatever the user's locale.
            attributes.Add(PRIRORIOConstants.DSConfiguredFolderCountAttribute, folderCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
            CommonApp.Instance.Services.Get<CIPService>().RecordCommandExecutedWithAttributes(PRIRORIOConstants.DSDashboardAccessCommand, CommandContext.None, attributes);
        }

        public void ShowHelp(string contextId)
        {
            HelpManager.Instance.RedirectHelp(contextId);
        }
    }
}
