using System;
using System.Collections.Generic;
using System.Linq;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    /// <summary>
    /// Class to store data for the Add/Remove Properties dialog
    /// </summary>
    public class AddProperty
    {
        /// <summary>
        /// Dialog state for adding and removing user properties on the selected entities; the lists
        /// are set by callers or by GetAvailableAddRemoveProperties.
        /// </summary>
        List<PropertyDefinition> m_availablePropDefs;
        List<PropertyDefinition> m_cantRemovePropDefs;
        List<PropertyDefinition> m_addPropertyDefinitionsList;
        List<PropertyDefinition> m_removePropertyDefinitionsList;
        List<Connectivity.Request.Foundation.Currency.IEntity> m_affectedEntities;
        List<Connectivity.Request.Foundation.Currency.IEntity> m_updatedEntities;

        /// <summary>
        /// List of entities that were updated (prop defs added or removed)
        /// </summary>
        public List<Connectivity.Request.Foundation.Currency.IEntity> UpdatedEntities
        {
            get { return m_updatedEntities; }
            set { m_updatedEntities = value; }
        }

        /// <summary>
        /// List of property definitions that can be added to affected entities.
        /// Created from user defined (non-system) property definitions.
        /// </summary>
        public List<PropertyDefinition> AvailablePropertyDefinitions
        {
            get { return m_availablePropDefs; }
            set { m_availablePropDefs = value; }
        }

        /// <summary>
        /// List of property definitions used by some object in one of the 
        /// affected entities' categories. 
        /// </summary>
        public List<PropertyDefinition> CantRemovePropertyDefinitions
        {
            get { return m_cantRemovePropDefs; }
            set { m_cantRemovePropDefs = value; }
        }

        /// <summary>
        /// List of property defintions to add to entities
        /// </summary>
        public List<PropertyDefinition> AddPropertyDefinitionsList
        {
            get { return m_addPropertyDefinitionsList; }
            set { m_addPropertyDefinitionsList = value; }
        }

        /// <summary>
        /// List of property definitions to remove from entities
        /// </summary>
        public List<PropertyDefinition> RemovePropertyDefinitionsList
        {
            get { return m_removePropertyDefinitionsList; }
            set { m_removePropertyDefinitionsList = value; }
        }
       
        /// <summary>
        /// List of entities to add/remove
        /// </summary>
        public List<Connectivity.Request.Foundation.Currency.IEntity> AffectedEntities
        {
            get { return m_affectedEntities; }
            set { m_affectedEntities = value; }
        }

        /// <summary>
        /// The entity class of affected entities
        /// </summary>
        public string EntityClass
        {
            // All affected entities are assumed to share the first entity's class; an empty or
            // null list yields an empty string.
            get
            {
                if (m_affectedEntities == null || m_affectedEntities.Count == 0)
                {
                    return String.Empty;
                }
                return m_affectedEntities[0].ServerEntityClassId;
            }
        }

        /// <summary>
        /// List of propdef ids to add
        /// </summary>
        public long[] AddPropertyDefinitionIds
        {
            // Throws if AddPropertyDefinitionsList has not been set; an empty list gives an empty
            // array.
            get
            {
                List<long> AddPropertyDefinitionIdsList = new List<long>();
                foreach (PropertyDefinition propdef in AddPropertyDefinitionsList)
                {
                    AddPropertyDefinitionIdsList.Add(propdef.Id);
                }
                return AddPropertyDefinitionIdsList.ToArray();

            }
        }

        /// <summary>
        /// List of propdef ids to remove
        /// </summary>
        public long[] RemovePropertyDefinitionIds
        {
            // Throws if RemovePropertyDefinitionsList has not been set.
            get
            {
                List<long> RemovePropertyDefinitionIdsList = new List<long>();
                foreach (PropertyDefinition propdef in RemovePropertyDefinitionsList)
                {
                    RemovePropertyDefinitionIdsList.Add(propdef.Id);
                }
                return RemovePropertyDefinitionIdsList.ToArray();

            }
        }

        /// <summary>
        /// Adds and removes the property definitions in the LocalizeAddRemovePropDefs lists
        /// </summary>
        public void AddRemoveProperties()
        {
            // The provider is looked up by entity class; when none is registered nothing is
            // changed and UpdatedEntities keeps its previous value.
            IAddRemovePropertiesProvider addRemovePropertiesProvider = CommonApp.Instance.Services.Get<IAddRemovePropertiesProvider, string>(EntityClass);
            if(addRemovePropertiesProvider == null)
            {
                return;
            }
            UpdatedEntities = addRemovePropertiesProvider.UpdateEntityPropertyDefinitions(AffectedEntities, AddPropertyDefinitionsList, RemovePropertyDefinitionsList);   
        }             

        /// <summary>
        /// Gets the property definitions to display in the Add/Remove Properties dialog
        /// </summary>
        public void GetAvailableAddRemoveProperties()
        {
            // Get the property definitions. The applicable categories will be all
            // the categories assigned to the affected entities.
            GetPropertyDefinitions getPropdefs = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, EntityClass);
            // Restricts the candidates to user-defined, non-internal definitions, which also
            // bounds what can be marked non-removable below.
            getPropdefs.FilterByUserDefinedOnly = true;
            getPropdefs.OmitInternalPropdefs = true;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getPropdefs);

            // Map propdefs by id so we can intersect this list with the ones used
            // in all the categories.
            Dictionary<long, PropertyDefinition> availablePropdefDict = new Dictionary<long, PropertyDefinition>();
            foreach (PropertyDefinition propdef in getPropdefs.Result.Values)
            {
                availablePropdefDict[propdef.Id] = propdef;
            }

            AvailablePropertyDefinitions = getPropdefs.Result.Values.ToList();
            
             // Get the categories the affected entities are in
            GetCategoriesAssignedToEntities getCats = new GetCategoriesAssignedToEntities(ConnectionManager.Instance.Connection, AffectedEntities);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getCats);
            // Keyed by category id so a category shared by several entities is queried only once.
            Dictionary<long, EntityCategory> categories = new Dictionary<long, EntityCategory>();


            // The GetCategoriesAssignedToEntities API is failing to return unsupported
            // categories (e.g. Parts). So do not pass those categories to to 
            // GetPropertyDefinitions. Skip those now.
            foreach (Connectivity.Request.Foundation.Requests.GetCategoriesAssignedToEntities.ResultValue resultValue in getCats.Result)
            {
                // Entries without a category are skipped so no null filter reaches the
                // per-category query.
                if (resultValue.Category != null)
                {
                    categories[resultValue.Category.ID] = resultValue.Category;
                }
            }


            // Get propdefs that cannot be removed (propdef is in use on at least one
            // of the categories in all the entities. This is represented by the intersection
            // of the propdef lists for these categories.
            Dictionary<long, PropertyDefinition> propdefsUsedInAllCategories = new Dictionary<long, PropertyDefinition>();
            // A definition lands here if any one category uses it and it is in the available set,
            // so this is a union over categories, not an intersection.
            foreach (EntityCategory category in categories.Values)
            {
                GetPropertyDefinitions getPropsForCategory = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, EntityClass);
                getPropsForCategory.CategoryFilter = category;
                RequestRuntimeManager.Instance.RequestExecutor.Execute(getPropsForCategory);
                foreach (PropertyDefinition propdef in getPropsForCategory.Result.Values)
                {
                    // Definitions that are system or internal are ignored because they were never
                    // offered for removal.
                    if (availablePropdefDict.ContainsKey(propdef.Id))
                    {
                        propdefsUsedInAllCategories[propdef.Id] = propdef;
                    }
                }
            }

            CantRemovePropertyDefinitions = propdefsUsedInAllCategories.Values.ToList(); 
        }
    }
}
