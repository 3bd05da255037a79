using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    public partial class AdvancedSearchForm
    {
        /// <summary> Lists what an empty search of each initial provider that holds a search finds in its default locations (the change orders' lists every order). </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            m_results.DisplayMember = "Name";
            foreach (PropertyProvider provider in m_searchProviders)
            {
                if (provider == null || provider.SearchProvider == null)
                    continue;
                SearchParameters parameters = new SearchParameters();
                foreach (IExplorerTreenode location in provider.SearchProvider.GetDefaultSearchLocations())
                    parameters.Locations.Add(new LocationContext(location));
                string bookmark;
                int total, restricted;
                IndexingStatus status;
                IList<IExplorerObject> found = provider.SearchProvider.Search(new SearchData(parameters), new GridPageController.PageContext(null, null),
                    out bookmark, out total, out status, out restricted);
                foreach (IExplorerObject result in found)
                    m_results.Items.Add(result);
            }
            base.OnLoad(e);
        }
    }
}
