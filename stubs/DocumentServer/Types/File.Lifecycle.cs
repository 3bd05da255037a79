// Stand-in for the document server's file lifecycle data (Autodesk.Connectivity.WebServices): the
// lifecycle definition and state a file version is in.
namespace Autodesk.Connectivity.WebServices
{
    public partial class FileLfCyc
    {
        public long LfCycDefId { get; set; }
        public long LfCycStateId { get; set; }
        public string LfCycStateName { get; set; }
        public bool Consume { get; set; }
    }

    public partial class File
    {
        /// <summary> The version's lifecycle; null while the file has none. </summary>
        public FileLfCyc FileLfCyc { get; set; }
    }
}
