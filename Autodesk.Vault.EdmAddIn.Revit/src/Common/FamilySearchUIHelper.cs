/*
 * Builds display strings for family search conditions, facet sets and facet values from resource
 * format strings. The condition overload asks the search helper which kind of condition it has and
 * formats the condition's value to suit that kind.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Services.Document;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using RevitCommonUtilsObjects = Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    [ActiveClassAttribute(typeof(IFamilySearchUIHelper))]

    public class FamilySearchUIHelper : IFamilySearchUIHelper
    {
        private IFamilySearchHelper _familySearchHelper;
        private IVaultFile _vaultFile;
        public FamilySearchUIHelper(IFamilySearchHelper familySearchHelper
                                    , IVaultFile vaultFile)
        {
            _familySearchHelper = familySearchHelper;
            _vaultFile = vaultFile;
        }

        public string GetDisplayText(RevitCommonUtilsObjects.FSSearchCondition searchCondition)
        {
            // The tests run in order: text, then file, then facet. A condition matching none gets
            // an empty string.
            if (_familySearchHelper.IsSearchTextSearchCondition(searchCondition))
            {
                return (string)searchCondition.Value;
            }
            else if (_familySearchHelper.IsFileSearchCondition(searchCondition))
            {
                // For a file condition, Value holds a vault file id. An unknown id shows the facet
                // text with an empty name.
                File file = _vaultFile.GetFileById((long)searchCondition.Value);
                return string.Format(Resources.Resources.FileFacetText, file == null ? string.Empty : file.Name);
            }
            else if (_familySearchHelper.IsFacetSearchCondition(searchCondition))
            {
                // The root field shows the helper's RootFieldDisplayName instead of the property's
                // own name. The ids are matched with string.Compare, so case must agree.
                return string.Format(Resources.Resources.FacetDisplayText, string.Compare(searchCondition.PropDef.Id, _familySearchHelper.RootFieldID) == 0 ? _familySearchHelper.RootFieldDisplayName : searchCondition.PropDef.DisplayName, searchCondition.Value);
            }
            else
            {
                return string.Empty;
            }
        }

        public string GetDisplayText(RevitCommonUtilsObjects.FSFacetSet facetSet)
        {
            // The count is the number of facet values in the set, not a total of their hits.
            return string.Format(Resources.Resources.FileElementHitCountText, facetSet.PropDef.DisplayName, facetSet.FacetValueArray.Count().ToString());
        }

        public string GetDisplayText(RevitCommonUtilsObjects.FSFacetValue facetValue)
        {
            return string.Format(Resources.Resources.FileElementHitCountText, facetValue.Value, facetValue.HitCount);
        }
    }
}
