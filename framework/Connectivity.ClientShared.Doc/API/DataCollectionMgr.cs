using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.ClientShared.Doc.API
{
    /// <summary> What a CAD add-in tells the shared document dialogs about the files they list. </summary>
    public abstract class DataCollectionMgr
    {
        /// <summary> The add-in's status of one file. </summary>
        public class FileStatusInfo
        {
        }

        protected abstract List<FileStatusInfo> GetFileStatusInfo(List<File> files);
    }
}
