namespace Connectivity.Explorer.Framework
{
    /// <summary> One search as it is handed to a search provider: its parameters and the object (if any) that started it. </summary>
    public class SearchData
    {
        public SearchParameters m_searchParameters;

        public object m_tag;

        public SearchData(SearchParameters searchParameters)
            : this(searchParameters, null)
        {
        }

        public SearchData(SearchParameters searchParameters, object tag)
        {
            m_searchParameters = searchParameters;
            m_tag = tag;
        }
    }
}
