// Stand-in for the document server's category administration tables: the property definitions
// and the behaviors (lifecycles, revision schemes) assigned to each category, and each entity
// class's category assignment rules, as part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<CatPropDefs> CatPropDefs = new List<CatPropDefs>();
        public List<CatBhv> CatBhvs = new List<CatBhv>();
        public List<CatRuleCfg> CatRuleCfgs = new List<CatRuleCfg>();
    }

    public class CatPropDefs
    {
        public long CatId { get; set; }
        public long[] PropDefIds { get; set; }
    }
}

namespace Autodesk.Connectivity.WebServices
{
    /// <summary> A behavior of one kind ("LifeCycle", "RevisionScheme") assigned to a category; one per kind may be the category's default. </summary>
    public class CatBhv
    {
        public long CatId { get; set; }
        public string Kind { get; set; }
        public long BhvId { get; set; }
        public bool IsDflt { get; set; }
    }

    /// <summary> An entity class's ordered category assignment rules, and whether they apply to new entities. </summary>
    public class CatRuleCfg
    {
        public string EntClassId { get; set; }
        public bool ApplyToNew { get; set; }
        public CatRule[] Rules { get; set; }
    }

    /// <summary> A rule: entities meeting all its conditions get its category. </summary>
    public class CatRule
    {
        public long Id { get; set; }
        public long CatId { get; set; }
        public string Name { get; set; }
        public string Descr { get; set; }
        public CatRuleCond[] Conds { get; set; }
    }

    /// <summary> A condition of a rule: a property, an operator by name and a value. </summary>
    public class CatRuleCond
    {
        public long PropDefId { get; set; }
        public string Oper { get; set; }
        public string Val { get; set; }
    }
}
