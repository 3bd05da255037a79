/*
 * Caches server data that item import and export needs: units of measure, lifecycle definitions
 * and their states, and item and BOM row property definitions. These live in static dictionaries
 * keyed by id or system name. Constructing an instance replaces every dictionary with a new empty
 * one and refills them from the current server connection, so each construction refetches
 * everything. Before any construction the dictionaries are null. In that state UoM,
 * PropertyDefinitions and GetUnitOfMeasureByName return null, while the other cache readers throw.
 * Revision scheme formats fill lazily, category lookups send a request on every call, and the
 * _extensions class adds the duplicate-skipping AddRange used to merge definition lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

using Connectivity.Common;
using Connectivity.Explorer.Package.ImportExport.Server;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Requests.Revisions;
using Connectivity.Services.Item;

using UnitOfMeasure = Connectivity.Services.Item.UnitOfMeasure;
namespace Connectivity.Explorer.Package.ImportExport.Util
{
    public class PSEnumNames
    {
        /// <summary>
        /// Keyed by unit Id; GetUnitOfMeasureByName scans its values instead of using the key.
        /// </summary>
        private static Dictionary<long, UnitOfMeasure> s_unitsOfMeasure;
        /// <summary>
        /// Holds the states of every lifecycle definition in one dictionary keyed by state Id, so a
        /// state can be found without knowing its definition.
        /// </summary>
        private static Dictionary<long, LifecycleState> s_lifecycleStates;
        private static Dictionary<long, LifecycleDefinition> s_lifecycleDefinitions;
        /// <summary>
        /// Revision scheme formats keyed by ID; unlike the other caches, this one is filled only
        /// when GetAllRevisionSequenceSchemes first finds it empty.
        /// </summary>
        private static Dictionary<long, SchemeFormat> s_idToSchFormat;
        /// <summary>
        /// Keyed by SystemName; holds the filtered ITEM and BOM_ROW definitions plus the locally
        /// built special properties.
        /// </summary>
        private static PropertyDefinitionDictionary s_propertyDefinitions;

        /// <summary>
        /// System properties of ITEM are kept only when their SystemName is in this list;
        /// CachePropertyDefinitions drops every other system property.
        /// </summary>
        private static readonly string[] exportablepropNames = new string[]
        {
            "Number", "Title(Item,CO)",
            "CategoryName", "Description(Item,CO)",
            "Revision", "Units", "LifeCycleDefinition",
            "State", "Comment", "ModDate", "LastModifiedUserName"
        };

        public PSEnumNames()
        {
            // Swapping in new empty dictionaries makes the emptiness checks in the cache methods
            // pass, so every construction refetches from the server.
            s_lifecycleStates = new Dictionary<long, LifecycleState>();
            s_lifecycleDefinitions = new Dictionary<long, LifecycleDefinition>();
            s_unitsOfMeasure = new Dictionary<long, UnitOfMeasure>();
            s_propertyDefinitions = new PropertyDefinitionDictionary();
            s_idToSchFormat = new Dictionary<long, SchemeFormat>();

            // The three fills are independent of each other, and all of them finish before the
            // constructor returns.
            CacheUnitsOfMeasure();
            CacheLifecycleDefinitionsAndStates();
            CachePropertyDefinitions();
        }

        private void CacheLifecycleDefinitionsAndStates()
        {
            var definitions = LifecycleServices.Instance.GetAllLifecycleDefinitions(Application.VaultBase.ConnectionManager.Instance.Connection);
            foreach (LifecycleDefinition lcDef in definitions)
            {
                // Add throws on a repeated key, so definition ids must be unique, and so must
                // state ids across all definitions.
                s_lifecycleDefinitions.Add(lcDef.Id, lcDef);
                foreach (LifecycleState lcState in lcDef.States)
                {
                    s_lifecycleStates.Add(lcState.Id, lcState);
                }
            }
        }
        private List<SchemeFormat> GetAllRevisionSequenceSchemes()
        {
            List<SchemeFormat> values = null;

            // The server is asked only when the cache is empty; later calls reuse it until the
            // next construction clears it.
            if (s_idToSchFormat.Count == 0)
            {
                var req = new GetAllRevisionInfo(Application.VaultBase.ConnectionManager.Instance.Connection);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(req);
                List<SchemeFormat> schemaFormats = req.Result.SchemeFormats;

                // A null result leaves the cache empty, so the next call asks the server again.
                if (schemaFormats != null)
                {
                    for (int i = 0; i < schemaFormats.Count; i++)
                    {
                        s_idToSchFormat.Add(schemaFormats[i].ID, schemaFormats[i]);
                    }
                }
            }

            values = new List<SchemeFormat>(s_idToSchFormat.Values);
            // The returned list is a copy in the reverse of the dictionary's enumeration order.
            values.Reverse();

            return values;
        }

        private List<UnitOfMeasure> CacheUnitsOfMeasure()
        {
            List<UnitOfMeasure> values = null;

            // Right after the constructor's reset this is always true; the constructor ignores the
            // returned list.
            if (s_unitsOfMeasure.Count == 0)
            {
                List<UnitOfMeasure> uomList = Items.GetAllUnitsOfMeasure();
                if (uomList != null)
                {
                    for (int i = 0; i < uomList.Count; i++)
                    {
                        s_unitsOfMeasure.Add(uomList[i].Id, uomList[i]);
                    }
                }
            }

            values = new List<UnitOfMeasure>(s_unitsOfMeasure.Values);
            values.Reverse();

            return values;
        }
        private void CachePropertyDefinitions()
        {
            // Returns early if already filled; right after construction the dictionary is always
            // empty here.
            if (s_propertyDefinitions.Count > 0)
            {
                return;
            }

            // ITEM definitions go in first, keeping only non-internal ones that are user-defined
            // or named in exportablepropNames. AddRange keeps the first entry per SystemName, so
            // an ITEM definition wins over a BOM_ROW one with the same name.
            s_propertyDefinitions.AddRange(
                (from pd in Items.GetAllPropertyDefinitions("ITEM")
                 where (pd.IsInternal == false) && (pd.IsSystem == false || exportablepropNames.Contains(pd.SystemName))
                 select pd));

            s_propertyDefinitions.AddRange(
                (from pd in Items.GetAllPropertyDefinitions("BOM_ROW")
                 where (pd.IsInternal == false)
                 select pd));

            // Construct all the SpecialProperty definitions if necessary
            PropertyDefinition quantity = new PropertyDefinition(0,
                       null,
                       "Quantity-41FF056B-8EEF-47E2-8F9E-490BC0C52C71",
                       Resource.Attribute_DisplayName_Quantity,
                       PropertyDefinition.EDataType.String);
            // These pseudo-properties are built locally with id 0 and fixed system names, not
            // fetched. Each is stored as a copy under its system name, so
            // GetPropertyDefinitionBySystemName finds it like a server definition.
            s_propertyDefinitions.Add(quantity.SystemName, new PropertyDefinition(quantity));

            PropertyDefinition positionNumber = new PropertyDefinition(0,
                   null,
                   "PositionNumber-41FF056B-8EEF-47E2-8F9E-490BC0C52C71",
                   Resource.Attribute_DisplayName_PositionNumber,
                   PropertyDefinition.EDataType.String);
            s_propertyDefinitions.Add(positionNumber.SystemName, new PropertyDefinition(positionNumber));

            PropertyDefinition rowOrder = new PropertyDefinition(0,
                   null,
                   "BOMOrder-41FF056B-8EEF-47E2-8F9E-490BC0C52C71",
                   Resource.Attribute_DisplayName_RowOrder,
                   PropertyDefinition.EDataType.String);
            s_propertyDefinitions.Add(rowOrder.SystemName, new PropertyDefinition(rowOrder));

            PropertyDefinition itemqty = new PropertyDefinition(0,
                   null,
                   "InstCount-41FF056B-8EEF-47E2-8F9E-490BC0C52C71",
                   Resource.Attribute_DisplayName_ItemQty,
                   PropertyDefinition.EDataType.String);
            s_propertyDefinitions.Add(itemqty.SystemName, new PropertyDefinition(itemqty));

            PropertyDefinition unitqty = new PropertyDefinition(0,
                   null,
                   "UnitSize-41FF056B-8EEF-47E2-8F9E-490BC0C52C71",
                   Resource.Attribute_DisplayName_UnitQty,
                   PropertyDefinition.EDataType.String);
            s_propertyDefinitions.Add(unitqty.SystemName, new PropertyDefinition(unitqty));

            PropertyDefinition detailID = new PropertyDefinition(0,
                   null,
                   "DetailID-41FF056B-8EEF-47E2-8F9E-490BC0C52C71",
                   Resource.Item_DetailID, //Localizable DisplayName
                   PropertyDefinition.EDataType.String);
            s_propertyDefinitions.Add(detailID);
        }

        #region Interface to get cached enum

        /// <summary>
        /// Get the UnitOfMeasure object by the specified id.
        /// </summary>
        /// <param name="id">Id of the UnitOfMeasure</param>
        /// <returns>The UnitOfMeasure with the matching Id</returns>
        public static UnitOfMeasure GetUnitOfMeasureById(long id)
        {
            // A missing id returns null rather than throwing.
            if (s_unitsOfMeasure.ContainsKey(id))
            {
                return s_unitsOfMeasure[id];
            }
            return null;
        }

        /// <summary>
        /// Get the UnitOfMeasure object by the specified UnitName.
        /// </summary>
        /// <param name="name">The UnitName of the wanted UnitOfMeasure</param>
        /// <returns>The UnitOfMeasure with the matching UnitName</returns>
        public static UnitOfMeasure GetUnitOfMeasureByName(string name)
        {
            // This is the only cache reader that tolerates a null dictionary. The match on
            // UnitName ignores case, and the first match in enumeration order wins, so "mm" finds
            // a unit named "MM".
            if (s_unitsOfMeasure != null)
            {
                foreach (UnitOfMeasure uom in s_unitsOfMeasure.Values)
                {
                    if (string.Compare(uom.UnitName, name, true) == 0)
                    {
                        return uom;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get the LifecycleState object by the specified id.
        /// </summary>
        /// <param name="id">The specified id</param>
        /// <returns>The LifecycleState object with the matching Id</returns>
        public static LifecycleState GetLifecycleStateById(long id)
        {
            if (s_lifecycleStates.ContainsKey(id))
            {
                return s_lifecycleStates[id];
            }
            return null;
        }
        /// <summary>
        /// Get the LifecycleDefinition object by the specified id.
        /// </summary>
        /// <param name="id">The specified id</param>
        /// <returns>The LifecycleDefinition object with the matching Id</returns>
        public static LifecycleDefinition GetLifecycleDefinitionById(long id)
        {
            if (s_lifecycleDefinitions.ContainsKey(id))
            {
                return s_lifecycleDefinitions[id];
            }

            return null;
        }

        /// <summary>
        /// Gets the LifecycleState object with the specified display name
        /// </summary>
        /// <param name="name">The display name of the LifecycleState</param>
        /// <returns>The LifecycleState object with the specified display name</returns>
        public static LifecycleState GetLifecycleStateByName(string name)
        {
            // The match on DisplayName ignores case. Because the states of all definitions share
            // one dictionary, a name used in several definitions returns whichever state is
            // enumerated first.
            foreach (LifecycleState ls in s_lifecycleStates.Values)
            {
                if (string.Compare(ls.DisplayName, name, true) == 0)
                {
                    return ls;
                }
            }

            return null;
        }

        public static EntityCategory GetItemCategoryById(long id)
        {
            // Nothing is cached here: each call sends a GetAvailableCategories request for ITEM
            // and searches the result, and Find returns null when no ID matches.
            GetAvailableCategories req = new GetAvailableCategories(Application.VaultBase.ConnectionManager.Instance.Connection, "ITEM");
            RequestRuntimeManager.Instance.RequestExecutor.Execute(req);
            return req.Result.Find((EntityCategory c) => { return c.ID == id; });
        }

        public static EntityCategory GetCategoryByDisplayName(string name)
        {
            GetAvailableCategories req = new GetAvailableCategories(Application.VaultBase.ConnectionManager.Instance.Connection, "ITEM");
            RequestRuntimeManager.Instance.RequestExecutor.Execute(req);
            // Matches on the category's Name with ordinal, case-sensitive Equals, so a differently
            // cased or null name finds nothing.
            return req.Result.Find((EntityCategory c) => { return c.Name.Equals(name); });
        }

        /// <summary>
        /// Get a specific PropertyDefinition based on the specified sysName
        /// </summary>
        /// <param name="sysName">SystemName of the specified PropertyDefinition</param>
        /// <returns>A specific PropertyDefinition with the specified SystemName</returns>
        public static PropertyDefinition GetPropertyDefinitionBySystemName(string sysName)
        {
            if (s_propertyDefinitions.ContainsKey(sysName))
            {
                return s_propertyDefinitions[sysName];
            }
            return null;
        }

        /// <summary>
        /// Create a list of PropertyDefinition which satisfy the specified condition
        /// </summary>
        /// <param name="shouldInclude">Function to define wheter each searched PropertyDefinition will be include or not</param>
        /// <param name="bOrdered">Whether the result need to be sorted or not</param>
        /// <returns>List of required PropertyDefinition</returns>
        public static List<PropertyDefinition> GetPropertyDefinitions(Func<PropertyDefinition, bool> shouldInclude, bool bOrdered)
        {
            // The query is deferred until ToList, so shouldInclude runs once per definition only
            // at that point. With bOrdered the result is sorted by DisplayName with the default
            // string comparer, and ties keep cache order.
            var result = from pd in s_propertyDefinitions.Values
                         where shouldInclude(pd)
                         select pd;
            if (bOrdered)
            {
                result = result.OrderBy(pd => pd.DisplayName);
            }
            return result.ToList();
        }

        /// <summary>
        /// Get PropertyDefinitions based on the the specified format of the data file
        /// </summary>
        /// <param name="format">Format of the data file</param>
        /// <returns>List of available PropertyDefinitions for the specified file format</returns>
        public static List<PropertyDefinition> GetIndicatorPropertyDefinitions(Objects.DataFileFormat format)
        {
            List<PropertyDefinition> pdList = new List<PropertyDefinition>();
            // Level formats (CSV or TDL) get one BOMIndicator pseudo-property, parent formats get
            // one BOMStructure pseudo-property, and any other format gets an empty list. The
            // definition is built anew on each call and never cached.
            if (format == Objects.DataFileFormat.CSV_LEVEL || format == Objects.DataFileFormat.TDL_LEVEL)
            {
                pdList.Add(new PropertyDefinition(0,
                       null,
                       "BOMIndicator-41FF056B-8EEF-47E2-8F9E-490BC0C52C71",
                       Resource.Item_BOMIndicator_Level,
                       PropertyDefinition.EDataType.String));
            }
            else if (format == Objects.DataFileFormat.CSV_PARENT || format == Objects.DataFileFormat.TDL_PARENT)
            {
                pdList.Add(new PropertyDefinition(0,
                      null,
                      "BOMStructure-41FF056B-8EEF-47E2-8F9E-490BC0C52C71",
                      Resource.Item_BOMIndicator_Parent,
                      PropertyDefinition.EDataType.String));
            }
            return pdList;
        }

        #endregion

        /// <summary>
        /// Gets the List of UnitOfMeasure in the vault.
        /// </summary>
        public static List<UnitOfMeasure> UoM
        {
            get
            {
                // Returns a copy, so callers can change the list without touching the cache.
                return (s_unitsOfMeasure != null) ? new List<UnitOfMeasure>(s_unitsOfMeasure.Values) : null;
            }
        }

        /// <summary>
        /// Gets the List of LifecycleState in the vault.
        /// </summary>
        public static List<LifecycleState> LifecycleStates
        {
            get
            {
                // No null check here, so reading this before any construction throws.
                return new List<LifecycleState>(s_lifecycleStates.Values);
            }
        }

        /// <summary>
        /// Get the list of entity category for Item.
        /// </summary>
        public static List<EntityCategory> ItemCategories
        {
            get
            {
                // Not cached: every read sends a new request.
                var req = new GetAvailableCategories(Application.VaultBase.ConnectionManager.Instance.Connection, "ITEM");
                RequestRuntimeManager.Instance.RequestExecutor.Execute(req);
                return req.Result;
            }
        }

        /// <summary>
        /// Gets the underlying cached list of PropertyDefinition for items.
        /// </summary>
        public static List<PropertyDefinition> PropertyDefinitions
        {
            get
            {
                return (s_propertyDefinitions != null) ? new List<PropertyDefinition>(s_propertyDefinitions.Values) : null;
            }
        }

        /// <summary>
        /// Gets the List of user defined PropertyDefinition in the vault.
        /// </summary>
        public static List<PropertyDefinition> UserDefinedProperties
        {
            get
            {
                // Filters the whole cache, so user-defined BOM_ROW properties are returned
                // alongside ITEM ones.
                return new List<PropertyDefinition>(from pd in s_propertyDefinitions.Values where pd.IsSystem == false && pd.IsInternal == false select pd);
            }
        }
    }

    public static class _extensions
    {
        /// <summary>
        /// Null input is ignored, and a definition whose SystemName is already present is skipped,
        /// so the first one added for a name is kept.
        /// </summary>
        public static void AddRange(this PropertyDefinitionDictionary dictionary, IEnumerable<PropertyDefinition> items)
        {
            if (items == null)
            {
                return;
            }
            foreach (PropertyDefinition pd in items)
            {
                if (!dictionary.ContainsKey(pd.SystemName))
                {
                    dictionary.Add(pd.SystemName, pd);
                }
            }
        }

    }
}
