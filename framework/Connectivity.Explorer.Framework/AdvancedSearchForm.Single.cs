using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public partial class AdvancedSearchForm
    {
        /// <summary> A search window picking one object (in selection mode). </summary>
        public AdvancedSearchForm(bool selectionMode)
            : this(selectionMode, false)
        {
        }

        public delegate void SearchResultDblClickHandler(object sender, IExplorerObject explorerObject);

        /// <summary> Raised when a result is double-clicked, with the object of the result. </summary>
        public event SearchResultDblClickHandler SearchResultDblClicked;

        /// <summary> The provider whose object type the search starts with. </summary>
        public void SetInitialSearchProvider(PropertyProvider provider)
        {
            SetInitialSearchProviders(new List<PropertyProvider> { provider });
        }
    }
}
