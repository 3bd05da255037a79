// Stand-in for the document server's lifecycle definitions (Autodesk.Connectivity.WebServices):
// a definition and its states (with each state's purge restriction and security entries), and on
// reading, the transitions between its states.
namespace Autodesk.Connectivity.WebServices
{
    public partial class LfCycState
    {
        public long Id { get; set; }
        public long LfCycDefId { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        public string Descr { get; set; }
        public bool IsDflt { get; set; }
        public bool IsReleasedState { get; set; }
        public bool IsObsoleteState { get; set; }
        public int DispOrder { get; set; }
        public string RestrictPurgeOption { get; set; }
        public ACE[] ACEArray { get; set; }
    }

    public class LfCycDef
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        public string Descr { get; set; }
        public LfCycState[] StateArray { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public LfCycTrans[] TransArray { get; set; }
    }
}
