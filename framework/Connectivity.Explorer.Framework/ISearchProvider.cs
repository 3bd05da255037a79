using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Searches one kind of explorer object: the master grids and the search forms hand it the
    /// conditions and locations, page by page.
    /// </summary>
    public interface ISearchProvider
    {
        string SearchTypeName { get; }

        bool HasCapability(ESearchCapabilities capability);

        List<IExplorerTreenode> GetDefaultSearchLocations();

        IList<IExplorerObject> Search(SearchData searchData, GridPageController.PageContext context, out string resultBookmark,
            out int totalRowCount, out IndexingStatus indexingStatus, out int numRestrictedObjects);
    }
}
