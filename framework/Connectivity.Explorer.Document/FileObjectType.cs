using System;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The explorer's object type of files (FileExplorerObject); its property set is named FileObjectTypeName. </summary>
    public class FileObjectType : IExplorerObjectType
    {
        public const string FileObjectTypeName = "File";

        public override Type Type
        {
            get { return typeof(FileExplorerObject); }
        }
    }
}
