using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The object type of the saved-search folders under the master nodes. </summary>
    public class SaveSearchFolderType : IExplorerObjectType
    {
        public override Type Type
        {
            get { return typeof(SaveSearchFolder); }
        }
    }
}
