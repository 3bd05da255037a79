/*
 * Plugs the batch plot module into the vault application base. It adds no explorer object types,
 * navigation items or administration tabs, and on shutdown it disposes the dialogs held by the
 * shared BatchPlotApp instance.
 */
using System.Collections;
using Connectivity.Application.VaultBase;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;


namespace Connectivity.Explorer.BatchPlot
{
    public class BatchPlotPlugin : IVaultApplicationBasePlugin
    {
        public void Initialize()
        {
         
        }

        #region IVaultApplicationBasePlugin Members

        /// <summary>
        /// Each get builds a new empty list, so callers get no entries.
        /// </summary>
        public ArrayList ExplorerObjectTypes
        {
            get { return new ArrayList(); }
        }

        public ArrayList NavigationItems
        {
            get { return new ArrayList(); }
        }

        public ArrayList AdministrationTabs
        {
            get { return new ArrayList(); }
        }

        public void LoadComplete()
        {
        }

        #endregion

        public void Uninitialize()
        {
            // Either dialog may be null if it was never opened; each is checked on its own so a
            // missing one does not skip the other.
            if (null != BatchPlotApp.Instance.PlotManagerDialog)
            {
                BatchPlotApp.Instance.PlotManagerDialog.Dispose();
            }

            if (null != BatchPlotApp.Instance.PlotMonitorDialog)
            {
                BatchPlotApp.Instance.PlotMonitorDialog.Dispose();
            }
        }
    }
}
