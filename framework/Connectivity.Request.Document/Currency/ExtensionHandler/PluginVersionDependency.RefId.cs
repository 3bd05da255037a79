namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    public partial class PluginVersionDependency
    {
        /// <summary> The id the parent file gives the reference (e.g. "SYN_INV:…" for an embedded Inventor drawing's), or null. </summary>
        public string RefId { get; set; }
    }
}
