// Stand-in for the document server's category of a file version and of a folder (Autodesk.Connectivity.WebServices).
namespace Autodesk.Connectivity.WebServices
{
    public partial class CatInfo
    {
        public long CatId { get; set; }
        public string CatName { get; set; }
    }

    public partial class File
    {
        /// <summary> The version's category; null while the file has none. </summary>
        public CatInfo Cat { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices
{
    public partial class Folder
    {
        /// <summary> The folder's category; null while it has none. </summary>
        public CatInfo Cat { get; set; }
    }
}
