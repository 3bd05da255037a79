/*
 * Computes the difference between an original and an updated collection so a caller learns what
 * was added and what was removed. Two static methods each make two passes: one collects updated
 * entries absent from the original, the other collects original entries absent from the updated
 * list. Both use nested linear scans, so cost grows with the product of the two list sizes.
 * Neither method keeps state or modifies its inputs.
 */
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;


namespace Connectivity.Explorer.ChangeOrderFW
{
    public class COChangeParser
    {

        /// <summary>
        /// Example: origin [1,2,3] and updated [2,3,4] give addItemIds [4] and deleteItemIds [1]; a
        /// null list throws when its Count is read.
        /// </summary>
        public static void GetUpdateIds(List<long> originIds, List<long>  updatedIds, out List<long> addItemIds, out List<long> deleteItemIds)
        {

            List<long> newAddIds = new List<long>();
            List<long> newDelIds = new List<long>();
            bool found = false;
            for (int i=0; i<updatedIds.Count; i++)
            {
                long upId = updatedIds[i];
                // Reset for each outer item so a match found for an earlier id does not carry
                // over.
                found = false;
                for (int j=0; j<originIds.Count; j++)
                {
                    long orgId = originIds[j];
                    if (upId == orgId)
                    {
                        found = true;
                        break;
                    }
                }
                // Duplicates are not collapsed: an unmatched id listed twice in updatedIds is
                // added twice.
                if (!found)
                {
                    newAddIds.Add(upId);
                }
            }

            // Second pass mirrors the first with the lists swapped, yielding ids present only in
            // the original.
            for (int i = 0; i < originIds.Count; i++)
            {
                long orgiginId = originIds[i];
                found = false;
                for (int j = 0; j < updatedIds.Count; j++)
                {
                    long updateId = updatedIds[j];
                    if (updateId == orgiginId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    newDelIds.Add(orgiginId);
                }
            }
            addItemIds = newAddIds;
            deleteItemIds = newDelIds;

        }

        /// <summary>
        /// Matches properties by PropertyDefinitionID only, so items with equal ids but different
        /// values count as unchanged unless dirty is set.
        /// </summary>
        public static void GetUpdateProps(List<PropertyItem> originProps, List<PropertyItem> updatedProps, bool dirty, out List<PropertyItem> addProps, out List<long> deletePropIds)
        {

            List<PropertyItem> newAddProps = new List<PropertyItem>();
            List<long> newDelPropIds = new List<long>();
            bool found = false;
            for (int i = 0; i < updatedProps.Count; i++)
            {
                PropertyItem upProp = updatedProps[i];
                long upPropId = upProp.PropertyDefinitionID;
                found = false;
                for (int j = 0; j < originProps.Count; j++)
                {
                    PropertyItem orgprop = originProps[j];
                    long orgPropId = orgprop.PropertyDefinitionID;
                    if (upPropId == orgPropId)
                    {
                        found = true;
                        break;
                    }
                }
                // When dirty is true, every updated property is returned as an add, including ones
                // that also exist in the original.
                if (!found || dirty)
                {
                    newAddProps.Add(upProp);
                }
            }

            for (int i = 0; i < originProps.Count; i++)
            {
                PropertyItem orgProp = originProps[i];
                long orgPropId = orgProp.PropertyDefinitionID;
                found = false;
                for (int j = 0; j < updatedProps.Count; j++)
                {
                    PropertyItem updateProp = updatedProps[j];
                    long updatePropId = updateProp.PropertyDefinitionID;
                    if (updatePropId == orgPropId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // Deletions report just the definition id rather than the whole PropertyItem.
                    newDelPropIds.Add(orgProp.PropertyDefinitionID);
                }
            }
            addProps = newAddProps;
            deletePropIds = newDelPropIds;

        }

    }
}
