namespace Connectivity.Request.Foundation.Shared
{
    public partial class PropertyUtils
    {
        /// <summary> What a property-cache clear drops. </summary>
        public enum EClearType
        {
            Properties,
            ENTIRE_CACHE
        }
    }
}
