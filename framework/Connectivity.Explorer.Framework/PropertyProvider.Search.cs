namespace Connectivity.Explorer.Framework
{
    public partial class PropertyProvider
    {
        /// <summary> The provider whose properties a search of these objects offers; null when they are not searched. </summary>
        public ISearchProvider SearchProvider { get; set; }
    }
}
