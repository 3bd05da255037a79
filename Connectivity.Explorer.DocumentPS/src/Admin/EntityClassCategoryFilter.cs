/*
 * Wraps a Vault entity class so it shows as a category-filter label, using a default resource
 * format or a caller-supplied one.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Explorer.DocumentPS.Admin;

internal class EntityClassCategoryFilter
{
    private string m_formatString = Resource.EntityClassCategoriesFilter;

    /// <summary>
    /// The chained constructor stores the class first, then the caller's format replaces the
    /// default.
    /// </summary>
    public EntityClassCategoryFilter(EntityClass eclass, string formatStr) : this(eclass)
    {
        m_formatString = formatStr;
    }

    public EntityClassCategoryFilter(EntityClass eclass)
    {
        EntityClass = eclass;
    }

    public EntityClass EntityClass { get; private set; }

    public override string ToString()
    {
        // The display name is the only argument, so the format can use only the {0} placeholder.
        return string.Format(m_formatString, EntityClass.DisplayName);
    }

    public override bool Equals(object obj)
    {
        return EntityClass.Equals(obj);
    }

    public override int GetHashCode()
    {
        return EntityClass.GetHashCode();
    }
}
