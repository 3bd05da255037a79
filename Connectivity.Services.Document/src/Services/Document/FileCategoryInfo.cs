using DocProxy = Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// Category information read from the server state of a file.
    /// </summary>
    public class FileCategoryInfo : Connectivity.Request.Foundation.Currency.ICategoryInfo
    {
        #region "Members"
        private DocProxy.File m_fileProxy;
        #endregion

        #region "Functions"

        public FileCategoryInfo(DocProxy.File fileProxy)
        {
            // The proxy is held by reference, so the category values follow later changes to it.
            m_fileProxy = fileProxy;
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Returns the name of the category.
        /// </summary>
        public string CategoryName
        {
            get
            {
                // A file with no category yields an empty name and id 0 rather than throwing.
                if (m_fileProxy.Cat != null)
                    return m_fileProxy.Cat.CatName;
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the Id of the category.
        /// </summary>
        public long CategoryId
        {
            get
            {
                if (m_fileProxy.Cat != null)
                    return m_fileProxy.Cat.CatId;
                return 0;
            }
        }

        #endregion
    }
}
