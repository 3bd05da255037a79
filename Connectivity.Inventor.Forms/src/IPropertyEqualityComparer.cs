/*
 * Treats two properties as equal when their Ids match, whatever their display names, so sets and
 * lookups deduplicate by Id.
 */
using System.Collections.Generic;
using Connectivity.Inventor.Forms.Presentation;

namespace Connectivity.Inventor.Forms
{
    public class IPropertyEqualityComparer : IEqualityComparer<IProperty>
    {
        public bool Equals(IProperty x, IProperty y) => x.Id.Equals(y.Id);

        public int GetHashCode(IProperty obj) => obj.Id.GetHashCode();
    }
}
