/*
 * Collects the distinct target ids of a link sequence, optionally limited to one target entity
 * class; a null sequence gives an empty set, and a null or empty filter keeps every link.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch
{
    static class LinkExtensionMethods
    {
        public static IEnumerable<long> GetUniqueTargetIds(this IEnumerable<Link> links, string entityClassFilter)
        {
            HashSet<long> entityIds = new HashSet<long>();
            if (links != null)
            {
                foreach (var link in links)
                {
                    if (string.IsNullOrEmpty(entityClassFilter) || link.TargetEntityClassId.Equals(entityClassFilter))
                    {
                        entityIds.Add(link.TargetId);
                    }
                }
            }
            return entityIds;
        }
    }
}
