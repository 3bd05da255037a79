/*
 * A Windows Forms footer that shows a search result count, with a singular or plural tooltip, next
 * to paging controls. The host calls Initialize with the totals, and the page panel is shown only
 * when there is more than one page. Each button click moves the current page, updates the label
 * and raises NextPageEvent or PreviousPageEvent with the new page number. Both buttons then stay
 * disabled until the host calls PageCompleted, so the host must call it after every page load,
 * including the first one after Initialize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Controls
{
    public class PageControl : UserControl
    {
        /// <summary>
        /// Both counters stay -1 until Initialize runs, and pages are counted from 1.
        /// </summary>
        private int _currentPage;
        private int _totalPages;
        private ToolTip _toolTipResultsCount;

        private IContainer components;
        private TableLayoutPanel _tableLayoutPanel;
        private Label _labelResultsCount;
        private Button _buttonPreviousPage;
        private Button _buttonNextPage;
        private Label _labelPageInfo;
        private PictureBox _iconPictureBox;
        private Panel _pagePanel;
        private Panel _resultPanel;

        public PageControl()
        {
            InitializeComponent();
            _currentPage = -1;
            _totalPages = -1;

            _iconPictureBox.BackgroundImage = Resources.Resources.BasicSearchSearched_16;
            _toolTipResultsCount = new ToolTip();
            _pagePanel.Hide();
        }

        public void Initialize(int totalResults, int totalPages, int currentPage)
        {
            _labelResultsCount.Text = totalResults.ToString();
            // The plural resource string gets the count as its argument; the singular string takes
            // none.
            _toolTipResultsCount.SetToolTip(this._labelResultsCount, totalResults == 1 ? Resources.Resources.FamilyTypeResultCountTooltipSingular : string.Format(Resources.Resources.FamilyTypeResultCountTooltipPlural, totalResults.ToString()));

            _currentPage = currentPage;
            _totalPages = totalPages;
            if (_totalPages <= 1)
            {
                _pagePanel.Hide();
            }
            else
            {
                _pagePanel.Show();
            }
            SetPageInfoText();
            // Both buttons stay disabled after initialization until PageCompleted gives the page
            // position.
            DisableNextPreviousState();
        }

        public event PagingEventHandler NextPageEvent;
        public event PagingEventHandler PreviousPageEvent;
        public delegate void PagingEventHandler(object sender, int currentPage);

        private void _buttonPreviousPage_Click(object sender, EventArgs e)
        {
            // The page number changes before the event is raised, so handlers receive the page
            // being requested. Nothing stops it going below 1 except the button being disabled
            // there.
            _currentPage--;
            SetPageInfoText();

            if (PreviousPageEvent != null)
            {
                PreviousPageEvent(this, _currentPage);
            }
            DisableNextPreviousState();
        }

        private void _buttonNextPage_Click(object sender, EventArgs e)
        {
            _currentPage++;
            SetPageInfoText();

            if (NextPageEvent != null)
            {
                NextPageEvent(this, _currentPage);
            }
            DisableNextPreviousState();
        }

        public void PageCompleted()
        {
            SetNextPreviousEnabledState();
        }

        private void SetPageInfoText()
        {
            _labelPageInfo.Text = string.Format(Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.PageInfoText, _currentPage, _totalPages);
        }

        private void DisableNextPreviousState()
        {
            _buttonNextPage.Enabled = false;
            _buttonPreviousPage.Enabled = false;
        }

        private void SetNextPreviousEnabledState()
        {
            // For example, with page 3 of 3, Next is disabled and Previous is enabled; with page 1
            // of 1, both are disabled.
            _buttonNextPage.Enabled = _currentPage < _totalPages;
            _buttonPreviousPage.Enabled = _currentPage > 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageControl));
            _tableLayoutPanel = new TableLayoutPanel();
            _pagePanel = new Panel();
            _labelPageInfo = new Label();
            _buttonNextPage = new Button();
            _buttonPreviousPage = new Button();
            _resultPanel = new Panel();
            _labelResultsCount = new Label();
            _iconPictureBox = new PictureBox();
            _tableLayoutPanel.SuspendLayout();
            _pagePanel.SuspendLayout();
            _resultPanel.SuspendLayout();
            ((ISupportInitialize)_iconPictureBox).BeginInit();
            this.SuspendLayout();

            // _tableLayoutPanel
            resources.ApplyResources(_tableLayoutPanel, "_tableLayoutPanel");
            _tableLayoutPanel.Controls.Add(_pagePanel, 1, 0);
            _tableLayoutPanel.Controls.Add(_resultPanel, 0, 0);
            _tableLayoutPanel.Name = "_tableLayoutPanel";

            // _pagePanel
            resources.ApplyResources(_pagePanel, "_pagePanel");
            _pagePanel.Controls.Add(_labelPageInfo);
            _pagePanel.Controls.Add(_buttonNextPage);
            _pagePanel.Controls.Add(_buttonPreviousPage);
            _pagePanel.Name = "_pagePanel";

            // _labelPageInfo
            resources.ApplyResources(_labelPageInfo, "_labelPageInfo");
            _labelPageInfo.Name = "_labelPageInfo";

            // _buttonNextPage
            resources.ApplyResources(_buttonNextPage, "_buttonNextPage");
            _buttonNextPage.Image = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.generic_next_arrow_16x16;
            _buttonNextPage.Name = "_buttonNextPage";
            _buttonNextPage.UseVisualStyleBackColor = true;
            _buttonNextPage.Click += new EventHandler(_buttonNextPage_Click);

            // _buttonPreviousPage
            _buttonPreviousPage.Image = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.generic_previous_arrow_16x16;
            resources.ApplyResources(_buttonPreviousPage, "_buttonPreviousPage");
            _buttonPreviousPage.Name = "_buttonPreviousPage";
            _buttonPreviousPage.UseVisualStyleBackColor = true;
            _buttonPreviousPage.Click += new EventHandler(_buttonPreviousPage_Click);

            // _resultPanel
            resources.ApplyResources(_resultPanel, "_resultPanel");
            _resultPanel.Controls.Add(_labelResultsCount);
            _resultPanel.Controls.Add(_iconPictureBox);
            _resultPanel.Name = "_resultPanel";

            // _labelResultsCount
            resources.ApplyResources(_labelResultsCount, "_labelResultsCount");
            _labelResultsCount.Name = "_labelResultsCount";

            // _iconPictureBox
            resources.ApplyResources(_iconPictureBox, "_iconPictureBox");
            _iconPictureBox.Name = "_iconPictureBox";
            _iconPictureBox.TabStop = false;

            // PageControl
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_tableLayoutPanel);
            this.Name = "PageControl";
            _tableLayoutPanel.ResumeLayout(false);
            _tableLayoutPanel.PerformLayout();
            _pagePanel.ResumeLayout(false);
            _resultPanel.ResumeLayout(false);
            ((ISupportInitialize)_iconPictureBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
