// Stand-in for the document server's user property definitions of files: the definitions, the
// files (by master) they are assigned to, their values (by file version) and the constraints of
// properties within categories, the mappings of definitions to content-source properties and the
// content sources, part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<PropDef> FilePropDefs = new List<PropDef>();
        public List<FilePropDefAssignment> FilePropDefAssignments = new List<FilePropDefAssignment>();
        public List<FilePropValue> FilePropValues = new List<FilePropValue>();
        public List<PropConstr> PropConstrs = new List<PropConstr>();
        public List<PropDefMapping> PropDefMappings = new List<PropDefMapping>();
        public List<CtntSrc> CtntSrcs = new List<CtntSrc>();
    }

    /// <summary>The mappings of a property definition (system or user) within an entity class.</summary>
    public class PropDefMapping
    {
        public long PropDefId { get; set; }
        public EntClassCtntSrcPropCfg Cfg { get; set; }
    }

    /// <summary>A user property definition assigned to a file master.</summary>
    public class FilePropDefAssignment
    {
        public long MasterId { get; set; }
        public long PropDefId { get; set; }
    }

    /// <summary>A value of a user property of a file version.</summary>
    public class FilePropValue
    {
        public long EntityId { get; set; }
        public long PropDefId { get; set; }
        public object Val { get; set; }
    }
}
