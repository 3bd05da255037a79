using System;
using System.IO;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using ProxyFileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Request.Document.Internal.ExtensionHandlers
{
    /// <summary> What the copy handlers share: whether a node allows an operation, and the copy of one file in the vault. </summary>
    public class Utils
    {
        private readonly RequestContext m_rContext;

        public Utils(RequestContext rContext)
        {
            m_rContext = rContext;
        }

        /// <summary> Whether the node allows the operation (the handler's own checks aside). </summary>
        public bool IsOperationSupported(ICopyExtensionHandler handler, PluginOperationNode opNode, PluginOperationNode.FileOperationType opType, bool checkAdditional)
        {
            return opNode.IsOperationSupported(opType);
        }

        /// <summary>
        /// Adds the node's file under its new name to its new vault folder: the local copy at its new
        /// path when one was written, else the file as it is (downloaded when not on disk). Null when
        /// the copy went through, else the error.
        /// </summary>
        public PluginStatus CopyFile(PluginOperationNode opNode)
        {
            try
            {
                string target = opNode.FullyQualifiedNewFile;
                if (!System.IO.File.Exists(target))
                {
                    if (System.IO.File.Exists(opNode.LocalPath))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        System.IO.File.Copy(opNode.LocalPath, target, true);
                    }
                    else
                    {
                        new DownloadUtils(m_rContext).DownloadFileVersion(opNode.FileVersion, target);
                    }
                }
                VirtualFolder folder = string.IsNullOrEmpty(opNode.NewVirtualPath) ? opNode.VirtualPath : VirtualFolder.FromVirtualFilePath(opNode.NewVirtualPath);
                Folder vaultFolder = FolderServices.Instance.GetFolderByPath(folder.ToString());
                if (vaultFolder == null)
                    return new PluginStatus(opNode.NewFileName, PluginStatus.PluginStatusCode.Error, "The folder " + folder + " does not exist.");
                System.IO.File.SetAttributes(target, FileAttributes.Normal);
                FolderServices.Instance.AddFile(vaultFolder, target, "Copied from " + opNode.OriginalFileName, null, null, null, null, null, ProxyFileClassification.None, false);
                return null;
            }
            catch (Exception ex)
            {
                return new PluginStatus(opNode.NewFileName, PluginStatus.PluginStatusCode.Error, ex.Message);
            }
        }
    }
}
