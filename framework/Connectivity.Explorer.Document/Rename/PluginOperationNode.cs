using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// One file of a rename, replace or copy as the explorer's extension handlers see it: its
    /// version, its local copy, the name it gets and the files that reference it.
    /// </summary>
    public partial class PluginOperationNode
    {
        public PluginOperationNode(FileVersion fileVersion, string localPath)
        {
            FileVersion = fileVersion;
            LocalPath = localPath;
            Parents = new List<PluginOperationNode>();
        }

        public FileVersion FileVersion { get; private set; }

        /// <summary> The full path of the file's local copy. </summary>
        public string LocalPath { get; set; }

        /// <summary> The vault folder the file stands in. </summary>
        public Connectivity.Request.Document.Currency.VirtualFolder VirtualPath { get; set; }

        /// <summary> The name the file gets; null while it keeps its name. </summary>
        public string NewFileName { get; set; }

        /// <summary> The files that reference this one. </summary>
        public List<PluginOperationNode> Parents { get; private set; }

        /// <summary> For a copy: the full local path of the new file (the local copy's folder and the new name). </summary>
        public string FullyQualifiedNewFile
        {
            get { return string.IsNullOrEmpty(NewFileName) ? LocalPath : System.IO.Path.Combine(System.IO.Path.GetDirectoryName(LocalPath) ?? string.Empty, NewFileName); }
        }

        /// <summary> For a copy: the version the node's file was copied from. </summary>
        public FileVersion OriginalFileVersion { get; set; }

        public override string ToString()
        {
            return FileVersion == null ? LocalPath : FileVersion.Name;
        }
    }
}
