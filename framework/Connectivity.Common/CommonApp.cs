namespace Connectivity.Common
{
    /// <summary> Holds the running application object. </summary>
    public static class CommonApp
    {
        public static ApplicationClass Instance { get; internal set; }
    }
}
