/*
 * Static helpers that fetch item data over the shared ConnectionManager connection. Some call
 * ItemServices directly, and others build a request object, run it through RequestRuntimeManager's
 * executor and then read its Result. Several list results are copied out of dictionaries, and
 * GetTipItemRevisions replaces a null reply with an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Requests.Revisions;
using Connectivity.Request.Runtime;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Package.ImportExport.Server
{
    /// <summary>
    /// This class is to get item information from server
    /// </summary>
    public class Items
    {
        /// <summary>
        /// Retrieves all the items
        /// </summary>
        public static List<ItemRevision> GetTipItemRevisions()
        {
            //Request to get all tip revisions
            var itemsArray = ItemServices.Instance.GetTipItemRevisions(ConnectionManager.Instance.Connection);
            // A null reply becomes an empty list, so callers can iterate the result without
            // checking for null.
            if (itemsArray == null)
            {
                return new List<ItemRevision>();
            }
            return itemsArray;
        }

        public static ItemRevision GetTipItemRevision(ItemRevision itemRevision)
        {
            // Only MasterId is passed on, so any revision of the same master gives the same
            // result; a null itemRevision throws here.
            return GetTipItemRevision(itemRevision.MasterId);
        }

        public static ItemRevision GetTipItemRevision(long masterID)
        {
            return ItemServices.Instance.GetTipItemRevision(ConnectionManager.Instance.Connection, masterID, true);
        }

        /// <summary>
        /// Retrieves all property definitions
        /// </summary>
        /// <param name="eclassName">The eclass name which property defintion are retrieved.</param>
        /// <returns></returns>
        public static List<PropertyDefinition> GetAllPropertyDefinitions(string eclassName)
        {
            var allPropertyDefinitions = new List<PropertyDefinition>();
            var propertyDefinitionsDictionary = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, eclassName);
            // Execute runs the request, and its Result dictionary is read right after; only the
            // values are copied into a new list, so the keys are dropped.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(propertyDefinitionsDictionary);
            foreach (var pd in propertyDefinitionsDictionary.Result.Values)
            {
                allPropertyDefinitions.Add(pd);
            }
            return allPropertyDefinitions;
        }

        public static RevisionInfo GetAllRevisionSchemes()
        {
            var request = new GetAllRevisionInfo(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        public static List<PropertyDefinition> GetAllUserDefinedPropertyDefinitions()
        {
            var allPropertyDefinitions = new List<PropertyDefinition>();

            //Request to get all user defined property definitions
            GetPropertyDefinitions propertyDefinitions = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "ITEM");
            // Set before Execute so that it affects this request; definitions are asked for under
            // the "ITEM" name only.
            propertyDefinitions.FilterByUserDefinedOnly = true;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(propertyDefinitions);

            foreach (PropertyDefinition pd in propertyDefinitions.Result.Values)
            {
                allPropertyDefinitions.Add(pd);
            }

            return allPropertyDefinitions;
        }

        public static ItemRevision GetLatestItemRevisionByItemNumber(string itemNumber)
        {
            return ItemServices.Instance.GetLatestItemRevisionByItemNumber(ConnectionManager.Instance.Connection, itemNumber);
        }

        public static List<UnitOfMeasure> GetAllUnitsOfMeasure()
        {
            // Values come from the returned dictionary, so keys are dropped and the order follows
            // the dictionary's enumeration.
            var unitOfMeasureList = ItemServices.Instance.GetAllUnitsOfMeasure(ConnectionManager.Instance.Connection).Values.ToList();
            if (unitOfMeasureList == null) return new List<UnitOfMeasure>();
            return unitOfMeasureList;
        }
    }
}
