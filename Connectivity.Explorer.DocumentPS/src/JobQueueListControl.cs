/*
 * Shows job queue entries in a DevExpress grid managed by a GridDriver, and passes the grid's
 * selection and populate events on to its host. When the control loads outside the designer, it
 * sets up the driver with a job property provider and its capabilities. RefreshData asks
 * JobQueueServices for jobs by date and wraps each one as an ExplorerJob. It then clears the grid,
 * adds the jobs again, applies the changes and raises PopulateComplete. The driver is created only
 * at Load, so RefreshData, AddJob, RemoveJob and ClearGridDriver must run after the control has
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Job;
using Connectivity.Common.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Job = Connectivity.Services.Job.Job;

namespace Connectivity.Explorer.DocumentPS
{
    public partial class JobQueueListControl : UserControl
    {
        /// <summary>
        /// Holds the jobs from the latest RefreshData. AddJob and RemoveJob change only the grid,
        /// not this list.
        /// </summary>
        private List<ExplorerJob> m_jobs;
        /// <summary>
        /// Stays null until JobQueueListControl_Load runs outside design mode.
        /// </summary>
        private GridDriver m_gridDriver;
        /// <summary>
        /// Starts empty and is replaced with a new list on each selection change rather than being
        /// changed in place.
        /// </summary>
        private List<ExplorerJob> m_selectedJobs;
        public enum JobFilter
        {
            All,
            Pending,
            Processing,
            Error
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public event EventHandler PopulateComplete;

        public JobQueueListControl()
        {
            InitializeComponent();
            m_selectedJobs = new List<ExplorerJob>();

            Font = SystemFonts.IconTitleFont;

            // Driver setup waits for Load because DesignMode is reported correctly only after the
            // control has been sited.
            Load += new EventHandler(JobQueueListControl_Load);
		}

        private void JobQueueListControl_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                ConfigureGridDriver();
            }
        }

        private PropertyProvider ConfigurePropertyProvider()
        {
            var provider = new JobPropertyProvider();

            provider.Name = Resource.IDS_JOB_ALL_FILEDS;

            return provider;
        }


        private void ConfigureGridDriver()
        {
            // The same string is given again as the customizer's context name below, so the two
            // should stay in step.
            m_gridDriver = new GridDriver(m_gridControl, "Job Queue View GridState");

            m_gridDriver.SelectionChanged += new EventHandler<GridDriver.SelectionChangedEventArgs>(mGridDriver_SelectionChanged);
            // Limits the grid to column, row, selection, copy, print and print-preview features.
            m_gridDriver.Customizer.DefaultCapabilities = Capability.GridColumn |
                Capability.Column | Capability.Row | Capability.Selection |
                Capability.Copy | Capability.Print | Capability.PrintPreview;

            m_gridDriver.PopulateComplete += new EventHandler(m_gridDriver_PopulateComplete);

            m_gridDriver.Customizer.ContextName = "Job Queue View GridState";

            var provider = ConfigurePropertyProvider();

            // Called after the event handlers and capabilities are set.
            m_gridDriver.SetContext(provider, null, true);
        }

        private void ClearGridDriver()
        {
            m_gridDriver.ClearObjects();
        }

        public GridDriver GridDriver
        {
            get
            {
                return m_gridDriver;
            }
        }

        private void mGridDriver_SelectionChanged(object sender, GridDriver.SelectionChangedEventArgs e)
        {
            // Copies the selection into a new list so SelectedJobs keeps a snapshot. Each selected
            // object is cast to ExplorerJob, which matches what this control adds.
            List<ExplorerJob> selectedJobs = new List<ExplorerJob>();
            foreach (ExplorerJob job in e.Selection)
            {
                selectedJobs.Add(job);
            }
            m_selectedJobs = selectedJobs;

            SelectionChanged(this, new SelectionChangedEventArgs(selectedJobs));
        }

        public void RefreshData(int maxRowCount, DateTime fromDate, out bool moreJobsAvailable)
        {
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                // A fresh list replaces the previous one, so if the service returns null the list
                // is empty and TotalJobsCount returns 0.
                m_jobs = new List<ExplorerJob>();

                IList<Job> jobs = JobQueueServices.Instance.GetJobsByDate(ConnectionManager.Instance.Connection, maxRowCount, fromDate, out moreJobsAvailable);

                if (jobs != null)
                {
                    foreach (Job job in jobs)
                    {
                        ExplorerJob j = new ExplorerJob(job);

                        m_jobs.Add(j);
                    }
                }

                // The grid is cleared first because every fetched job is added again, which would
                // otherwise leave duplicate rows.
                ClearGridDriver();

                PopulateGridDriver(m_jobs);
            }
        }

        private void PopulateGridDriver(List<ExplorerJob> allJobs)
        {
            foreach (ExplorerJob job in allJobs)
            {
                m_gridDriver.AddObject(job);
            }

            // Apply runs once, after all objects have been added, and then listeners are told the
            // grid is filled.
            m_gridDriver.Apply();

            PopulateComplete(this, EventArgs.Empty);
        }

        /// <summary>
        /// Applies the general date/time format to the DateTime columns once the grid control is populated.
        /// </summary>       
        private void m_gridDriver_PopulateComplete(object sender, EventArgs e)
        {
            GridView gridView = m_gridControl.MainView as GridView;
            if (gridView != null)
            {
                foreach (GridColumn col in gridView.Columns)
                {
                    if (col.ColumnType == typeof(DateTime))
                    {
                        // "G" is the general date/time pattern, which shows a short date and a
                        // long time in the current culture.
                        col.DisplayFormat.FormatString = "G";
                    }
                }
            }           
        }

        /// <summary>
        /// Add job
        /// </summary>
        public void AddJob(ExplorerJob j)
        {
            m_gridDriver.AddObject(j);
        }

        public void RemoveJob(ExplorerJob selectedJob)
        {
            m_gridDriver.DeleteObject(selectedJob);
        }

        public void PrintJobs()
        {
            // The print link is shared through PrintManager, so it is pointed at this grid before
            // the document is created.
            PrintManager.Instance.Link.Component = m_gridControl;

            PrintManager.Instance.Link.CreateDocument(PrintManager.Instance.PrintingSystem);
            PrintManager.Instance.PrintingSystem.ShowDialog = true;
            PrintManager.Instance.PrintingSystem.ShowPrintStatusDialog = true;
            PrintManager.Instance.PrintingSystem.Print();
        }

        public List<ExplorerJob> SelectedJobs
        {
            get
            {
                return m_selectedJobs;
            }
        }

        public long TotalJobsCount
        {
            get
            {
                // Counts m_jobs only, so the total reflects the latest refresh and leaves out jobs
                // added or removed since then.
                return m_jobs.Count;
            }
        }

        private void m_gridControl_Click(object sender, EventArgs e)
        {

        }
    }
}
