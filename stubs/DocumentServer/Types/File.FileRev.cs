// Stand-in for the document server's file revision data (Autodesk.Connectivity.WebServices.FileRev):
// the stand-in keeps one revision per file, with the label and scheme last set (empty at first), whose tip is the highest
// checked-in version (the store keeps MaxCkInVerNum up to date on every version of a file).
namespace Autodesk.Connectivity.WebServices
{
    public partial class FileRev
    {
        public long RevId { get; set; }
        public long RevDefId { get; set; }
        public string Label { get; set; }
        public long MaxFileId { get; set; }
        public long MaxConsumeFileId { get; set; }
        public long MaxRevId { get; set; }
        public long Order { get; set; }
    }

    public partial class File
    {
        /// <summary>The revision scheme and label the store keeps for the version (0 and none until a revision is set).</summary>
        public long RevDefId { get; set; }
        public string RevLabel { get; set; }

        internal File Copy() { return (File)MemberwiseClone(); }

        /// <summary>The version's revision: the file's one revision; MaxFileId is this version's id when it is the tip, else 0 (not known from a version alone).</summary>
        public FileRev FileRev
        {
            get
            {
                return new FileRev
                {
                    RevId = MasterId,
                    RevDefId = RevDefId,
                    MaxRevId = MasterId,
                    Label = RevLabel ?? string.Empty,
                    MaxFileId = VerNum == MaxCkInVerNum ? Id : 0
                };
            }
        }
    }
}
