// Stand-in for the document server's property compliance (Autodesk.Connectivity.WebServices.PropertyService):
// a file version's values (system and user properties) checked against the constraints that the
// store holds for its category.
using System;
using System.Globalization;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class PropertyService
    {
        /// <summary>One failure per file version asked for whose values break a constraint of its category, naming those properties.</summary>
        public PropCompFail[] GetPropertyComplianceFailuresByEntityIds(string entityClassId, long[] entityIds, bool filterPending)
        {
            return Read((d, u) => d.Files.Where(f => entityIds.Contains(f.Id) && f.Cat != null)
                .Select(f => new PropCompFail
                {
                    EntityId = f.Id,
                    PropDefIds = d.PropConstrs.Where(c => c.CatId == f.Cat.CatId && !Meets(c, ValueOf(d, f, c.PropDefId))).Select(c => c.PropDefId).Distinct().ToArray(),
                })
                .Where(p => p.PropDefIds.Length > 0).ToArray());
        }

        private static object ValueOf(Store.StoreData d, File file, long propDefId)
        {
            PropInst system = SystemProperties.Value(d, file, propDefId);
            return system != null ? system.Val : d.FilePropValues.Where(v => v.EntityId == file.Id && v.PropDefId == propDefId).Select(v => v.Val).FirstOrDefault();
        }

        /// <summary>Whether the value meets the constraint; an empty value meets every constraint but a required value.</summary>
        private static bool Meets(PropConstr constraint, object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            if (constraint.Typ == PropConstrTyp.ValueRequired)
                return text.Length > 0;
            if (text.Length == 0)
                return true;
            switch (constraint.Typ)
            {
                case PropConstrTyp.MinimumLength: return text.Length >= int.Parse(constraint.Val, CultureInfo.InvariantCulture);
                case PropConstrTyp.MaximumLength: return text.Length <= int.Parse(constraint.Val, CultureInfo.InvariantCulture);
                case PropConstrTyp.MinimumValue: return Convert.ToDouble(value, CultureInfo.InvariantCulture) >= double.Parse(constraint.Val, CultureInfo.InvariantCulture);
                case PropConstrTyp.MaximumValue: return Convert.ToDouble(value, CultureInfo.InvariantCulture) <= double.Parse(constraint.Val, CultureInfo.InvariantCulture);
                case PropConstrTyp.MinimumDate: return Convert.ToDateTime(value, CultureInfo.InvariantCulture) >= DateTime.Parse(constraint.Val, CultureInfo.InvariantCulture);
                default: return Convert.ToDateTime(value, CultureInfo.InvariantCulture) <= DateTime.Parse(constraint.Val, CultureInfo.InvariantCulture);
            }
        }
    }
}
