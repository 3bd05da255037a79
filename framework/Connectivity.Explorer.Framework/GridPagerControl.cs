/*
 * Docked strip under a paged grid that shows how many rows are loaded out of the total and offers
 * a More button for the next page. It stays hidden until Initialize supplies a controller and that
 * controller raises PageLoaded. Each page then rewrites the count, and the strip is shown and the
 * button enabled only while more pages remain.
 */
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The strip below a paged grid: how many rows are loaded out of how many, and a button that
    /// loads the next page.
    /// </summary>
    public class GridPagerControl : UserControl
    {
        private readonly Label m_status = new Label();
        private readonly Button m_more = new Button();
        private GridPageController m_controller;

        public GridPagerControl()
        {
            Height = 26;
            Dock = DockStyle.Bottom;
            m_status.Dock = DockStyle.Fill;
            m_status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_more.Dock = DockStyle.Right;
            m_more.Text = "More";
            // A click before Initialize does nothing, because the controller is still null.
            m_more.Click += (sender, e) => m_controller?.LoadNextPage();
            Controls.Add(m_status);
            Controls.Add(m_more);
            Visible = false;
        }

        public void Initialize(GridPageController controller)
        {
            m_controller = controller;
            m_controller.PageLoaded += OnPageLoaded;
        }

        private void OnPageLoaded(object sender, GridPageController.PageLoadedEventArgs e)
        {
            m_status.Text = string.Format("{0} / {1}", e.RowCount, e.TotalRowCount);
            Visible = m_controller.HasMorePages;
            m_more.Enabled = m_controller.HasMorePages;
        }
    }
}
