namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A content source of the server: the provider (such as a CAD system) whose files it reads properties from. </summary>
    public class ContentSourceProvider
    {
        public ContentSourceProvider(long id, string systemName, string displayName)
        {
            Id = id;
            SystemName = systemName;
            DisplayName = displayName;
        }

        public long Id { get; private set; }

        public string SystemName { get; private set; }

        public string DisplayName { get; private set; }
    }
}
