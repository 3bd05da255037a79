namespace Connectivity.Common
{
    /// <summary> Holds the running application object. </summary>
    public static class CommonApp
    {
        public static ApplicationClass Instance { get; internal set; }

        /// <summary> The name of the running product, set by a host that runs without an application object. </summary>
        public static string ProductNameInternal { get; set; }
    }
}
