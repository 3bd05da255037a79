using System;
using System.Collections.Generic;
using Connectivity.Common;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Fills a grid page by page: the loader (a master view) runs the search for one page, the
    /// controller adds the rows to the grid and keeps the server's bookmark for the next page.
    /// </summary>
    public class GridPageController
    {
        /// <summary> Runs the search for one page of a grid. </summary>
        public interface IGridPageLoader
        {
            IList<IExplorerObject> LoadPage(PageContext context, out string resultBookmark, out int totalRowCount,
                out IndexingStatus indexingStatus, out int numRestrictedObjects);
        }

        /// <summary> The page asked for: the bookmark where the previous page ended (null for the first) and the grid's sort. </summary>
        public class PageContext
        {
            public PageContext(string bookmark, GridState.SortedColumnCollection initialGridSort)
            {
                Bookmark = bookmark;
                InitialGridSort = initialGridSort;
            }

            public string Bookmark { get; private set; }

            public GridState.SortedColumnCollection InitialGridSort { get; private set; }
        }

        public class PageLoadedEventArgs : EventArgs
        {
            public PageLoadedEventArgs(int rowCount, int totalRowCount)
            {
                RowCount = rowCount;
                TotalRowCount = totalRowCount;
            }

            public int RowCount { get; private set; }

            public int TotalRowCount { get; private set; }
        }

        public enum PageCancelledReason
        {
            ErrorThrown,
            PagingSettingsRulesChanged,
        }

        /// <summary> A load that stopped; a handler that shows the error itself sets Handled. </summary>
        public class PageCancelledEventArgs : EventArgs
        {
            public PageCancelledEventArgs(PageCancelledReason reason, Exception exception)
            {
                Reason = reason;
                Exception = exception;
            }

            public PageCancelledReason Reason { get; private set; }

            public Exception Exception { get; private set; }

            public bool Handled { get; set; }
        }

        private GridDriver m_driver;
        private IGridPageLoader m_loader;
        private PopupMessageBar m_messageBar;
        private string m_bookmark;

        public event EventHandler<PageLoadedEventArgs> FirstPageLoaded;

        public event EventHandler<PageLoadedEventArgs> PageLoaded;

        public event EventHandler<PageCancelledEventArgs> PageLoadCancelled;

        /// <summary> The number of rows the search found in all, as the last page reported it. </summary>
        public int TotalRowCount { get; private set; }

        /// <summary> The rows loaded so far. </summary>
        public int LoadedRowCount { get; private set; }

        public IndexingStatus IndexingStatus { get; private set; }

        public bool HasMorePages
        {
            get { return !string.IsNullOrEmpty(m_bookmark) && LoadedRowCount < TotalRowCount; }
        }

        public void Initialize(GridDriver driver, IGridPageLoader loader, PopupMessageBar messageBar)
        {
            m_driver = driver;
            m_loader = loader;
            m_messageBar = messageBar;
        }

        /// <summary> Clears the grid, sets its property provider and context, and loads the first page. </summary>
        public void LoadFirstPage(PropertyProvider provider, string context, bool resetColumns)
        {
            m_driver.ClearObjects();
            if (provider != null)
                m_driver.SetContext(provider, context, resetColumns);
            m_bookmark = null;
            LoadedRowCount = 0;
            TotalRowCount = 0;
            if (LoadPage())
                FirstPageLoaded?.Invoke(this, new PageLoadedEventArgs(LoadedRowCount, TotalRowCount));
        }

        /// <summary> Adds the next page to the grid; nothing when all rows are loaded. </summary>
        public void LoadNextPage()
        {
            if (HasMorePages)
                LoadPage();
        }

        private bool LoadPage()
        {
            GridState.SortedColumnCollection sort = m_driver.Customizer != null ? m_driver.Customizer.State.SortedColumns : null;
            IList<IExplorerObject> rows;
            string bookmark;
            int totalRowCount;
            IndexingStatus indexingStatus;
            int numRestricted;
            try
            {
                rows = m_loader.LoadPage(new PageContext(m_bookmark, sort), out bookmark, out totalRowCount, out indexingStatus, out numRestricted);
            }
            catch (Exception ex)
            {
                PageCancelledEventArgs args = new PageCancelledEventArgs(PageCancelledReason.ErrorThrown, ex);
                PageLoadCancelled?.Invoke(this, args);
                if (!args.Handled && m_messageBar != null)
                {
                    m_messageBar.Message = ex.Message;
                    m_messageBar.Show();
                }
                return false;
            }
            m_bookmark = bookmark;
            IndexingStatus = indexingStatus;
            m_driver.AddObjects(rows);
            m_driver.Apply();
            LoadedRowCount += rows.Count;
            TotalRowCount = Math.Max(totalRowCount, LoadedRowCount);
            PageLoaded?.Invoke(this, new PageLoadedEventArgs(LoadedRowCount, TotalRowCount));
            return true;
        }
    }
}
