/*
 * Holds one process-wide set of record viewers: a combined viewer over files and items, the file
 * and item viewers on their own, and a second list that offers only the file viewer.
 */
using System.Collections.Generic;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// a factory that contains all viewer for CO associated record
    /// </summary>
    class COAssociatedRecordViwerFactory
    {
        /// <summary>
        /// The instance fields below get their empty lists before the constructor body runs, so the
        /// Add calls there find the lists already created.
        /// </summary>
        private static COAssociatedRecordViwerFactory m_instance = new COAssociatedRecordViwerFactory();

        /// <summary>
        /// create all providers. multi provider contains items, files 
        /// </summary>
        private COAssociatedRecordViwerFactory()
        {
            ICOAssociatedRecordViewer multiProvider = new COAssociatedRecordMultiViewer();
            ICOAssociatedRecordViewer fileProvider = new COAssociatedRecordFilesViewer();
            ICOAssociatedRecordViewer itemProvider = new COAssociatedRecordItemsViewer();
            //add two data source to multi provider
            multiProvider.AddCOAssociatedRecordDataSourceProvider(fileProvider);
            multiProvider.AddCOAssociatedRecordDataSourceProvider(itemProvider);

            // The same file and item viewer objects sit inside the multi viewer and in both lists,
            // so their state, such as Excption, is shared by everyone who uses them.
            m_allProviders.Add(multiProvider);
            m_allProviders.Add(fileProvider);
            m_allProviders.Add(itemProvider);

            m_providersWithoutItem.Add(fileProvider);
        }

        public static COAssociatedRecordViwerFactory Instance
        {
            get
            {
                return m_instance;
            }
        }

        private List<ICOAssociatedRecordViewer> m_allProviders = new List<ICOAssociatedRecordViewer>();
        private List<ICOAssociatedRecordViewer> m_providersWithoutItem = new List<ICOAssociatedRecordViewer>();
        /// <summary>
        /// The lists themselves are returned, not copies, so changing them changes the singleton.
        /// </summary>
        public List<ICOAssociatedRecordViewer> GetProviders(bool includeItem)
        {
            if (!includeItem)
            {
                return m_providersWithoutItem;
            }
            else
            {
                return m_allProviders;
            }
        }
    }
}
