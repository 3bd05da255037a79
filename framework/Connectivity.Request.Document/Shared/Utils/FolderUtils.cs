using System.Collections.Generic;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.Utils
{
    /// <summary> Folder helpers of the document requests (the common requests' ones). </summary>
    public class FolderUtils : Connectivity.Request.Common.Internal.Utils.FolderUtils
    {
        public FolderUtils(RequestContext rContext)
            : base(rContext)
        {
        }

        /// <summary> The vault folder at the path, or null when there is none. </summary>
        public Folder GetFolderByPath(string folderPath)
        {
            return FolderServices.Instance.GetFolderByPath(folderPath);
        }

        /// <summary> The vault folders at the paths, null where a path has none. </summary>
        public List<Folder> FindFoldersByPaths(string[] folderPaths)
        {
            return FolderServices.Instance.FindFoldersByPaths(folderPaths);
        }

        public void MoveFolder(Folder folder, Folder newParentFolder)
        {
            FolderServices.Instance.MoveFolder(folder, newParentFolder);
        }
    }
}
