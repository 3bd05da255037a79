using Connectivity.ClientShared.Doc.API.BASE;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> The DWF publish options the update-view model works with, read once until cleared (each job clears them). </summary>
    public static class PublishOptionsCache
    {
        private static PublishOptions s_options;

        public static PublishOptions Options
        {
            get { return s_options ?? (s_options = new PublishOptions()); }
        }

        public static void ClearCache()
        {
            s_options = null;
        }
    }
}
