using System.Linq;
using System.Runtime.Serialization;
using Autodesk.Connectivity.WebServices;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects
{
    // The family search's own view of the server's file-element search: property definitions,
    // facet sets and values, categories, found family types and the search conditions and clause
    // built from them.

    /// <summary> A searchable property of a family type: the display name, the server's field id and its data type. </summary>
    [DataContract]
    public class FSPropertyDef
    {
        public FSPropertyDef(string displayName, string id, FileElementDataType dataType, bool isSearchable, bool isSystem)
        {
            DisplayName = displayName;
            Id = id;
            DataType = dataType;
            IsSearchable = isSearchable;
            IsSystem = isSystem;
        }

        public FSPropertyDef(FileElementPropDef propDef)
            : this(propDef.DispName, propDef.Id, propDef.Typ, true, false)
        {
        }

        [DataMember] public string DisplayName { get; private set; }
        [DataMember] public string Id { get; private set; }
        [DataMember] public FileElementDataType DataType { get; private set; }
        [DataMember] public bool IsSearchable { get; private set; }
        [DataMember] public bool IsSystem { get; private set; }
    }

    /// <summary> One value of a facet and how many family types carry it. </summary>
    public class FSFacetValue
    {
        public FSFacetValue(object value, long hitCount)
        {
            Value = value;
            HitCount = hitCount;
        }

        public object Value { get; private set; }
        public long HitCount { get; private set; }
    }

    /// <summary> The values one property takes among the found family types. </summary>
    public class FSFacetSet
    {
        public FSFacetSet(FSFacetValue[] facetValueArray, FSPropertyDef propDef)
        {
            FacetValueArray = facetValueArray ?? new FSFacetValue[0];
            PropDef = propDef;
        }

        public FSFacetSet(FacetSet facetSet)
            : this((facetSet.FacetArray ?? new Facet[0]).Select(f => new FSFacetValue(f.Val, f.Cnt)).ToArray(), new FSPropertyDef(facetSet.PropDef))
        {
        }

        public FSFacetValue[] FacetValueArray { get; private set; }
        public FSPropertyDef PropDef { get; private set; }
    }

    /// <summary> A family category: one value of the root field. </summary>
    public class FSCategory
    {
        public FSCategory(FSPropertyDef propDef)
        {
            PropDef = propDef;
        }

        public FSPropertyDef PropDef { get; private set; }

        public string DisplayName
        {
            get { return PropDef.DisplayName; }
        }
    }

    /// <summary> A found family type and the vault path of the family file that holds it. </summary>
    public class FSFamilyType
    {
        public FSFamilyType(string familyTypeName, string familyFileVaultPath)
        {
            FamilyTypeName = familyTypeName;
            FamilyFileVaultPath = familyFileVaultPath;
        }

        public string FamilyTypeName { get; private set; }
        public string FamilyFileVaultPath { get; private set; }

        /// <summary> Where the family file was downloaded to; set once it is. </summary>
        public string FamilyFileLocalPath { get; set; }
    }

    /// <summary> One condition of a family search: a property compared with a value. </summary>
    [DataContract]
    public class FSSearchCondition
    {
        public FSSearchCondition(object value, FSPropertyDef propDef, SearchOperator searchOperator)
        {
            Value = value;
            PropDef = propDef;
            Operator = searchOperator;
        }

        [DataMember] public object Value { get; private set; }
        [DataMember] public FSPropertyDef PropDef { get; private set; }
        [DataMember] public SearchOperator Operator { get; private set; }
    }

    /// <summary> The conditions of a family search and how they combine, and the server's clause for them. </summary>
    public class FSSearchClause
    {
        public FSSearchClause()
            : this(new FSSearchCondition[0], SearchRule.Must)
        {
        }

        public FSSearchClause(FSSearchCondition[] condArray, SearchRule rule)
        {
            CondArray = condArray;
            Rule = rule;
        }

        public FSSearchCondition[] CondArray { get; private set; }
        public SearchRule Rule { get; private set; }

        public FESearchClause FESearchClause
        {
            get
            {
                return new FESearchClause
                {
                    SrchRule = Rule,
                    CondArray = (CondArray ?? new FSSearchCondition[0])
                        .Select(c => new FESearchCond { PropDefId = c.PropDef.Id, SrchOper = c.Operator, Val = c.Value == null ? null : c.Value.ToString() })
                        .ToArray()
                };
            }
        }
    }
}

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects
{
    /// <summary> A family search kept under a name: its conditions. </summary>
    [DataContract]
    public class FSSavedSearch
    {
        public FSSavedSearch(string searchName, System.Collections.Generic.List<FSSearchCondition> searchConditions)
        {
            SearchName = searchName;
            SearchConditions = searchConditions;
        }

        [DataMember] public string SearchName { get; set; }

        [DataMember] public System.Collections.Generic.List<FSSearchCondition> SearchConditions { get; private set; }

        /// <summary> The conditions as the manage dialog lists them: "property: value" (the value alone for the search text), joined by "; ". </summary>
        public string DisplayableSearchConditions
        {
            get
            {
                return string.Join("; ", (SearchConditions ?? new System.Collections.Generic.List<FSSearchCondition>()).Select(c =>
                    c.PropDef == null || string.IsNullOrEmpty(c.PropDef.DisplayName) ? c.Value + string.Empty : c.PropDef.DisplayName + ": " + c.Value));
            }
        }

        /// <summary> Saved searches are told apart by their names, which are unique (case ignored): the manage dialog hands back copies. </summary>
        public override bool Equals(object obj)
        {
            var other = obj as FSSavedSearch;
            return other != null && string.Equals(SearchName, other.SearchName, System.StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return System.StringComparer.OrdinalIgnoreCase.GetHashCode(SearchName ?? string.Empty);
        }
    }
}
