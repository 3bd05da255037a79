/*
 * Hosts a wizard window whose upper panel holds the current step and whose lower, collapsible
 * panel shows file dependencies for the file focused in the data scan report step. The constructor
 * records size offsets from the designer layout, which NewResize later uses to keep the panels
 * matched to the form's width. The expand button calls ShowOrHideBottom, which flips the expanded
 * state and grows or shrinks the form by the bottom panel plus splitter height. While the panel is
 * expanded, the form listens for focus changes in the report control so the dependency view
 * follows the selected file.
 */
using BulkUpload.Model;
using BulkUpload.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BulkUpload
{
    public sealed partial class WizardForm : BulkUpload.Forms.CommonForm, IWizardDialog
    {
        /// <summary>
        /// Horizontal shift in pixels applied to the back, next and cancel buttons when the expand
        /// button is shown or hidden.
        /// </summary>
        private const int ButtonDistance = 54;
        private readonly System.Drawing.Size m_minSizeWithoutBottom;
        private readonly System.Drawing.Size m_minSizeWithBottom;
        /// <summary>
        /// Height the bottom panel gets on the next expand, updated on each collapse so a height
        /// the user set with the splitter is kept.
        /// </summary>
        private int m_bottomPanelHeight;
        private readonly int m_centerPanelHeight;
        private bool m_isFirstExpand = true;
        /// <summary>
        /// Vertical space in the form not taken by the center and root panels, computed on the
        /// first expand only.
        /// </summary>
        private int m_distance;
        /// <summary>
        /// Width difference between the root and center panels, and below it between the form and
        /// the root panel; NewResize keeps both constant.
        /// </summary>
        private readonly int m_duiRoottoCenter;
        private readonly int m_dFormtouiRoot;
        private bool m_isExpanded;
        private string m_helpKeyword = string.Empty;
        private readonly FileDependenciesControl m_bottomPanelControl;

        public WizardForm()
        {
            // The designer layout must exist before the offsets below are read from it.
            this.InitializeComponent();

            if (this.uiRootPanel.Width > this.Width)
            {
                this.uiRootPanel.Width = this.Width - 12;
            }

            this.m_bottomPanelHeight = this.bottomPanel.Height;
            this.m_minSizeWithoutBottom = this.MinimumSize;
            // Expanded minimum adds the bottom panel and splitter heights, e.g. a 400-high minimum
            // with a 150 panel and 3 splitter becomes 553.
            this.m_minSizeWithBottom = new Size(this.m_minSizeWithoutBottom.Width, this.m_minSizeWithoutBottom.Height + this.m_bottomPanelHeight + this.splitter1.Height);
            this.m_duiRoottoCenter = this.uiRootPanel.Width - this.centerPanel.Width;
            this.m_dFormtouiRoot = this.Width - this.uiRootPanel.Width;
            this.m_centerPanelHeight = this.centerPanel.Height;

            this.m_bottomPanelControl = new FileDependenciesControl();
            this.m_bottomPanelControl.Dock = DockStyle.Fill;
            // Any designer children are dropped so the dependency control is the panel's only
            // child and fills it.
            this.bottomPanel.Controls.Clear();
            this.bottomPanel.Controls.Add(m_bottomPanelControl);

            this.splitter1.SplitterMoved += new SplitterEventHandler(Splitter_Moved);
        }

        #region Properties

        public Button NavigateHelp { get { return this.helpButton; } }
        public Button NavigatePrevious { get { return this.backButton; } }
        public Button NavigateNext { get { return this.nextButton; } }
        public Button NavigateCancel
        {
            get { return this.cancelButton; }
            set { this.cancelButton = value; }
        }
        public Button ExpandButton
        {
            get { return this.expandButton; }
            set { this.expandButton = value; }
        }
        public Panel UIRoot { get { return uiRootPanel; } }
        public bool Display
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }
        public Panel BottomUIRoot { get { return bottomPanel; } }
        public FileDependenciesControl FileDepControl { get { return m_bottomPanelControl; } }
        public bool PreferenceDialogEnabled
        {
            set
            {
                this.settingButton.Enabled = value;
            }
        }

        #endregion

        #region APIs

        /// <summary>
        /// Moves the three navigation buttons left by 54 to make room, e.g. a button at Left 300
        /// goes to 246; the visibility check keeps repeated calls from shifting them twice.
        /// </summary>
        public void ShowExpandButton()
        {
            if (!this.expandButton.Visible)
            {
                this.backButton.Left -= WizardForm.ButtonDistance;
                this.nextButton.Left -= WizardForm.ButtonDistance;
                this.cancelButton.Left -= WizardForm.ButtonDistance;
                this.expandButton.Visible = true;
            }
        }

        /// <summary>
        /// Undoes the shift from ShowExpandButton and, if the panel is open, collapses it so no
        /// hidden button leaves the form expanded.
        /// </summary>
        public void HideExpandButton()
        {
            if (this.expandButton.Visible)
            {
                this.backButton.Left += WizardForm.ButtonDistance;
                this.nextButton.Left += WizardForm.ButtonDistance;
                this.cancelButton.Left += WizardForm.ButtonDistance;

                this.expandButton.Visible = false;

                if (m_isExpanded)
                {
                    this.ShowOrHideBottom();
                }
            }
        }
        #endregion

        /// <summary>
        /// Toggles the bottom panel; layout is suspended so the many position changes are applied
        /// together.
        /// </summary>
        private void ShowOrHideBottom()
        {
            this.SuspendLayout();

            this.m_isExpanded = !this.m_isExpanded;
            this.bottomPanel.Visible = this.m_isExpanded;
            this.splitter1.Visible = this.m_isExpanded;

            // The report step's control supplies the focused file and the event that keeps the
            // dependency view in step with it.
            DataScanReportFixControl dataScanReportFixControl = WizardController.Instance.GetWizardControl(WizardStepType.DataScanReportFix) as DataScanReportFixControl;

            if (this.m_isExpanded)
            {
                this.expandButton.Text = GeneralUtils.ResourceUtil.GetString("IDS_TEXT_COLLAPSE");

                if (this.m_isFirstExpand)
                {
                    // Read while the form still has its collapsed height, so it measures the frame
                    // and caption space around the panels.
                    this.m_distance = this.Height - this.centerPanel.Height - this.uiRootPanel.Height - 2;
                    this.m_isFirstExpand = false;
                }
                int formheight;

                // Only a normal window grows; a maximized or minimized form keeps its height and
                // the panels share it.
                if (this.WindowState == FormWindowState.Normal)
                    formheight = this.Height + this.m_bottomPanelHeight + this.splitter1.Height;
                else
                    formheight = this.Height;

                if (this.WindowState == FormWindowState.Normal)
                {
                    this.Height = formheight;

                    // The window system may cap the new height, e.g. a requested 653 limited to
                    // 640, so the panels are laid out from the height actually set.
                    if (this.Height < formheight)
                        formheight = this.Height;
                }

                this.MinimumSize = this.m_minSizeWithBottom;
                this.bottomPanel.Height = this.m_bottomPanelHeight;
                // Panels are stacked bottom-up: bottom panel, then splitter above it, then center
                // panel, and the root panel takes whatever height is left above.
                this.bottomPanel.Top = formheight - this.bottomPanel.Height - this.m_distance - 2;
                this.splitter1.Top = this.bottomPanel.Top - this.splitter1.Height;

                this.centerPanel.Height = this.m_centerPanelHeight;
                this.centerPanel.Top = this.splitter1.Top - this.centerPanel.Height;
                this.uiRootPanel.Height = this.centerPanel.Top;

                this.bottomPanel.Width = this.Width - 20;
                this.splitter1.Width = this.Width;

                // Subscribed on each expand and removed on collapse, so the dependency view
                // updates only while visible.
                dataScanReportFixControl.TreeListFocusedNodeChanged += new DataScanReportFixControl.SelectedNodeChanged(this.BottomPanelControl_Show);

                this.BottomPanelControl_Show(dataScanReportFixControl.CurrentFocusedFile);

            }
            else
            {
                // Saved before the form shrinks so the next expand restores this height.
                this.m_bottomPanelHeight = this.bottomPanel.Height;

                this.expandButton.Text = GeneralUtils.ResourceUtil.GetString("IDS_TEXT_EXPAND");

                if (this.WindowState == FormWindowState.Normal)
                    this.splitter1.Top = this.bottomPanel.Top - this.splitter1.Height;
                else
                    this.splitter1.Top = this.bottomPanel.Bottom - this.splitter1.Height;

                this.centerPanel.Top = this.splitter1.Top - this.centerPanel.Height;
                this.uiRootPanel.Height = this.centerPanel.Top;
                this.MinimumSize = this.m_minSizeWithoutBottom;
                // Shrinks by the same amount the expand added, using the panel's current height.
                this.Height -= this.bottomPanel.Height + this.splitter1.Height;
                
                // Clears the dependency view so it holds no stale file while hidden.
                this.BottomPanelControl_Show(null);

                dataScanReportFixControl.TreeListFocusedNodeChanged -= new DataScanReportFixControl.SelectedNodeChanged(this.BottomPanelControl_Show);
            }

            this.NewResize();

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Passes the file, or null, both as the current file and to refresh the tabs.
        /// </summary>
        private void BottomPanelControl_Show(SourceFile sourceFile)
        {
                this.m_bottomPanelControl.CurrentSourceFile = sourceFile;
                this.m_bottomPanelControl.UpdateTabControl(sourceFile);
        }

        public void NewResize()
        {
            // When the splitter sits too close to the top, the split position is reduced by one
            // pixel on each call, moving the splitter down gradually until the center panel fits.
            if (this.splitter1.Top > 0 && this.splitter1.SplitPosition > this.splitter1.MinSize && this.splitter1.Top < this.splitter1.MinExtra + this.splitter1.Height + this.centerPanel.Height)
                this.splitter1.SplitPosition -= 1;

            // Widths follow the form using the offsets captured in the constructor.
            this.uiRootPanel.Width = this.Width - this.m_dFormtouiRoot;
            this.centerPanel.Width = this.uiRootPanel.Width - this.m_duiRoottoCenter;
   
            // The step control placed in the root panel is resized to fill it exactly.
            if (this.uiRootPanel.Controls.Count != 0)
            {
                this.uiRootPanel.Controls[0].Height = this.uiRootPanel.Height;
                this.uiRootPanel.Controls[0].Width = this.uiRootPanel.Width;
            }

        }

        /// <summary>
        /// Dragging the splitter changes the root panel's height, so its step control is refitted.
        /// </summary>
        private void Splitter_Moved(object sender, SplitterEventArgs e)
        {
            if (this.uiRootPanel.Controls.Count != 0)
            {
                this.uiRootPanel.Controls[0].Height = this.uiRootPanel.Height;
                this.uiRootPanel.Controls[0].Width = this.uiRootPanel.Width;
            }
        }

        private void WizardForm_Resize(object sender, EventArgs e)
        {
            NewResize();
        }

        private void expandButton_Click(object sender, EventArgs e)
        {
            this.ShowOrHideBottom();
        }

        private void settingButton_Click(object sender, EventArgs e)
        {
            SettingDlg settingDlg = new SettingDlg();
            using (settingDlg)
            {
                settingDlg.ShowDialog();
            }
        }

        private void WizardForm_Load(object sender, EventArgs e)
        {
            this.Icon = GeneralUtils.ResourceUtil.GetCommonIcon();
            // Attached here rather than in the constructor so NewResize only runs once the width
            // offsets have been captured.
            this.Resize += new EventHandler(WizardForm_Resize);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds an extended window style bit only on Windows NT version 6 or later.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
                    cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// Stored keyword is returned by GetHelpKeyWord for the base form; it stays empty until
        /// set.
        /// </summary>
        public void SetHelpKeyword(string keyword)
        {
            m_helpKeyword = keyword;
        }

        protected override string GetHelpKeyWord()
        {
            return m_helpKeyword;
        }

        private static SnapshotManager _snapshotManager = null;
        /// <summary>
        /// The first call creates the manager; later calls return that same shared instance.
        /// </summary>
        public static SnapshotManager CreateSnapshotManager()
        {
            if (_snapshotManager == null)
                _snapshotManager = new SnapshotManager();
            return _snapshotManager;
        }
    }

}
