using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Services.Document;

namespace Connectivity.Request.ExtensionHandler.FileResolution
{
    /// <summary> The files to fetch so that a file's references resolve locally. </summary>
    public static class AssociatedFilePaths
    {
        /// <summary>
        /// For each file version, its own path and the paths of the files it references (and those
        /// attached to it of the given attachment type), under the connection; with topAssoc, also its
        /// parents of the given relation type.
        /// </summary>
        public static List<List<FileVersion.Path>> GetRevisionAssociatedFilePaths(this Files files, Connection Connection, long[] revisionIds,
            FileAssociationTypeEnum relAssoc, bool topAssoc, FileAssociationTypeEnum Attachments, bool recurse, bool parentIsLibraryMember,
            bool includeHidden, bool isLightweight)
        {
            ProxyContext.Use(Connection);
            FileVersion[] versions = revisionIds.Select(id => files.GetFileByVersionId(id).FileVersion).ToArray();
            return files.GetRevisionAssociatedFilePaths(versions, topAssoc ? relAssoc : FileAssociationTypeEnum.None, recurse,
                FileAssociationTypeEnum.Dependency | Attachments, recurse, false, includeHidden, false);
        }
    }
}
