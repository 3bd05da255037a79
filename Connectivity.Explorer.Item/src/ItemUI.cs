using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Windows;
using System.Windows.Forms;
using System.Collections.Generic;
using Connectivity.Request.Runtime;
using Connectivity.Common.Windows;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Explorer.Foundation;
using DevExpress.XtraEditors.Controls;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Forms;
using DevExpress.XtraEditors.Repository;
using ItemRevision = Connectivity.Services.Item.ItemRevision;

namespace Connectivity.Explorer.Item
{
    public class ItemUI
    {
        #region General Methods

        /// <summary>
        /// Returns an empty string when the category is not found, has no name, or the request
        /// fails. A failure also shows an error to the user.
        /// </summary>
        public static string ItemCategoryName(long categoryId)
        {
            EntityCategory entityCategory = null; ;

            try
            {
                // All item categories are fetched on every call, with no caching here.
                GetAvailableCategories repAv = new GetAvailableCategories(ConnectionManager.Instance.Connection, "ITEM");
                RequestRuntimeManager.Instance.RequestExecutor.Execute(repAv);
                entityCategory = repAv.Result.Find(c => c.ID == categoryId);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }

            if ((entityCategory != null) && (entityCategory.Name != null))
                return entityCategory.Name;
            else
                return string.Empty;
        }

        public static string ItemCategoryName(ItemRevision itemRevision)
        {
            return ItemCategoryName(itemRevision.CategoryId);
        }

        #endregion

        #region  Lifecycle

        /// <summary>
        /// Passing true forces the cache to be rebuilt; the other lifecycle helpers reuse whatever
        /// instance already exists.
        /// </summary>
        public static void RefreshLifecycleCache()
        {
            LifecycleCache.GetInstance(true);
        }

        public static string LifecycleStateName(long stateId)
        {
            return LifecycleCache.GetInstance().LifecycleStateName(stateId);
        }

        public static string LifecycleStateName(ItemRevision itemRevision)
        {
            // Items without lifecycle info give an empty string instead of a state lookup.
            if (itemRevision.LifecycleInfo != null)
                return ItemUI.LifecycleStateName(itemRevision.LifecycleInfo.StateId);
            else
                return string.Empty;
        }

        public static List<LifecycleState> LifecycleStates()
        {
            return LifecycleCache.GetInstance().LifecycleStates();
        }

        public static string LifecycleDefName(long defId)
        {
            return LifecycleCache.GetInstance().LifecycleDefName(defId);
        }

        public static string LifecycleDefName(ItemRevision itemRevision)
        {
            if (itemRevision.LifecycleInfo != null)
                return LifecycleDefName(itemRevision.LifecycleInfo.DefinitionId);
            else
                return string.Empty;
        }

        public static List<LifecycleDefinition> LifecycleDefinitions()
        {
            return LifecycleCache.GetInstance().LifecycleDefinitions();
        }

        #endregion
        
        #region Misc

        public static string ItemIsProduct(bool bIsProduct)
        {
            if (bIsProduct)
                return Resource.IDS_YES;
            else
                return Resource.IDS_NO;
        }

        public static bool ItemIsProductBool(string isProduct)
        {
            // This is an exact, case-sensitive match against the localized Yes text. A null
            // argument throws.
            if (isProduct.CompareTo(Resource.IDS_YES) == 0)
                return true;
            else
                return false;
        }

        public static string GetDisplayValue(object value, PropertyDefinition.EDataType datatype)
        {
            // Any conversion failure, such as a non-date value for a Timestamp, is swallowed and
            // yields an empty string.
            try
            {
                if (value != null)
                {
                    string strDisplayValue = string.Empty;

                    switch (datatype)
                    {
                        case PropertyDefinition.EDataType.Boolean:
                            bool isTrue = Convert.ToBoolean(value);
                            strDisplayValue = isTrue ? Resource.IDS_YES : Resource.IDS_NO;
                            break;

                        case PropertyDefinition.EDataType.Timestamp:
                            // The short date pattern of the current culture is used, so the time
                            // part is dropped.
                            strDisplayValue = Convert.ToDateTime(value).ToString("d", CultureInfo.CurrentCulture);
                            break;

                        default:
                            strDisplayValue = value.ToString();
                            break;
                    }

                    return strDisplayValue;
                }
                else
                    return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion

        #region Item Version Manipulation

        /// <summary>
        /// When an item is in an edit state, it has no 'display' version numbers assigned...because it has never been
        /// committed..In order for us to easily filter rows etc, we need to give it one to grab from.  When an item is in
        /// a edit mode, it will have a value of zero for its version number and an id of iterationid one less for its
        /// previous iteration id.
        /// </summary>
        /// <param name="allItemRevs"></param>
        private static void AssignUncommittedItemRevisionDisplayVersionNumber(List<ItemRevision> allItemRevs)
        {
            // Only the first revision with VersionNumber 0 is treated as the edit in progress; any
            // others are left untouched.
            var currentEditedRev = allItemRevs.FirstOrDefault(x => x.VersionNumber == 0);

            if (currentEditedRev != null)
            {
                // A TipCommittedIterationId of zero means nothing has been committed yet, so the
                // edit is shown as version 1.
                if (currentEditedRev.TipCommittedIterationId != 0)
                {
                    var tipCommittedItemRev = allItemRevs.Find(x => x.EntityIterationId == currentEditedRev.TipCommittedIterationId);

                    // If the tip iteration is not in the list, DisplayVersionNumber is left
                    // unchanged rather than guessed. For example, a tip at version 3 gives the
                    // edit a display version of 4.
                    if (tipCommittedItemRev != null)
                    {
                        currentEditedRev.DisplayVersionNumber = tipCommittedItemRev.VersionNumber + 1;
                    }
                }
                else
                {
                    currentEditedRev.DisplayVersionNumber = 1;
                }
            }
        }

        // We want to filter the item rev list for any item that has the same revision and select the
        // latest revision as the candidate for the list to return.  Note that some Consumables have revisions
        // and do not get superceeded by later revisions with the same name.  In that situation, we want to
        // return those rows.
        public static List<ItemRevision> GetItemRevisionHistoryByItemMasterId(long masterId, bool allConsumables, out ItemRevision latestRev)
        {
            // The display version for the uncommitted row is assigned here and again inside the
            // filter; the second pass writes the same value.
            var itemRevisionHistory = GetAllItemRevisionsByItemMasterId(masterId);
            return FilterAllItemVersionsListToRevisionItemList(itemRevisionHistory, allConsumables, out latestRev);
        }

        public static List<ItemRevision> FilterAllItemVersionsListToRevisionItemList(List<ItemRevision> allItemRevHistory, bool allConsumables, out ItemRevision latestRev)
        {
            latestRev = null; 

            var filteredList = new List<ItemRevision>();
            var itemRevHistoryDictionary = new Dictionary<string, ItemRevision>();

            // Set any uncommitted entity revision to have a 'display version' of the next sequential item.  So if you create
            // a new revision of a committed item rev with version 3, your uncommitted item will default to version 4.
            AssignUncommittedItemRevisionDisplayVersionNumber(allItemRevHistory); 

            foreach (var curItemRev in allItemRevHistory)
            {
                // An uncommitted revision (VersionNumber 0) always becomes latestRev, and once it
                // is chosen no committed revision replaces it, because the last test requires
                // latestRev.VersionNumber to be nonzero. Otherwise the highest committed version
                // wins.
                if ((latestRev == null) || (curItemRev.VersionNumber == 0) || (latestRev.VersionNumber != 0 && curItemRev.VersionNumber > latestRev.VersionNumber))
                {
                    latestRev = curItemRev;
                }

                // Uncommitted revisions still count toward latestRev above but are kept out of
                // both the dictionary and the consumable list.
                if (curItemRev.VersionNumber != 0) // Un-committed revisons are never considered for the list
                {
                    // With allConsumables, every committed consumable revision goes straight into
                    // the result, even when several share a revision label. The dictionary pass
                    // below is still run for them, but the final loop skips consumables so they
                    // are not added twice.
                    if (allConsumables && curItemRev.LifecycleInfo != null && curItemRev.LifecycleInfo.IsConsumable)
                        filteredList.Add(curItemRev);

                    // The dictionary is keyed by revision label, so exactly one row per label
                    // survives into the non-consumable result.
                    if (itemRevHistoryDictionary.ContainsKey(curItemRev.Revision))
                    {
                        var existingItemRev = itemRevHistoryDictionary[curItemRev.Revision];

                        // A consumable already held for a label is only displaced by another
                        // consumable with a higher version; a non-consumable arriving later never
                        // replaces it.
                        if (existingItemRev.LifecycleInfo != null && existingItemRev.LifecycleInfo.IsConsumable)
                        {
                            // If we have a consumable, only replace it if our incoming item rev is also consumable and has a later version 
                            // For example, if our collection has revA1 as consumable, we never want to replace it with revA2a...revA has to 
                            // be last, otherwise we are replacing until version B1.  Also, if our collection has revA1 and our new version is 
                            // also revA1 but it is not a consumable, don't replace.
                            if (curItemRev.LifecycleInfo != null && curItemRev.LifecycleInfo.IsConsumable)
                            {
                                if (curItemRev.VersionNumber > existingItemRev.VersionNumber)
                                {
                                    itemRevHistoryDictionary[curItemRev.Revision] = curItemRev;
                                }
                            }
                        }
                        else if (curItemRev.LifecycleInfo != null && curItemRev.LifecycleInfo.IsConsumable)
                        {
                            // if we have an existing item rev that is not a consumable, and our new version is,
                            // replace it...
                            itemRevHistoryDictionary[curItemRev.Revision] = curItemRev;
                        }
                        else if (curItemRev.VersionNumber > existingItemRev.VersionNumber)
                        {
                            // neither existing nor current is a consumable, so take the higher version number
                            itemRevHistoryDictionary[curItemRev.Revision] = curItemRev;
                        }
                    }
                    else
                    {
                        // otherwise, we don't have an existing rev, so simply add 
                        itemRevHistoryDictionary[curItemRev.Revision] = curItemRev;
                    }
                }
            }

            // Now add all the 'consumables' to the result collection that were not in our result collection...
            if (allConsumables)
            {
                // Only non-consumable winners are taken from the dictionary here, since
                // consumables were already added during the main loop.
                foreach (var itemRev in itemRevHistoryDictionary)
                {
                    if (itemRev.Value.LifecycleInfo == null || !itemRev.Value.LifecycleInfo.IsConsumable)
                        filteredList.Add(itemRev.Value);
                }
                // Both branches sort by VersionNumber descending, so the newest committed revision
                // comes first.
                return filteredList.OrderByDescending(x => x.VersionNumber).ToList();
            }
            else
            {
                return itemRevHistoryDictionary.Values.ToList().OrderByDescending(x => x.VersionNumber).ToList();
            }
        }

        // Return a list of item revisions that have or had the given master id sorted by version.
        public static List<ItemRevision> GetAllItemRevisionsByItemMasterId(long masterId)
        {
            var revHistory = ItemServices.Instance.GetAllItemsByItemMasterId(ConnectionManager.Instance.Connection, masterId);
            // Display numbers are assigned before sorting; the uncommitted row, with VersionNumber
            // 0, sorts to the end.
            AssignUncommittedItemRevisionDisplayVersionNumber(revHistory);
            return revHistory.OrderByDescending(x => x.VersionNumber).ToList();
        }

        #endregion
        public static string ConstraintDisplay(PropertyConstraint constraint)
        {
            string strReturn = string.Empty;

            object constrValue = constraint.ConstraintValue;
            // A constraint with no value shows no text, even for types such as ValueRequired whose
            // message does not use the value.
            if (constrValue == null)
                return strReturn;
            // The value is upper-cased so it compares case-insensitively against the enum names.
            // An unmatched case value leaves the result empty.
            string constrBeginsWith = constrValue.ToString().ToUpper();

            switch (constraint.ConstraintType)
            {
                case PropertyConstraintType.MinimumLength:
                    strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_MINLENGTH, constraint.ConstraintValue.ToString());
                    break;
                case PropertyConstraintType.MaximumLength:
                    strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_MAXLENGTH, constraint.ConstraintValue.ToString());
                    break;
                case PropertyConstraintType.CaseSensitivity:
                    if (constrBeginsWith == CaseSensitivityConstraint.CaseSensitivity.UPPER.ToString())
                        strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_CASE, Resource.IDS_ITEM_CONSTRAINT_UPPERCASE);
                    else if (constrBeginsWith == CaseSensitivityConstraint.CaseSensitivity.LOWER.ToString()) 
                        strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_CASE, Resource.IDS_ITEM_CONSTRAINT_LOWERCASE);
                    else if (constrBeginsWith == CaseSensitivityConstraint.CaseSensitivity.SENTENCE.ToString())
                        strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_CASE, Resource.IDS_ITEM_CONSTRAINT_SENTENCECASE);
                    else if (constrBeginsWith == CaseSensitivityConstraint.CaseSensitivity.NAME.ToString())
                        strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_CASE, Resource.IDS_ITEM_CONSTRAINT_NAMECASE);
                    break;
                case PropertyConstraintType.MinimumValue:
                    strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_MINVALUE, constraint.ConstraintValue.ToString());
                    break;
                case PropertyConstraintType.MaximumValue:
                    strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_MAXVALUE, constraint.ConstraintValue.ToString());
                    break;
                case PropertyConstraintType.MinimumDate:
                    strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_MINDATE, constraint.ConstraintValue.ToString());
                    break;
                case PropertyConstraintType.MaximumDate:
                    strReturn = string.Format(Resource.IDS_CONSTRAINT_RESTRICTION_MAXDATE, constraint.ConstraintValue.ToString());
                    break;
                case PropertyConstraintType.ValueRequired:
                    strReturn = Resource.IDS_CONSTRAINT_VALUE_REQUIRED;
                    break;
                case PropertyConstraintType.ListOfValues:
                    strReturn = Resource.IDS_CONSTRAINT_RESTRICTION_LISTOFVALUES;
                    break;
            }

            return strReturn;
        }

        /// <summary>
        /// Determine if a given property is editable as defined by the item property configuration
        /// </summary>
        /// <param name="providerSysName">
        /// The system name of the cfg providing the property.  At the time of this function's creation, this
        /// is 'ItemPropConfig' for rows returned from the property grid.  For new items,
        /// it should be 'NULL'.
        /// </param>
        /// <param name="propDef">The property id of the property in question</param>
        /// <returns></returns>
        public static bool IsPropertyEditable(string providerSysName, PropertyDefinition propDef)
        {
            // A missing provider name is treated as a new item, and the property is always
            // editable.
            if (string.IsNullOrEmpty(providerSysName))
                return true;

            IsPropertyInstanceEditable ipie = new IsPropertyInstanceEditable(ConnectionManager.Instance.Connection,
                "ITEM", providerSysName, propDef);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(ipie);
            return ipie.Result;
        }

        #region Revision Validation

        public static bool IsValidRevision(ItemRevisionExplorerObject itemRev, ItemDataMgr itemDataMgr, out string errText)
        {
            ItemPropertyMgr propMgr = itemDataMgr.PropertyManager as ItemPropertyMgr;
            var category = FoundationRequestWrapper.GetCategoryFromId(itemRev.ItemRevision.CategoryId);
            // Each violation message is indented under its property heading by a newline followed
            // by three spaces.
            var NewLine = Environment.NewLine + @"   "; // message format
            bool bIsValid = true;
            object newPropVal = null;
            errText = string.Empty;

            // Get properties from the items
            var itemPropList = propMgr.GetUDPs(itemRev.ItemRevision.EntityIterationId).GetPropertyItemList() as List<PropertyItem>;

            // Are there any uncommitted values for property changes in progress?
            PropertyDefinition itypePropDef = itemRev.PropertyProvider.GetPropertyDefinition("Title(Item,CO)");
            // Pending edits to Title and Description are appended as extra entries, so they are
            // validated in addition to any stored values for those properties.
            if (itemDataMgr.TryGetUncommittedPropValueChange(itemRev.ItemRevision, itypePropDef, out newPropVal))
                itemPropList.Add(new PropertyItem(itemRev.ItemRevision.IterationID, itypePropDef, newPropVal));

            itypePropDef = itemRev.PropertyProvider.GetPropertyDefinition("Description(Item,CO)");
            if (itemDataMgr.TryGetUncommittedPropValueChange(itemRev.ItemRevision, itypePropDef, out newPropVal))
                itemPropList.Add(new PropertyItem(itemRev.ItemRevision.IterationID, itypePropDef, newPropVal));

            StringBuilder strBldErrMsg = new StringBuilder();

            // Check if property values are valid
            foreach (var propVal in itemPropList)
            {
                var pd = FoundationRequestWrapper.GetPropertyDefinitionFromId("ITEM", propVal.PropertyDefinitionID);

                // Properties whose definition cannot be resolved are skipped silently.
                if (pd != null)
                {
                    PropertyDefinition propDef = pd as PropertyDefinition;

                    StringBuilder strBldInnerMsg = new StringBuilder();
                    bool bContainsError = false;

                    // Each property is checked with its own server request against the item's
                    // category.
                    TestForConstraintViolation TestForConstraint = new TestForConstraintViolation(propDef, category, propVal.Value, false);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(TestForConstraint);

                    if (!TestForConstraint.Result.Result)
                    {
                        bContainsError = true;
                        strBldInnerMsg.Append(NewLine + TestForConstraint.Result.RestrictionMessage);
                    }

                    if (bContainsError)
                    {
                        // The display name comes from the revision's property provider, not from
                        // the definition fetched above.
                        PropertyDefinition missingProp = itemRev.PropertyProvider.GetPropertyDefinition(propVal.PropertyDefinitionID);
                        var errStrInner = string.Format(Resource.IDS_ITEM_NOT_COMPLIANCE_POLICY, missingProp.DisplayName);

                        // Any failing property makes the whole revision invalid. All failures are
                        // collected, so errText lists every one of them.
                        if (strBldErrMsg.Length > 0)
                            strBldErrMsg.Append(Environment.NewLine); // Only new line in between 2 error message (first error message doesn't start with new line.)

                        strBldErrMsg.Append(errStrInner);
                        strBldErrMsg.Append(strBldInnerMsg.ToString());
                        bIsValid = false;
                    }
                }
            }
            
            errText = strBldErrMsg.ToString();
            return bIsValid;
        }

        #endregion
    }
}
