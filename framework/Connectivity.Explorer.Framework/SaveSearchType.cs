using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The object type of a saved search (the search data kept under a saved-search folder). </summary>
    public class SaveSearchType : IExplorerObjectType
    {
        public override Type Type
        {
            get { return typeof(SearchData); }
        }
    }
}
