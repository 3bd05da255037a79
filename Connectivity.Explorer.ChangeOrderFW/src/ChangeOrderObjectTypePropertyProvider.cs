using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

// Connectivity references
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Item;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Document.Request.Links;
using Connectivity.Common;
using Guid = System.Guid;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using ChangeOrder = Connectivity.Services.ChangeOrder.ChangeOrder;
using DevExpress.Utils;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Supplies CO property definitions and grid values. It also keeps the review status values
    /// seen in the last fetch, which UpdateReviewStatus reads later.
    /// </summary>
    public class ChangeOrderObjectTypePropertyProvider : PropertyProvider, PropertyProvider.IPropertyDefinitionProvider, PropertyProvider.IPropertyValueProvider
    {
        public const string PROP_CO_ICON_KEY = "EntityIcon";
        public const string PROP_CO_STATE_KEY = "State";
        public const string PROP_CO_DATESUBMITTED_KEY = "SubmitDate";
        public const string PROP_CO_SUBMITTEDBY_KEY = "SubmitUser";
        public const string PROP_CO_DUEDATE_KEY = "ApproveDeadline";
        /// <summary>
        /// The system names for description and title include a qualifier in parentheses, so they
        /// must match the server definitions character for character.
        /// </summary>
        public const string PROP_CO_DESCRIPTION_KEY = "Description(Item,CO)";
        public const string PROP_CO_TITLE_KEY = "Title(Item,CO)";
        public const string PROP_CO_NUMBER_KEY = "Number";
        public const string PROP_CO_FILE_ATTACHMENTS_KEY = "NumFileAttachments";
        public const string PROP_CO_REVIEWSTATUS_KEY = "ReviewStatus";
        
        
        #region private members

        private PropertyDefinitionDictionary m_propertyList = null;
        // dictionary of ECO IDs mapped to review status values.  Used to change rows to blue when an ECO's review status is set to required.
        private Dictionary<long, bool> m_coIDToReviewStatusMap = new Dictionary<long, bool>();
        #endregion

        /// <summary>
        /// This constructor needs to create an instance of the provider for each of the base interfaces.
        /// </summary>
        public ChangeOrderObjectTypePropertyProvider
            ()
            : base(typeof(ChangeOrderExplorerObject))
        {
            // The provider takes its name from the object type so both show the same display
            // string.
            Name = ChangeOrderObjectType.COObjectTypeName;
            DefinitionProvider = this;
            ValueProvider = this;
        }

        #region IPropertyDefinitionProvider Members

        public Connectivity.Request.Foundation.Currency.PropertyDefinitionDictionary PropertyList
        {
            get
            {
                // This stays null until LoadDefinitions has run; Search checks for that before it
                // does lookups.
                return m_propertyList;
            }
        }

        public PropertyDefinitionDictionary LoadDefinitions()
        {
            return InitiPropertyDefinitionDictionary();
        }

        #endregion

        #region IPropertyProviderEx Implementation members

        /// <summary>
        /// Each call rebuilds the dictionary from active CO definitions on the server, replacing
        /// the previous one; inactive definitions are excluded, so conditions on them miss in
        /// Search.
        /// </summary>
        protected virtual PropertyDefinitionDictionary InitiPropertyDefinitionDictionary()
        {
            m_propertyList = new PropertyDefinitionDictionary();

            GetPropertyDefinitions request = new GetPropertyDefinitions(
                ConnectionManager.Instance.Connection, "CO");
            request.FilterByActive = true;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            foreach (PropertyDefinition propDef in request.Result.Values)
            {
                m_propertyList.Add(propDef);
            }
            return m_propertyList;
        }

        /// <summary>
        /// Only the attachment, review status, vault status and icon columns get header images;
        /// every other column returns null and shows text.
        /// </summary>
        public Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            Image image = null;

            if (propDef.SystemName == PROP_CO_FILE_ATTACHMENTS_KEY)
            {
                image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.AttachmentFile);
            }
            else if (propDef.SystemName == PROP_CO_REVIEWSTATUS_KEY)
            {
                image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.ReviewStatusColumnHeader);
            }
            else if (propDef.SystemName == "File!VaultStatus")
            {
                image = DocumentImages.GetImage(DocumentImages.ImageIds16.InventorVaultStatus);
            }
                // the entity icon property--specified in the columns registry file--is a system property has no system name
            // so we don't have a constant string to use.  As a result, I'm hardcoding the name of the column here.
            else if (propDef.SystemName == PROP_CO_ICON_KEY)
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.COIcon16);
            }

            return image;
        }


        public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, AppearanceObject appearance)
        {
        }

        /// <summary>
        ///  This virtual method can be overridden to provide a specific type for the grid's persistent state id
        ///  given the context string.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual Type GetPersistentGridStateType(string context)
        {
            // Each grid context keeps its own persisted layout; the worklist has its own state
            // type and every other context shares the master state.
            Type retVal = null;
            switch (context)
            {
              
                case "CO Worklist Control":
                    retVal = typeof(COWorklistGridState);
                    break;
                default:
                    retVal = typeof(COMasterGridState);
                    break;
            }
            return retVal;
        }


        /// <summary>
        /// The values are computed synchronously and reported once at 100 percent, so the
        /// background worker gets no incremental progress.
        /// </summary>
        public void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            PropertyRetrievalIncrementalResults retVal =
                new PropertyRetrievalIncrementalResults(GetPropertyValues(args), args.Definitions
                
                );
            worker.ReportProgress(100, retVal);
        }

        #endregion

        #region IPropertyValueProvider

        public PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            Hashtable explorerObjectProps = new Hashtable();
            GetExplorerObjectProperties(args.RetrievalObjects, args.Definitions, explorerObjectProps);

            return PropertyRetrievalValues.FromHashtable(explorerObjectProps);
        }

        
        /// <summary>
        /// utility method for getting BisChangeOrder explorer object property values for a
        /// particular list of properties, and assigning them to the results hashtable
        /// </summary>
        /// <param name="explorerObjects"></param>
        /// <param name="properties"></param>
        /// <param name="results"></param>
        virtual public void GetExplorerObjectProperties(IEnumerable explorerObjects, IEnumerable properties, Hashtable results)
        {
            // first cast the explorer objects once
            List<long> coIds = new List<long>();
            // map of one co id to multiple explorer objects created from its id
            Dictionary<long, List<IExplorerObject>> mapCOIDsToEOs 
                = new Dictionary<long,List<IExplorerObject>>();
            foreach (IExplorerObject eo in explorerObjects)
            {
                if (eo is ChangeOrderExplorerObject)
                {
                    ChangeOrderExplorerObject change = eo as ChangeOrderExplorerObject;
                    // The same change order can appear in several explorer objects, so ids may
                    // repeat in coIds. The map fans each returned value out to every copy.
                    coIds.Add(change.ChangeOrder.Id);
                    // map one co id to all related explorer objects
                    if (!mapCOIDsToEOs.ContainsKey(change.ChangeOrder.Id))
                    {
                        mapCOIDsToEOs[change.ChangeOrder.Id] = new List<IExplorerObject>();
                    }
                    mapCOIDsToEOs[change.ChangeOrder.Id].Add(change);
                }
            }

            // Without any change order objects there is nothing to ask the server for, so the
            // method returns early.
            if (coIds.Count == 0)
            {
                return;
            }

            // now cycle through all the property definitions.  Because BIS has already loaded this ID
            // struct, we should be able to minimize the number of requests by seeing which of these
            // properties we already have.
            List<long> propertyIds = new List<long>();
            List<PropertyDefinition> directProperties = new List<PropertyDefinition>();
            Dictionary<long, string> mapIDtoNameValue = new Dictionary<long, string>();
            foreach (PropertyDefinition definition in properties)
            {
                // if this is the entity icon property, then we dont needs to retrieve values from
                // the server.  
                // these are special properties...we don't retrieve them from DF.
                if (definition.SystemName == PROP_CO_ICON_KEY ||
                    definition.SystemName == "File!VaultStatus" || 
                    definition.SystemName == PROP_CO_STATE_KEY || 
                    definition.SystemName == "Thumbnail")
                {
                    directProperties.Add(definition);
                    mapIDtoNameValue[definition.Id] = definition.SystemName;
                    continue;
                }

                // if it is a user defined property, then we will need to retrieve it from DF.
                if (!definition.IsInternal)
                {
                    propertyIds.Add(definition.Id);
                    mapIDtoNameValue[definition.Id] = definition.SystemName;
                }
                else
                {
                    // internal directProperties may need to be retrieved in a special direct way...such as state
                    directProperties.Add(definition);
                }
            }

            // If we have properties we need to retrieve via DataFoundation, then let's retrieve now.
            if (propertyIds.Count > 0)
            { 
                List<PropertyItem> returnProps = null;

                // A single call covers every id and property pair, so the request size grows with
                // rows times columns.
                returnProps = COServices.Instance.GetPropertiesByChangeOrderId(ConnectionManager.Instance.Connection, coIds, propertyIds);
                
                // Now cycle through all the returned properties and map them back the the customer property
                // definition which is used internally.....sigh.
                foreach (PropertyItem prop in returnProps)
                {
                    // Null values are skipped, so their cells stay empty instead of holding an
                    // explicit null.
                    if (prop.Value == null)
                    {
                        continue;
                    }
                    // This indexer throws if the server returns an object id that was not
                    // requested.
                    foreach ( IExplorerObject eo in mapCOIDsToEOs[prop.ObjectID])
                    {
                        Hashtable objectSpecificValues = results[eo] as Hashtable;
                        if (objectSpecificValues == null)
                        {
                            objectSpecificValues = new Hashtable();
                            results[eo] = objectSpecificValues;
                        }

                        // The definition id comes from propertyIds, so the lookup succeeds for
                        // anything the request returned.
                        string name = mapIDtoNameValue[prop.PropertyDefinitionID];

                        if (name != null)
                        {
                            objectSpecificValues[name] = prop.Value;
                            // If property is our change order review status property, 
                            // book the result in the cache for highlighting rows
                            if (name == PROP_CO_REVIEWSTATUS_KEY)
                            {
                                ChangeOrderExplorerObject eoChangeOrder = eo as ChangeOrderExplorerObject;
                                if (eoChangeOrder != null)
                                {
                                    if (m_coIDToReviewStatusMap.ContainsKey(eoChangeOrder.ChangeOrder.Id))
                                    {
                                        // The value is cast straight to bool, so the review status
                                        // property must come back boolean; any other type throws
                                        // here.
                                        m_coIDToReviewStatusMap[eoChangeOrder.ChangeOrder.Id] = (bool)prop.Value;
                                    }
                                    else
                                    {
                                        m_coIDToReviewStatusMap.Add(eoChangeOrder.ChangeOrder.Id, (bool)prop.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // This loop runs after the server values are written, so it adds to the same
            // per-object tables.
            foreach (PropertyDefinition definition in directProperties)
            {
                foreach (IExplorerObject explorerObject in explorerObjects)
                {  
                    ChangeOrderExplorerObject coExplorerObject = explorerObject as ChangeOrderExplorerObject;

                    if (coExplorerObject == null)
                    {
                        continue;
                    }

                    Hashtable objectSpecificValues = results[explorerObject] as Hashtable;

                    if (objectSpecificValues == null)
                    {
                        objectSpecificValues = new Hashtable();
                        results[explorerObject] = objectSpecificValues;
                    }
                    string name = definition.SystemName;

                    if (name == PROP_CO_STATE_KEY)
                    {
                        // Hashtable.Add throws on a duplicate key, so a definition listed twice
                        // would throw on these three properties; the indexer cases below just
                        // overwrite.
                        objectSpecificValues.Add(definition.SystemName, coExplorerObject.ChangeOrder.StateDisplayName);
                    }
                    else if (name == PROP_CO_SUBMITTEDBY_KEY)
                    {
                        if (coExplorerObject.ChangeOrder.SubmittedByUserName != null)
                        {
                            objectSpecificValues.Add(definition.SystemName, coExplorerObject.ChangeOrder.SubmittedByUserName);
                        }
                    }
                    else if (name == PROP_CO_DATESUBMITTED_KEY)
                    {
                        // Only the date part is compared, so a submit date that still holds the
                        // default value counts as never submitted and is left blank.
                        if (coExplorerObject.ChangeOrder.SubmitEnteredDate.Date != DateTime.MinValue.Date)
                        {
                            objectSpecificValues.Add(definition.SystemName, coExplorerObject.ChangeOrder.SubmitEnteredDate);
                        }
                    }
                    else if (name == "Name")
                    {
                        // this is required by the representation provider.
                        objectSpecificValues[definition.SystemName] = coExplorerObject.ChangeOrder.EntityName;
                    }
                    else if (name == PROP_CO_ICON_KEY)
                    {
                        // make sure this is consistent with the image provider.
                        objectSpecificValues[definition.SystemName] =
                            new ImageInfo(Resource.IDS_CHANGE_ORDERS_CHANGEORDER,
                                          FrameworkImages.GetImage(FrameworkImages.ImageIds16.COIcon16));
                    }
                    else if (name == "EntityType")
                    {
                        EntityClass entityClass = FoundationRequestWrapper.GetEntityClass("CO");
                        objectSpecificValues[definition.SystemName] = entityClass;
                    }
                    else if (name == "EntityPath")
                    {
                        // The path is fetched once per change order that has a link, one request
                        // per row, and is left blank when there is no link.
                        if (coExplorerObject.ChangeOrder.LinkInfo != null)
                        {
                            GetLinkParentDisplayPath request = new GetLinkParentDisplayPath(
                                ConnectionManager.Instance.Connection,
                                coExplorerObject.ChangeOrder.LinkInfo.Parent);
                            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                            objectSpecificValues[definition.SystemName] = request.Result;
                        }
                    }
                    else if (name == "Thumbnail")
                    {
                        objectSpecificValues[definition.SystemName] = Resource.EmptyCOThumbnail;
                    }
                    else if (name == "File!VaultStatus")
                    {
                        // A locked change order always shows silver. Unlocked ones show gold only
                        // in the three terminal states and blank otherwise, compared by internal
                        // state name, not display name.
                        if (!coExplorerObject.ChangeOrder.Locked)
                        {
                            // gold lock is approved, closed and cancelled, blank cell means none of these and not checked out
                            if (coExplorerObject.ChangeOrder.StateName == "Approved" ||
                                coExplorerObject.ChangeOrder.StateName == "Closed" ||
                                coExplorerObject.ChangeOrder.StateName == "Cancelled")
                            {
                                objectSpecificValues[definition.SystemName] = GeneralUtils.VAULT_STATUS_GOLD_LOCK;
                            }
                            else
                            {
                                objectSpecificValues[definition.SystemName] = GeneralUtils.VAULT_STATUS_BLANK_CELL;
                            }
                        }
                        else
                        {
                            // silver lock is a locked ECO
                            objectSpecificValues[definition.SystemName] = GeneralUtils.VAULT_STATUS_SILVER_LOCK;
                        }
                    }
                }
            }
        }
        #endregion IPropertyProvider Members

        #region IPropertyValueProviderEx Implementation members

        public IPropertyEditor PropertyEditor
        {
            get { return null; }
            set
            {
            }
        }

        /// <summary>
        /// Based on Whether ECO is "Review Required" or not, show highlight in blue
        /// </summary>
        /// <param name="co"></param>
        public void UpdateReviewStatus(ChangeOrder co)
        {
            // Look up the value of ECO Review Status 
            // in local dictionary and set that on the ChangeOrder object
            if (m_coIDToReviewStatusMap.ContainsKey(co.Id))
            {
                if (m_coIDToReviewStatusMap[co.Id])
                {
                    co.ReviewStatus = ReviewStatusMode.ReviewRequired;
                }
                else
                {
                    co.ReviewStatus = ReviewStatusMode.NoReview;
                }
            }
            else
            {
                co.ReviewStatus = ReviewStatusMode.Undefined;
            }
        }

        #endregion
        #region IDataTip Implementation members
        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return null;
        }

        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            string retVal = null;
            if (!(explorerObject is ChangeOrderExplorerObject))
            {
                // if we didn't get a change order explorer object, we don't need to worry about properties
                // that belong with a change order.
                return null;
            }
            int numAttachments = 0;
            switch (propDef.SystemName)
            {
                case PROP_CO_ICON_KEY:
                    retVal = Resource.IDS_CHANGE_ORDERS_CHANGEORDER;
                    break;
                case "File!VaultStatus":
                    // currentCellValue is dereferenced with no null check; the comparison ignores
                    // case.
                    if (String.Compare(currentCellValue.ToString(), GeneralUtils.VAULT_STATUS_GOLD_LOCK, true) == 0)
                    {
                        retVal = Resource.IDS_CO_VAULT_STATUS_GOLD_LOCK;
                    }
                    else if (String.Compare(currentCellValue.ToString(), GeneralUtils.VAULT_STATUS_SILVER_LOCK, true) == 0)
                    {
                        retVal = Resource.IDS_CO_VAULT_STATUS_SILVER_LOCK;
                    }
                    else
                    {
                        retVal = string.Empty;
                    }
                    break;
                case PROP_CO_FILE_ATTACHMENTS_KEY:
                    // A non-numeric or empty count is treated as zero, which shows the
                    // no-attachments tooltip rather than an error.
                    try
                    {
                        numAttachments = Convert.ToInt32(strCurrentValue);
                    }
                    catch
                    {
                        numAttachments = 0;
                    }
                    if (numAttachments == 0)
                    {
                        retVal = Resource.IDS_NO_ATTACHMENTS;
                    }
                    else
                    {
                        retVal = String.Format(Resource.IDS_NUM_ATTACHMENTS, numAttachments);
                    }
                    break;
                default:
                    break;
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// Drops the cached property values for any change orders in the list so the next fetch
        /// reads from the server again; other object types are ignored, and nothing is sent when
        /// none remain.
        /// </summary>
        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
            List<IEntity> entityList = new List<IEntity>();
            foreach (IExplorerObject explorerObject in explorerObjects)
            {
                ChangeOrder entity = explorerObject.ContainedObject as ChangeOrder;
                if (entity != null)
                {
                    entityList.Add(entity);
                }
            }

            if (entityList.Count > 0)
            {
                ClearPropertyCache request =
                    new ClearPropertyCache(ConnectionManager.Instance.Connection, entityList, PropertyUtils.EClearType.EClearTypeAll);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            }
        }
    }
}
