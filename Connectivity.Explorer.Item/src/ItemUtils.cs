using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Foundation;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Exception thrown when a problem occurs that cannot be handled by the Services or vault API level.
    /// This could be a problem with the design, the overall validation of something, or problem with
    /// a service it is consuming other than item services
    /// </summary>
    public class ItemClientException : Exception
    {
        /// <summary>
        /// What type of restriction it is, if at all
        /// </summary>
        public enum ClientRestrictionCode
        {
            /// <summary>
            /// The default, because no code was defined
            /// </summary>
            GENERIC_CLIENT_ERROR = 0,
            /// <summary>
            /// An unknown error during a promote
            /// </summary>
            UNKNOWN_PROMOTE_ERROR = 1000,
            /// <summary>
            /// File is cloaked, usually a temporary thing
            /// </summary>
            FILE_CLOAKED_ERROR = 2000
        }

        /// <summary>
        /// The operation codes the edit dialog reports its failures under
        /// (ItemRestrictionUtility.HandleException).
        /// </summary>
        public static class ErrorType
        {
            public const long SaveInSyncAndSave = (long)ProductOperations.EditItem;
            public const long SaveOnClose = (long)ProductOperations.EditItem;
            public const long EditOnRefresh = (long)ProductOperations.EditItem;
            public const long RefreshView = (long)ItemRestriction.EditingRestrictionReason.Exception;
            public const long CompareItem = (long)ProductOperations.BOMCompare;
        }

        private ClientRestrictionCode m_code = ClientRestrictionCode.GENERIC_CLIENT_ERROR;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="code">Restriction code of this exception</param>
        public ItemClientException(ClientRestrictionCode code)
        {
            m_code = code;
        }

        /// <summary>
        /// The Code of this exception.  Use to determine what happened for error message and custom handling
        /// </summary>
        public ClientRestrictionCode Code
        {
            get
            {
                return m_code;
            }
        }
    }

    /// <summary>
    /// A server returned an ItemRevision that is not the one requested
    /// (for example, the actual edit of the item is a newer revision that the one selected)
    /// </summary>
    public class ReserveReturnedNewItemVersionException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        public ReserveReturnedNewItemVersionException(string message) : base(message)
        {

        }
    }

    /// <summary>
    /// A class that is an aggregate of the exceptions thrown while
    /// committing item revisions.
    /// </summary>
    public class ItemRevisionToCommitFailuresException : Exception
    {
        /// <summary>
        /// Constructor for aggregate exceptions
        /// </summary>
        /// <param name="nameToExDict">the dictionary of item revisions to the exceptions thrown for them.</param>
        public ItemRevisionToCommitFailuresException(Dictionary<ItemRevision, Exception> nameToExDict)
        {
			ExceptionsDictionary = nameToExDict;
			Properties = new Dictionary<string, object>();	
		}

        /// <summary>
        /// list of exceptions for this object
        /// </summary>
        public Dictionary<ItemRevision, Exception> ExceptionsDictionary { get; private set; }
		
		/// <summary>
        /// Some more properties to go with it.
        /// </summary>
        public Dictionary<string, object> Properties { get; set; }
    }

    /// <summary>
    /// An exception class for the Explorer multi-selection operations
    /// that encountered some errors.   This exception is used for all explorer multi-selection operations of this type.
    /// For example, to group a set of exceptions encounted in an operation like promote, edit, checkout, etc.
    /// </summary>
    public class ItemUIObjectToMultiSelectionOperationFailuresException : Exception
    {
        /// <summary>
        /// Constructor for aggregate exceptions
        /// </summary>
        /// <param name="entToExDict">the dictionary of objects to the exceptions thrown for them.</param>
        public ItemUIObjectToMultiSelectionOperationFailuresException(Dictionary<ItemUIObject, Exception> entToExDict)
        {
			ExceptionsDictionary = entToExDict;
			Properties = new Dictionary<string, object>();	
		}

        /// <summary>
        /// list of exceptions for this object
        /// </summary>
        public Dictionary<ItemUIObject, Exception> ExceptionsDictionary { get; private set; }
		
		/// <summary>
        /// Some more properties to go with it.
        /// </summary>
        public Dictionary<string, object> Properties { get; set; }
    }
	/// <summary>
	/// implementation of the IEditPropertiesProvider interface
	/// for use in the ItemExplorer
	/// </summary>
	public class ItemEditPropertyProvider : IEditPropertiesProvider
	{
		/// <summary>
		/// returns the text to display in the edit properties form's 'Add' menu
		/// </summary>
		/// <returns>the Add menu text</returns>
		public string GetAddMenuText()
		{
			return Resource.editPropertiesAddItemMenuText;
		}

		/// <summary>
		/// returns a list of entities to add to the edit properties form
		/// </summary>
		/// <returns>A list of entities  to add to this gridobject</returns>
		public List<IEntity> GetEntitiesToAdd()
		{
			List<IEntity> retEntities = new List<IEntity>();

			using (AdvancedSearchForm selectDlg = new AdvancedSearchForm(true, true))
			{
				selectDlg.MultiSelect = true;
				selectDlg.CloseOnDoubleClick = true;
				selectDlg.SetInitialSearchProvider(ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject)));
				// Only a confirmed dialog returns a selection; a cancel gives an empty list.
				if (selectDlg.ShowDialog() == DialogResult.OK)
				{
					foreach (IExplorerObject selObj in selectDlg.SelectionSet.Objects)
					{
						// Selected objects whose contained object is not an IEntity are dropped.
						if (selObj.ContainedObject is IEntity)
							retEntities.Add(selObj.ContainedObject as IEntity);
					}
				}

				return retEntities;
			}
		}

		/// <summary>
		/// reserves the given entities for the edit form.  Returns a list of entities that do not have
		/// a reservation.  Provides a list of restrictions for the entities
		/// in the entitiesToReserve that could not be reserved.
		/// </summary>
		/// <param name="restrictions">set of entities that could not be reserved and the reasons why</param>
		/// <returns>a set of entities reserved for the form.</returns>
		public List<IEntity> ReserveEntities(List<IEntity> entitiesToReserve, out Dictionary<IEntity, RequestStringInformation> restrictions)
		{
			restrictions = new Dictionary<IEntity, RequestStringInformation>();
			List<ItemRevision> itemsToEdit = new List<ItemRevision>();

			foreach (IEntity ent in entitiesToReserve)
			{
				ItemRevision itemToEdit = ent as ItemRevision;
				if (itemToEdit != null)
				{
					ItemRevision revToAdd = null;

					try
					{
						// use the new edit dialog exists global member
						if (EditCreateForm.EditModeDialogExists)
						{
							restrictions.Add(itemToEdit, new RequestStringInformation(ExplorerApp.Instance.Title,
									Resource.IDS_ITEM_EDIT_DIALOG_OPEN));
						}
						else if (itemToEdit.Locked)
						{
							restrictions.Add(itemToEdit, new RequestStringInformation(ExplorerApp.Instance.Title,
								Resource.IDS_ITEM_LOCKED));
						}
						else
						{
							revToAdd = ItemServices.Instance.EditItemRevision(ConnectionManager.Instance.Connection, itemToEdit);
						}
					}
					catch
					{
						restrictions.Add(itemToEdit, new RequestStringInformation(ExplorerApp.Instance.Title,
									Resource.IDS_ITEMWASOPEN_RESTRICTION_INFO));
					}
					finally
					{
						// Only a successful edit contributes a revision; the one added is the edit
						// revision the server returned, not the one passed in.
						if (revToAdd != null)
						{
							itemsToEdit.Add(revToAdd);
						}
					}
				}
			}

		
			List<IEntity> retList = new List<IEntity>();
			foreach (ItemRevision rev in itemsToEdit)
			{
				retList.Add(rev);
			}
			return retList;
		}

		/// <summary>
		/// Removes the reservations for the entities in it
		/// </summary>
		/// <param name="entites"></param>
		/// <returns>The items to remove</returns>
		public List<IEntity> RemoveReservations(List<IEntity> entites)
		{
			List<ItemRevision> revs = new List<ItemRevision>();
			foreach (IEntity ent in entites)
			{
				// Entities that are not ItemRevision are ignored, and only the deleted revisions
				// are returned.
				if (ent is ItemRevision)
				{
					revs.Add((ItemRevision)ent);
				}
			}
			ItemServices.Instance.DeleteItemIterations(ConnectionManager.Instance.Connection, revs);

			List<IEntity> returnList = new List<IEntity>();
			foreach (ItemRevision rev in revs)
			{
				returnList.Add(rev);
			}
			return returnList;
		
		}

		/// <summary>
		/// returns whether or not the given property can be edited for the item
		/// </summary>
		/// <param name="entity">Item entity to edit</param>
		/// <param name="propDef">Property definition to check for editability</param>
		/// <returns>true if the given property can be edited</returns>
		public bool IsPropertyEditableForEntity(IEntity entity, PropertyDefinition propDef)
		{
			// 1. check if linked to a file (uses ContentSource)
			// 2. if it is, then disallow editing of the two read only properties
			string contentSourceSystemName = string.Empty;

			// The cast has no null check: an entity that is not an ItemRevision fails on the next
			// call.
			ItemRevision itemRev = entity as ItemRevision;
			List<FileAssociation> attachments
				= itemRev.GetFileAssociations(ConnectionManager.Instance.Connection,
					FileAssociation.AssociationType.Attachment);
			if (attachments.Count > 0)
			{
				// check if one of the associations is a linked file 
				// for that case the file link type must be Link or Manual
				foreach (FileAssociation assoc in attachments)
				{
					// Only the first Link or Manual attachment decides the result; later
					// attachments are never examined.
					if (assoc.FileLinkType == ItemFileLinkType.Link
						|| assoc.FileLinkType == ItemFileLinkType.Manual)
					{
						ContentSourceProvider source
							= Document.RequestWrapper.GetContentSourceProviderRequestWrapper(assoc.FileIterationID);
						if (source == null)
						{
							// this will probably never happen because the file that the attachment points to
							// must have a content source.
							// This must stop here because otherwise the editableness of this property will be
							// decided according to another file association.
							break;
						}
						else
						{
							contentSourceSystemName = source.SystemName;
							break;
						}
					}
				}
			}

			// if this is the first linked item that we find, we will use its 
			// content source provider to determine the editable state
			// there is a chance that this item is also linked to a non-link file
			// in this case we will use the link file to decide on the editable state of the
			// ItemFileExtension and ItemSchemaVersion properties.
			return ItemUI.IsPropertyEditable(contentSourceSystemName, propDef);
		}

		/// <summary>
		/// updates the given entity with the given propertyName & value changes.
		/// A new edit iteration of the item is created, its properties are set and it is committed.
		/// If anything fails, the new edit iteration is deleted again.
		/// </summary>
		/// <param name="entity">object to change</param>
		/// <param name="changes">propertyDefinition and new value map of changes</param>
		/// <param name="syncOnly">whether or not to move the iteration in Vault or to leave it that way</param>
		/// <param name="results">list of result objects providing information about the update or the failures</param>
		/// <returns>The new updated entity.</returns>		
		public IEntity UpdateEntity(IEntity entity, Dictionary<PropertyDefinition, object> changes, bool syncOnly, string newIterationComment, out List<Result> results)
		{
            ItemRevision theRevisionToChangeProperties = (ItemRevision)entity;
            string errorMsgForTheRevisionToReturn = string.Empty;
            var oldValueForPds = new Dictionary<long, object>();
            ItemRevision newEditedRev = null;

            try
            {
                // Request an edit on the current revision
                // in the Item Revision grid.
                newEditedRev = ItemServices.Instance.EditItemRevision(ConnectionManager.Instance.Connection, theRevisionToChangeProperties);

                // Create a list with all the item's property items from 
                // old data set with the new data set
                List<PropertyItem> oldItemRevisionUdpPpropertyItems
                    = UpdateUDPs(newEditedRev.IterationID, changes, ref oldValueForPds);

                // The arrays line up by index: entry n sets one property on the new edit revision.
                int amountOfPropertyItemsToUpdate = changes.Count;
                long[] inIterationIds = new long[amountOfPropertyItemsToUpdate];
                long[] propertyDefinitionIds = new long[amountOfPropertyItemsToUpdate];
                object[] newValues = new object[amountOfPropertyItemsToUpdate];

                // Populate the Item IDs, the Property Definition IDs, & the new values to set
                // into arrays for the Item Property Set call
                int counter = 0;
                foreach (KeyValuePair<PropertyDefinition, object> kvp in changes)
                {
                    inIterationIds[counter] = newEditedRev.Id;
                    propertyDefinitionIds[counter] = kvp.Key.Id;
                    // Mark dates as local time
                    if (kvp.Value is DateTime)
                    {
                        DateTime date = (DateTime)kvp.Value;
                        // Values not already marked Local are relabelled Local without conversion,
                        // so the clock time stays the same.
                        if (date.Kind != DateTimeKind.Local)
                            date = DateTime.SpecifyKind(date, DateTimeKind.Local);
                        newValues[counter++] = date;
                    }
                    else
                        newValues[counter++] = kvp.Value;
                }

                // Set all the properies
                ItemServices.Instance.UpdateItemProperties(ConnectionManager.Instance.Connection, inIterationIds, propertyDefinitionIds, newValues);

                var itemsForAdd = new List<ItemRevision>();
                itemsForAdd.Add(newEditedRev);

                // Properties are set first and then the edit revision is committed. If either step
                // fails, the catch block throws the edit away.
                ItemServices.Instance.UpdateAndCommitItems(ConnectionManager.Instance.Connection, itemsForAdd);
            }
            catch(Exception ex)
            {
				// delete the failed edit iteration
				if (newEditedRev != null)
				{
					var revs = new List<ItemRevision> { newEditedRev };
					ItemServices.Instance.DeleteItemIterations(ConnectionManager.Instance.Connection, revs);
				}

                newEditedRev = null;
                errorMsgForTheRevisionToReturn = ex.Message;
            }

            results = new List<Result>();
            if (changes != null && changes.Count > 0)
            {
                foreach (KeyValuePair<PropertyDefinition, object> kvp in changes)
                {
                    // Every change gets the same outcome, because the whole update succeeds or
                    // fails as one.
                    bool isSuccess = string.IsNullOrEmpty(errorMsgForTheRevisionToReturn);
                    string resultMessage = isSuccess ? Resource.IDS_EDIT_PROPERTY_SUCCESSFULLY : errorMsgForTheRevisionToReturn;

                    // Properties without a stored value report an empty string as their old value.
                    object oldValue = oldValueForPds.Keys.Contains(kvp.Key.Id) ? oldValueForPds[kvp.Key.Id] : string.Empty;

                    results.Add(new Result(theRevisionToChangeProperties.Name, kvp.Key.DisplayName, isSuccess, oldValue, kvp.Value, resultMessage));
                }
            }
            else
            {
                // An empty change set still produces one result row saying there were no changes.
                results.Add(new Result(theRevisionToChangeProperties.Name, null, true, null, null, Resource.IDS_EDIT_PROPERTY_NO_CHANGES));
            }

            return newEditedRev != null ? newEditedRev : null;
        }

        /// <summary>
        /// Modify current cached set of user defined property updates with new ones overwriting as applicable (pass by reference)
        /// </summary>
        /// <param name="iterationId"></param>
        /// <param name="changes"></param>
        /// <param name="oldValues">oldValues</param>
        private List<PropertyItem> UpdateUDPs(long iterationId, Dictionary<PropertyDefinition, object> changes, ref Dictionary<long, object> oldValues)
        {
            List<PropertyItem> existingPropertyItems = GetExistingUDPs(iterationId);
            Dictionary<long, PropertyItem> existingPropDefIDPropItemMap = new Dictionary<long, PropertyItem>();

            foreach (PropertyItem pi in existingPropertyItems)
            {
                // If a value for this definition is already recorded, it is overwritten.
                if (oldValues.Keys.Contains(pi.PropertyDefinitionID))
                    oldValues[pi.PropertyDefinitionID] = pi.Value; // should not happen
                else
                    oldValues.Add(pi.PropertyDefinitionID, pi.Value);

                // Throws if two stored items share a property definition id.
                existingPropDefIDPropItemMap.Add(pi.PropertyDefinitionID, pi);
            }

            foreach (PropertyDefinition pd in changes.Keys)
            {
                if (existingPropDefIDPropItemMap.Keys.Contains(pd.Id))
                {
                    existingPropDefIDPropItemMap[pd.Id].Value = changes[pd];
                }
                else
                {
                    // A new item's id is the map size plus one, counted at the moment it is added.
                    existingPropDefIDPropItemMap.Add(pd.Id, new PropertyItem(existingPropDefIDPropItemMap.Count + 1, pd, changes[pd]));
                }
            }

            // add new items in the changes to map to existing revision property items
            foreach (PropertyItem pi in existingPropDefIDPropItemMap.Values)
            {
                if (!existingPropertyItems.Contains(pi))
                    existingPropertyItems.Add(pi);
            }

            return existingPropertyItems;
        }

        /// <summary>
        /// Retrieve a list of the UDPs for existing ItemRevision instance
        /// </summary>
        /// <param name="iterationId"></param>
        /// <returns></returns>
        private List<PropertyItem> GetExistingUDPs(long iterationId)
        {
            ItemObjectType type = (ItemObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ItemRevisionExplorerObject)];
            List<PropertyDefinition> pds = type.GetUserDefinedPropertyDefinitionList();
            var obIds = new List<long> { iterationId };

            var pdIds = new List<long>(pds.Count);
            Dictionary<long, PropertyDefinition> propDefIdPropDefMap = new Dictionary<long, PropertyDefinition>();
            for (int i = 0; i < pds.Count; i++)
            {
                PropertyDefinition pd = pds[i];
                pdIds.Add(pd.Id);
                propDefIdPropDefMap[pd.Id] = pd;
            }

            List<PropertyItem> propertyItems = new List<PropertyItem>();
            // With no user-defined property definitions the server is not called and an empty list
            // is returned.
            if (obIds != null && obIds.Count > 0 && pdIds != null && pdIds.Count > 0)
            {
                propertyItems = ItemServices.Instance.GetPropertyItems(ConnectionManager.Instance.Connection, obIds, pdIds);
            }
            return propertyItems;
        }
    }
}
