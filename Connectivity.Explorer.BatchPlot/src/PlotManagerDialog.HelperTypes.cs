/*
 * Declares plain data holders that bundle a print job with a progress reporter, so one object
 * carries the inputs of a page operation. A static utility class is nested inside the plot manager
 * dialog.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.XtraCommonDialog;
using Connectivity.Explorer.BatchPlot.Util;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Foundation;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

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
    /// Groups the inputs for adding pages. Every field is public and unset until a caller assigns
    /// it, so the lists, job and reporter start as null.
    /// </summary>
    public class AddPagesData
    {
        public VaultPrintJob PrintJob;
        public List<PlotSource> PlotSources;
        public List<PlotSource> ReferredPlotSources;
        public bool ForceGetTargets;
        public ICommonProgressReporter ProgressBarReporter;
    }
    /// <summary>
    /// Holds only the job and reporter, a subset of what AddPagesData carries.
    /// </summary>
    public class RebuildPlotListData
    {
        public VaultPrintJob PrintJob;
        public ICommonProgressReporter ProgressBarReporter;
    }
}
