using System.Collections.Generic;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> What a view handler found for viewing a file: the viewer, the file to show and why not. </summary>
    public partial class ViewInfo
    {
        public string ViewerPath { get; set; }

        public string FileToView { get; set; }

        public System.Collections.Hashtable Arguments { get; set; }

        public string ErrorMessage { get; set; }

        public List<string> Restrictions { get; } = new List<string>();
    }
}
