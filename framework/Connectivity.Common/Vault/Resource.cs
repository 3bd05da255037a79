namespace Connectivity.Common.Vault
{
    /// <summary> Strings of the shared Vault client pieces (the share-view progress). </summary>
    public static class Resource
    {
        public static string ShareViewProgressTitle => "Share View";

        public static string ShareViewProcessing => "Uploading {0}...";

        public static string ShareViewPercentageProcessed => "{0}% processed";
    }
}
