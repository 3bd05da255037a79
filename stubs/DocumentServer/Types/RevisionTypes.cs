// Stand-in for the document server's revision definitions (Autodesk.Connectivity.WebServices):
// revision schemes and the value sequences (formats) they are built from.
namespace Autodesk.Connectivity.WebServices
{
    public class RevDef
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Descr { get; set; }
        public string Delim { get; set; }
        public long PrimarySeqId { get; set; }
        public long SecondarySeqId { get; set; }
        public long TertiarySeqId { get; set; }
        public bool IsDflt { get; set; }
    }

    public class RevSeq
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string[] RevValArray { get; set; }
        public int StartIndex { get; set; }
        public bool IsSys { get; set; }
    }

    public class RevDefInfo
    {
        public RevDef[] RevDefArray { get; set; }
        public RevSeq[] RevSeqArray { get; set; }
    }
}
