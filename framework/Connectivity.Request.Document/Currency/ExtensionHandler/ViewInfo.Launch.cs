using System.IO;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    public partial class ViewInfo
    {
        public ViewFileType ViewFileType { get; set; }

        /// <summary> Why the file can't be shown (empty when it can). </summary>
        public string Message { get; set; }

        /// <summary> The folder the file and its references were downloaded to. </summary>
        public DirectoryInfo TempDirectory { get; set; }

        public bool HasDownloadException { get; set; }

        /// <summary> Whether the viewer is to be started on <see cref="FileToView"/>. </summary>
        public bool StartProcess { get; set; }
    }
}
