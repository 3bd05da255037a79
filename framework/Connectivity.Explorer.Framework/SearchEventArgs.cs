using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> A quick find search that the user started, with its parameters. </summary>
    public class SearchEventArgs : EventArgs
    {
        public SearchEventArgs(SearchParameters searchParameters)
        {
            SearchParameters = searchParameters;
        }

        public SearchParameters SearchParameters { get; private set; }
    }
}
