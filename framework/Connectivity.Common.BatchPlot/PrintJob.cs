using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> A named list of pages that is printed as one job of the print queue. </summary>
    public class PrintJob
    {
        public enum JobStatus { NotStarted, Processing, Complete }

        protected string m_name = string.Empty;
        protected List<Page> m_pages = new List<Page>();

        public PrintJob() { }

        /// <summary> The handler manager that finds the print handler of each page's file; the application sets it. </summary>
        public static IPrintHandlerMgr PrintHandlerMgr { get; set; }

        public PrintJob(string name)
        {
            m_name = name ?? string.Empty;
        }

        [XmlAttribute]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        [XmlIgnore] public JobStatus Status { get; set; }

        [XmlIgnore] public DateTime SubmitTime { get; set; }

        public virtual List<Page> Pages
        {
            get { return m_pages; }
            set { m_pages = value; }
        }

        /// <summary> The sheets of a file as pages, from the print handler that PrintHandlerMgr finds for it. </summary>
        public List<Page> DiscoverPages(FileInfo file)
        {
            IPrintHandler handler = PrintHandlerMgr.GetPrintHandler(file.FullName) ?? PrintHandlerMgr.GetDefaultPrintHandler();
            return handler.Pages(file);
        }

        public virtual void Add(List<Page> pages)
        {
            m_pages.AddRange(pages);
        }

        public virtual void Remove(List<Page> pages)
        {
            foreach (Page page in pages)
                m_pages.Remove(page);
            Renumber();
        }

        /// <summary> Moves each selected row one place up; a row already at the top stays, and so do the rows that would pass it. </summary>
        public virtual void MoveUp(int[] selectedRows)
        {
            int[] rows = (int[])selectedRows.Clone();
            Array.Sort(rows);
            int top = 0;
            foreach (int row in rows)
            {
                if (row > top && row < m_pages.Count)
                    Swap(row, row - 1);
                else
                    top = row + 1;
            }
        }

        public virtual void MoveDown(int[] selectedRows)
        {
            int[] rows = (int[])selectedRows.Clone();
            Array.Sort(rows);
            Array.Reverse(rows);
            int bottom = m_pages.Count - 1;
            foreach (int row in rows)
            {
                if (row < bottom && row >= 0)
                    Swap(row, row + 1);
                else
                    bottom = row - 1;
            }
        }

        public virtual void Rename(string newPrintJobName)
        {
            m_name = newPrintJobName;
        }

        /// <summary> Removes what the job left behind (temporary files); the base job keeps none. </summary>
        public virtual void Clean() { }

        private void Swap(int a, int b)
        {
            Page page = m_pages[a];
            m_pages[a] = m_pages[b];
            m_pages[b] = page;
            Renumber();
        }

        /// <summary> Numbers the pages from 1 in list order, so that each print order stands once. </summary>
        private void Renumber()
        {
            for (int i = 0; i < m_pages.Count; i++)
                m_pages[i].PrintOrder = (uint)(i + 1);
        }
    }

    public delegate void PrintJobEventHandler(object sender, PrintJobEventArgs e);

    public delegate void PageEventHandler(object sender, PageEventArgs e);

    public class PrintJobEventArgs : EventArgs
    {
        public PrintJobEventArgs(PrintJob job) { Job = job; }

        public PrintJob Job { get; private set; }
    }

    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(PrintJob job, Page page) { Job = job; Page = page; }

        public PrintJob Job { get; private set; }

        public Page Page { get; private set; }
    }
}
