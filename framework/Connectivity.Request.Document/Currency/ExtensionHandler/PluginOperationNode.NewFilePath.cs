using System.IO;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    public partial class PluginOperationNode
    {
        /// <summary> The local folder the file is written to under its new name (empty while no local root is set). </summary>
        public string NewFilePath
        {
            get
            {
                string newFile = FullyQualifiedNewFile;
                return newFile == null ? string.Empty : Path.GetDirectoryName(newFile);
            }
        }
    }
}
