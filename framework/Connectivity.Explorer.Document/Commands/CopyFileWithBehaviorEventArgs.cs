using System;
using System.Collections.Generic;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Raised by the copy command for each file it adds, so a plug-in can add the copy itself with
    /// the source file's behaviors; a handler that did sets <see cref="PreviouslyHandled"/> and
    /// hands back the added file.
    /// </summary>
    public delegate void CopyFileWithBehavior(object sender, ref File addedFile, CopyFileWithBehaviorEventArgs e);

    /// <summary> The file the copy command is about to add: where, from what, with which links. </summary>
    public class CopyFileWithBehaviorEventArgs : EventArgs
    {
        public CopyFileWithBehaviorEventArgs(Folder folder, PluginOperationNode opNode, string comment,
            List<FileVersion.Dependency> dependencies, BOMData bomData)
        {
            Folder = folder;
            OpNode = opNode;
            Comment = comment;
            Dependencies = dependencies;
            BomData = bomData;
        }

        /// <summary> The folder the copy goes to. </summary>
        public Folder Folder { get; private set; }

        /// <summary> The copied file's node: its new local file and the version it came from. </summary>
        public PluginOperationNode OpNode { get; private set; }

        public string Comment { get; private set; }

        /// <summary> The links of the copy to the files it depends on. </summary>
        public List<FileVersion.Dependency> Dependencies { get; private set; }

        public BOMData BomData { get; private set; }

        /// <summary> True once a handler has added the file. </summary>
        public bool PreviouslyHandled { get; set; }
    }
}
