/*
 * Declares text formatting for family-search conditions, facet sets and facet values, with one
 * overload each.
 */
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;



namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    public interface IFamilySearchUIHelper
    {
        string GetDisplayText(FSSearchCondition searchCondition);
        string GetDisplayText(FSFacetSet facetSet);
        string GetDisplayText(FSFacetValue facetValue);
    }
}
