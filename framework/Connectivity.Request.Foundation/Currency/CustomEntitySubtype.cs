namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A custom object kind defined on the server. </summary>
    public class CustomEntitySubtype
    {
        public CustomEntitySubtype(long id, string systemName, string displayName)
        {
            Id = id;
            SystemName = systemName;
            DisplayName = displayName;
        }

        public long Id { get; private set; }

        public string SystemName { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary> The kind's display name for several objects. </summary>
        public string PluralDisplayName { get; set; }

        /// <summary> The kind's icon at the size (the server keeps no icons for kinds, so none). </summary>
        public System.Drawing.Image GetImage(int width, int height)
        {
            return null;
        }
    }
}
