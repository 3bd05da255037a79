namespace Connectivity.Request.Foundation
{
    /// <summary> The captions of the request foundation's property definitions. </summary>
    public static class Resource
    {
        public static string propDefEntityIconDisplayName { get { return "Icon"; } }
    }
}
