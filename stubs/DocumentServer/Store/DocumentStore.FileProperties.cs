// Stand-in for the document server's user property definitions of files: the definitions and the
// files (by master) they are assigned to, part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<PropDef> FilePropDefs = new List<PropDef>();
        public List<FilePropDefAssignment> FilePropDefAssignments = new List<FilePropDefAssignment>();
    }

    /// <summary>A user property definition assigned to a file master.</summary>
    public class FilePropDefAssignment
    {
        public long MasterId { get; set; }
        public long PropDefId { get; set; }
    }
}
