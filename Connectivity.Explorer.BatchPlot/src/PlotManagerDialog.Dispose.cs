namespace Connectivity.Explorer.BatchPlot
{
    using Connectivity.Common.BatchPlot;
    using Connectivity.Explorer.Framework;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using System;
    using System.Collections.Generic;

    public partial class PlotManagerDialog : XtraExplorerDialog, IMessageFilter
    {
        /// <summary>
        /// Releases components and preview controls only when disposing is true, but the print job
        /// is released on every call, including finalizer calls with disposing false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            PrinterUtil.PrinterChanged -= OnPrinterChanged;

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Each preview provider owns a control created by this dialog; null entries are
            // skipped.
            foreach (KeyValuePair<Type, IPlotPreviewProvider> pair in this.m_hashPreviewProviderToInstance)
            {
                IPlotPreviewProvider provider = pair.Value;
                if (disposing && provider != null)
                {
                    provider.Control.Dispose();
                }
            }
            if (m_printJob != null)
            {
                this.m_printJob.Clean();
            }

            // Base disposal runs last, after this dialog's own resources are released.
            base.Dispose(disposing);
        }
    }
}
