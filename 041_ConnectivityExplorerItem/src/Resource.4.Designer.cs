namespace Connectivity.Explorer.Item
{
    public partial class Resource
    {
        /// <summary>
        /// Looks up a localized string similar to Maximum Value.
        /// </summary>
        public static string PropertyDefinitionGrid_ColumnHeader_MaximumValue
        {
            get
            {
                return ResourceManager.GetString("PropertyDefinitionGrid_ColumnHeader_MaximumValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Minimum Value.
        /// </summary>
        public static string PropertyDefinitionGrid_ColumnHeader_MinimumValue
        {
            get
            {
                return ResourceManager.GetString("PropertyDefinitionGrid_ColumnHeader_MinimumValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Name.
        /// </summary>
        public static string PropertyDefinitionGrid_ColumnHeader_PropertyName
        {
            get
            {
                return ResourceManager.GetString("PropertyDefinitionGrid_ColumnHeader_PropertyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Value List.
        /// </summary>
        public static string PropertyManagement_DefaultConstraintSuffix
        {
            get
            {
                return ResourceManager.GetString("PropertyManagement_DefaultConstraintSuffix", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap PropertyTypeSystem_16 
        {
            get
            {
                object obj = ResourceManager.GetObject("PropertyTypeSystem_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PropertyTypeUserDefined_16 
        {
            get
            {
                object obj = ResourceManager.GetObject("PropertyTypeUserDefined_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Property Name.
        /// </summary>
        public static string PSPropertyCaptionName
        {
            get
            {
                return ResourceManager.GetString("PSPropertyCaptionName", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to There are no versions selected that are available to Purge..
        /// </summary>
        public static string PurgeItemNoPurgeableVersionsMessage
        {
            get
            {
                return ResourceManager.GetString("PurgeItemNoPurgeableVersionsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You don&apos;t have administrative rights to the selected files. Do you wish to purge selected files from {0} which you do own?.
        /// </summary>
        public static string PurgeItemNotOwnedMessage
        {
            get
            {
                return ResourceManager.GetString("PurgeItemNotOwnedMessage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Done..
        /// </summary>
        public static string purgeItemsFinalProgressLabel
        {
            get
            {
                return ResourceManager.GetString("purgeItemsFinalProgressLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item {0} from {1}. {2}% complete.
        ///Click Cancel to stop. Stopping now will cause work done to date to be rolled back..
        /// </summary>
        public static string purgeItemsProgressLabel
        {
            get
            {
                return ResourceManager.GetString("purgeItemsProgressLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to
        ///Click Cancel to stop. Stopping now will cause work done to date to be rolled back..
        /// </summary>
        public static string purgeItemsProgressLabel3
        {
            get
            {
                return ResourceManager.GetString("purgeItemsProgressLabel3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Purging items....
        /// </summary>
        public static string purgeItemsProgressTitle
        {
            get
            {
                return ResourceManager.GetString("purgeItemsProgressTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The selected versions will be purged from {0}: &quot;{1}&quot;.
        /// </summary>
        public static string PurgeItemVersionsMessage
        {
            get
            {
                return ResourceManager.GetString("PurgeItemVersionsMessage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Reference Designation - Ref Des.
        /// </summary>
        public static string RefDesDisplayName
        {
            get
            {
                return ResourceManager.GetString("RefDesDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Error canceling edit..
        /// </summary>
        public static string ReleaseLocksFailed
        {
            get
            {
                return ResourceManager.GetString("ReleaseLocksFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have made modifications to this Item Revision &lt;{0}:{1}&gt;. Are you sure you want to cancel your edits?.
        /// </summary>
        public static string ReleaseLocksMessage
        {
            get
            {
                return ResourceManager.GetString("ReleaseLocksMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Edits for this item were canceled..
        /// </summary>
        public static string ReleaseLocksSuccess
        {
            get
            {
                return ResourceManager.GetString("ReleaseLocksSuccess", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap RemoveWaterMarkItem_16 
        {
            get
            {
                object obj = ResourceManager.GetObject("RemoveWaterMarkItem_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Select File.
        /// </summary>
        public static string ReportTemplateDlg_OpenDlgTitle
        {
            get
            {
                return ResourceManager.GetString("ReportTemplateDlg_OpenDlgTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A new Item for this Engineering Change Revision already exists.
        ///The reserve cannot be completed..
        /// </summary>
        public static string ReserveOnDemandNewVersionOfItemFound
        {
            get
            {
                return ResourceManager.GetString("ReserveOnDemandNewVersionOfItemFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Cannot save changes because multiple items are locked by this change order.
        ///Please exit the change order editor and save the associated items..
        /// </summary>
        public static string RestrictedToCOMultipleItems
        {
            get
            {
                return ResourceManager.GetString("RestrictedToCOMultipleItems", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Item cannot be modified because it has been assigned to a controlling Change Order..
        /// </summary>
        public static string restrictionDialogMessage_IntransitableItems
        {
            get
            {
                return ResourceManager.GetString("restrictionDialogMessage_IntransitableItems", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Rev.
        /// </summary>
        public static string RevisionColumnName
        {
            get
            {
                return ResourceManager.GetString("RevisionColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Saving changes to Item Revision &lt;{0}:{1}&gt;.
        /// </summary>
        public static string SaveItemProgressDialogMessage
        {
            get
            {
                return ResourceManager.GetString("SaveItemProgressDialogMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Saving changes...
        /// </summary>
        public static string SaveItemProgressDialogTitle
        {
            get
            {
                return ResourceManager.GetString("SaveItemProgressDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to A column by which to sort must first be selected before reordering..
        /// </summary>
        public static string SortColumnRequiredToPerformReorderError
        {
            get
            {
                return ResourceManager.GetString("SortColumnRequiredToPerformReorderError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Unable to find item for {0} in {1}.
        /// </summary>
        public static string unableToFindItemForBomComp
        {
            get
            {
                return ResourceManager.GetString("unableToFindItemForBomComp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Cannot perform &quot;assign to&quot; action due to the {0} containing the following {1} that cannot be assigned to: {2}. One or more of these {3} is assigned to a change order.
        /// </summary>
        public static string unassignableAssignToExtInfoTextPlural
        {
            get
            {
                return ResourceManager.GetString("unassignableAssignToExtInfoTextPlural", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Cannot perform &quot;assign to&quot; action due to the {0} containing the following {1} that {2} unable to be be assigned to: {3}.
        /// </summary>
        public static string unassignableAssignToInfoTextPlural
        {
            get
            {
                return ResourceManager.GetString("unassignableAssignToInfoTextPlural", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Cannot perform &quot;assign to&quot; action due to the {0} that {1} unable to be assigned to: {2}.
        /// </summary>
        public static string unassignableAssignToInfoTextSingle
        {
            get
            {
                return ResourceManager.GetString("unassignableAssignToInfoTextSingle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to These {0} cannot be assigned.
        /// </summary>
        public static string unassignableAssignToListLabel
        {
            get
            {
                return ResourceManager.GetString("unassignableAssignToListLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Do you wish to assign the {0} that can be assigned?.
        /// </summary>
        public static string unassignableAssignToQuestion
        {
            get
            {
                return ResourceManager.GetString("unassignableAssignToQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Some of the selected {0} are unable to be assigned.
        /// </summary>
        public static string unassignableAssignToTitle
        {
            get
            {
                return ResourceManager.GetString("unassignableAssignToTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to {0} in {1}.
        /// </summary>
        public static string unassignableComponentEntityDisplay
        {
            get
            {
                return ResourceManager.GetString("unassignableComponentEntityDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to assigned to a change order.
        /// </summary>
        public static string unassignableComponentReason
        {
            get
            {
                return ResourceManager.GetString("unassignableComponentReason", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Cannot perform &quot;turn on/off as branch&quot; action due to the {0} containing the following Non-Part item{1} that cannot be assigned to: {2}. One or more of these is assigned to a change order, or do not have a Functional BOM view with R-1 BOM structure.
        /// </summary>
        public static string unassignableTurnBranchOnInfoText
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnBranchOnInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Cannot perform &quot;turn on/off as branch&quot; action due to the {0} containing the following Non-Part item{1} that cannot be assigned to: {2}. One or more of these is assigned to a change order, or do not have a Functional BOM view with R-1 BOM structure.
        /// </summary>
        public static string unassignableTurnBranchOnInfoTextPlural
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnBranchOnInfoTextPlural", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Cannot perform &quot;turn on/off as branch&quot; action due to the {0} that {1} unable to be assigned to: {2}.
        /// </summary>
        public static string unassignableTurnBranchOnInfoTextSingle
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnBranchOnInfoTextSingle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Turn on/off branch failed.
        /// </summary>
        public static string unassignableTurnBranchOnPostTitle
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnBranchOnPostTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Some of the selected {0} are unable to be assigned.
        /// </summary>
        public static string unassignableTurnBranchOnTitle
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnBranchOnTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The selected {0} cannot be assigned to because one or more of the {1} is assigned to a change order. Change orders cannot be manually assigned to that {2}.
        /// </summary>
        public static string unassignableTurnRowsOnExtInfoTextPlural
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnRowsOnExtInfoTextPlural", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The selected {0} cannot be assigned to because the {1} {2} unable to be assigned to. Change orders cannot be manually assigned to that {3}.
        /// </summary>
        public static string unassignableTurnRowsOnInfoTextPlural
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnRowsOnInfoTextPlural", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The selected {0} cannot be assigned to because the {1} is {2} unable to be assigned to. Change orders cannot be manually assigned to that {3}.
        /// </summary>
        public static string unassignableTurnRowsOnInfoTextSingle
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnRowsOnInfoTextSingle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to These {0} cannot be turned on.
        /// </summary>
        public static string unassignableTurnRowsOnListLabel
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnRowsOnListLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Do you wish to turn on the {0} that can be edited?.
        /// </summary>
        public static string unassignableTurnRowsOnQuestion
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnRowsOnQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Some of the selected {0} are unable to be assigned.
        /// </summary>
        public static string unassignableTurnRowsOnTitle
        {
            get
            {
                return ResourceManager.GetString("unassignableTurnRowsOnTitle", resourceCulture);
            }
        }

        public static string UsePropertyMapping
        {
            get
            {
                return ResourceManager.GetString("UsePropertyMapping", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Vault.
        /// </summary>
        public static string VaultDisplayNameCaption
        {
            get
            {
                return ResourceManager.GetString("VaultDisplayNameCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Ver.
        /// </summary>
        public static string VersionColumnName
        {
            get
            {
                return ResourceManager.GetString("VersionColumnName", resourceCulture);
            }
        }
    }
}
