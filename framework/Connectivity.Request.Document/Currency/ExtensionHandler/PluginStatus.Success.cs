namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    public partial class PluginStatus
    {
        /// <summary> Whether the file came through (anything but an error). </summary>
        public bool Success
        {
            get { return StatusCode != PluginStatusCode.Error; }
        }
    }
}
