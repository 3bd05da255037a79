using System.Collections.Generic;
using Autodesk.Connectivity.Explorer.Management;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase.Jobs;
using Connectivity.Application.VaultBase.PlotManager;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.XtraCommonDialog;
using Connectivity.Common.XtraCommonDialog.Controls.WaitingDialog;
using Connectivity.Explorer.BatchPlot.Commands;
using Connectivity.Explorer.BatchPlot.Util;
using Connectivity.Explorer.Framework;
using Connectivity.Services.BatchPlot;
using Connectivity.Services.Document;
using Connectivity.Services.Foundation;
using Connectivity.Services.ProgressNotification;
using Connectivity.Services.PThru;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace Connectivity.Explorer.BatchPlot
{
    public partial class PlotManagerDialog : XtraExplorerDialog, IMessageFilter
    {
        public class PSGUtility
        {
            public static bool WritePSGFile(string fullPath)
            {
                return true;
            }

            public static List<FileVersion> ReadPSGFile(string fullPath)
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Bundles what a background add-pages pass needs, so the worker reads its inputs from one
    /// object rather than from the dialog.
    /// </summary>
    public class AddPagesData
    {
        public VaultPrintJob PrintJob;
        public List<PlotSource> PlotSources;
        /// <summary>
        /// Sources reached through references, held apart from the directly chosen PlotSources.
        /// </summary>
        public List<PlotSource> ReferredPlotSources;
        public bool ForceGetTargets;
        /// <summary>
        /// The worker reports its progress through this reporter.
        /// </summary>
        public ICommonProgressReporter ProgressBarReporter;
    }
    /// <summary>
    /// Input for rebuilding a print job's plot list; this pass needs only the job and a progress
    /// reporter.
    /// </summary>
    public class RebuildPlotListData
    {
        public VaultPrintJob PrintJob;
        public ICommonProgressReporter ProgressBarReporter;
    }
}
