namespace Connectivity.Request.ExtensionHandler.Revit.Internal
{
    /// <summary>
    /// Describes one installed Revit product.
    /// </summary>
    public class RevitProductInstall
    {
        /// <summary>
        /// The numeric year subkey under which this install was found, for example 2013.
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// Full path to Revit.exe, which was confirmed to exist when the entry was read.
        /// </summary>
        public string ExePath { get; set; }

        public string ProductName { get; set; }

        public string Version { get; set; }
    }
}
