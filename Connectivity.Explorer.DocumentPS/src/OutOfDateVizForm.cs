using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Lists the files whose visualization is older than the files it shows (as a list or as a
    /// design tree). Opened from the view tab, it offers to update the view; opened before a
    /// command, OK goes ahead and Cancel stops it.
    /// </summary>
    public class OutOfDateVizForm : XtraExplorerDialog
    {
        private readonly OutOfDateVizRelationsControl m_relationsControl = new OutOfDateVizRelationsControl { Dock = DockStyle.Fill };
        private readonly BarManager m_barManager = new BarManager();

        /// <summary> Run by the "Update View" button; set by the view tab. </summary>
        public UpdateViewCallback updateViewCallback;

        public OutOfDateVizForm(IFileRelationshipGatherer gatherer, List<FileVersion> vizFiles, bool offerUpdateView)
        {
            Text = Resource.VisualizationOutofDate;
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            m_barManager.Form = this;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            if (offerUpdateView)
            {
                Button update = new Button { Text = "Update View", DialogResult = DialogResult.OK };
                update.Click += (s, e) => updateViewCallback?.Invoke();
                buttons.Controls.Add(update);
                AcceptButton = update;
            }
            else
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(ok);
                AcceptButton = ok;
            }
            CancelButton = cancel;

            Controls.Add(m_relationsControl);
            Controls.Add(buttons);
            m_relationsControl.StartUp(gatherer, vizFiles, m_barManager);
        }
    }
}
