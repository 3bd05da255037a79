using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;

using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Foundation.Currency;

using ConnectivityDoc = Connectivity.Services.Document;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using WSVaultEx = Autodesk.Connectivity.WebServices.VaultServiceErrorException;
using Connectivity.Services.Document;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using ItemRevision = Connectivity.Services.Item.ItemRevision;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Contains CAD Item objects read from the Datafile.
	/// </summary>
	public class ItemDataMgr : Explorer.Framework.IExplorerDataModel
	{
		/// <summary>
		/// This value is matched against Exception.Message, not against an error-code property.
		/// </summary>
		public const string LOCK_EXPIRE_EXCEPTION_CODE = "1364";

		private static ItemDataMgr m_editModeInstance = null;
        private static bool m_signInEventRegistered = false;
		private static System.Runtime.Serialization.ObjectIDGenerator m_objectIDGen = new System.Runtime.Serialization.ObjectIDGenerator();

		protected ItemRevisionMgr m_itemRevisionMgr = new ItemRevisionMgr();
		protected ItemPropertyMgr m_itemPropertyMgr = new ItemPropertyMgr();

		Dictionary<long, OccurrenceNode> m_mapItemIterIdToOccurenceNode = new Dictionary<long, OccurrenceNode>();
		Dictionary<long, BOMOccurrence> m_occurrenceCachebyOccId = new Dictionary<long, BOMOccurrence>();
		HashSet<long> m_reservedItemRevMasterIds = new HashSet<long>();
        Dictionary<long, Exception> m_failedReservedItemRevMasterIds = new Dictionary<long, Exception>();
		Dictionary<string, long> m_mapContextToOverrideItemIterationId = new Dictionary<string, long>();

		// ========== Edit value storage ==========
		Dictionary<long, int> m_mapParentChildIdKeyToUpdatedOrder = new Dictionary<long, int>();
		Dictionary<long, HashSet<long>> m_mapParentItemMasterIdToChildBOMLinkIdsWithOrderEdits = new Dictionary<long, HashSet<long>>();
		Dictionary<long, double> m_mapParentChildIdKeyToUpdatedQuantity = new Dictionary<long, double>();
		Dictionary<long, HashSet<long>> m_mapParentItemMasterIdToChildBOMLinkIdsWithQuantityEdits = new Dictionary<long, HashSet<long>>();
		Dictionary<long, bool> m_mapParentChildIdKeyToUpdatedIncludedStatus = new Dictionary<long, bool>();
		Dictionary<long, HashSet<long>> m_mapParentItemMasterIdToChildBOMLinkIdsWithIncludeEdits = new Dictionary<long, HashSet<long>>();
		Dictionary<long, bool> m_mapParentChildIdKeyToUpdatedStaticQuantityStatus = new Dictionary<long, bool>();
		Dictionary<long, HashSet<long>> m_mapParentItemMasterIdToChildBOMLinkIdsWithStaticQuantityStatusEdits = new Dictionary<long, HashSet<long>>();
		Dictionary<long, string> m_mapParentChildIdKeyToUpdatedPositionNumber = new Dictionary<long, string>();
		Dictionary<long, HashSet<long>> m_mapParentItemMasterIdToChildBOMLinkIdsWithPositionEdits = new Dictionary<long, HashSet<long>>();
		PropertyValues m_uncommittedPropValues = new PropertyValues();
		PropertyValues m_changedPropValues = new PropertyValues();

		EditErrorToolTip m_editErrorToolTip = new EditErrorToolTip();
		// ========================================

		private bool m_onlyReturnActualBomPropValues = false;

		private bool m_refDesAvailable = false;

		string m_createFunc = string.Empty;
		public void DumpObjId(string methodname)
        {
        }

		public ItemDataMgr()
		{
			try
			{
				// The calling method's name is taken from the stack-trace frame at index 3 and
				// stored with the namespace prefix removed. Any failure stores "ERR" instead.
				string s = Environment.StackTrace;
				string[] strArray = s.Split('\n');
				if (strArray.Length > 2)
				{
					string s2 = strArray[3];
					string str0 = "at ";
					string str1 = "(";

					int offsetEndChars0 = str0.Length;
					int offsetEndChars1 = str1.Length;

					int indx0 = s2.IndexOf(str0, 0);
					int indx1 = s2.IndexOf(str1, indx0 + offsetEndChars0);

					if (indx0 == -1 || indx1 == -1)
					{
						m_createFunc = "";
					}
					else
					{
						m_createFunc = s2.Substring(indx0 + offsetEndChars0, indx1 - indx0 - 3);
					}

					string str = "Connectivity.Explorer.";
					if (m_createFunc.StartsWith(str))
					{
						m_createFunc = m_createFunc.Remove(0, str.Length);
					}
				}
			}
			catch
			{
				m_createFunc = "ERR";
			}

			DumpObjId("Constructor " + Environment.StackTrace);
            // The static flag makes the sign-in handler register once per process, however many
            // instances are built.
            if (!m_signInEventRegistered)
            {
                VaultExplorerAppBase.Instance.AppSignin += new EventHandler(OnAppSignIn);
                m_signInEventRegistered = true;
            }

			// A new instance starts by clearing the shared unit and file-association caches too,
			// not only its own maps.
			Clear();
		}

		/// <summary>
		/// The instance is created lazily, on first access, with no locking.
		/// </summary>
		public static ItemDataMgr EditModeInstance
		{
			get
			{
				if (m_editModeInstance == null)
					m_editModeInstance = new ItemDataMgr();
				return m_editModeInstance;
			}
		}

        public bool OnlyReturnActualBomPropValues
        {
            get { return m_onlyReturnActualBomPropValues; }
            set { m_onlyReturnActualBomPropValues = value; }
        }

		public bool RefDesAvailable
		{
			get
			{
				DumpObjId("get_RefDesAvailable");
				return m_refDesAvailable;
			}
		}

		public long TargetItemIterationId
		{
			get;
			set;
		}

		public long? GetTargetOverrideItemIterationId(string context)
		{
			long itemId;

			if (m_mapContextToOverrideItemIterationId.TryGetValue(context, out itemId))
			{
				return itemId;
			}
			else
			{
				return null;
			}
		}

		public void SetTargetOverrideItemIterationId(string context, long itemIterationId)
		{
			m_mapContextToOverrideItemIterationId[context] = itemIterationId;
		}

		public void RemoveTargetOverrideItemIterationId(string context)
		{
			m_mapContextToOverrideItemIterationId.Remove(context);
		}

		/// <summary>
		/// A context override wins over TargetItemIterationId. Removing the override falls back to
		/// the target.
		/// </summary>
		public long GetCorrectItemIterationId(string context)
		{
			long? targetItemId = GetTargetOverrideItemIterationId(context);

			if (targetItemId != null)
			{
				return (long)targetItemId;
			}
			else
			{
				return TargetItemIterationId;
			}
		}

		public void ClearAllTargetOverrides()
		{
			m_mapContextToOverrideItemIterationId.Clear();
		}

		public PropertyValues ChangedPropValues
		{
			get { return m_changedPropValues; }
			set { m_changedPropValues = value; }
		}

        /// <summary>
        /// Gets a Item Revision from the ItemDataMgr based on the Item Iteration Id.  If the value is greater than 0  
        /// we will try to retrieve the Item Revision from the vault.
        /// </summary>
        /// <param name="itemIterationId"></param>
        /// <param name="throwException">Will throw an exception if it fails to retrive the ItemRevision, if this is false it will simply return null.</param>
        /// <returns>The Item Revision</returns>
        private ItemRevision GetItemRevisionByIterationId(long itemIterationId, bool throwException)
        {
            ItemRevision rev = null;

            // Ids below 1 return null without any server call, even when throwException is true.
            if (itemIterationId < 1) return rev;  // valid range is 1 -> Long.MAX

            try
            {
                rev = GetItemRevisionByIterationID(itemIterationId);
            }
            catch (Exception)
            {
                if (throwException)
                {
                    throw;
                }
                else
                {
                    return null;
                }
            }
            return rev;
        }

        /// <summary>
        /// Gets a target Item Revision from the ItemDataMgr based on the Item Iteration Id.  If the value is greater than 0  
        /// we will try to retrieve the Item Revision from the vault.
        /// </summary>
        /// <param name="throwException">Will Throw an exception if it fails to retrive the ItemRevision, if this is false it will simply return null.</param>
        /// <returns>The Item Revision</returns>
        public ItemRevision GetTargetItemRevision(bool throwException = true)
		{
            return GetItemRevisionByIterationId(TargetItemIterationId, throwException);
        }

        /// <summary>
        /// Gets a target Item Revision for the given context from the ItemDataMgr based on the Item Iteration Id.  
        /// If the value is greater than 0 we will try to retrieve the Item Revision from the vault.
        /// </summary>
        /// <param name="context">Context requesting Item Revision</param>
        /// <param name="throwException">Will Throw an exception if it fails to retrive the ItemRevision, if this is false it will simply return null.</param>
        /// <returns>The Item Revision</returns>
        public ItemRevision GetCorrectTargetItemRevision(string context, bool throwException = true)
        {
            long itemIterationId = GetCorrectItemIterationId(context);
            return GetItemRevisionByIterationId(itemIterationId, throwException);
		}
        
        /// <summary>
		/// Returns the ItemRevision explorer object based on the TargetItemRevision
		/// </summary>
		public ItemRevisionExplorerObject GetTargetItemRevisionExplorerObject()
		{
			// For ids of 0 or below, null is returned without a lookup.
			if (TargetItemIterationId > 0)
			{
				return new ItemRevisionExplorerObject(this.GetTargetItemRevision());
			}

			return null;
		}

		/// <summary>
		/// Returns the correct ItemRevision explorer object (target override or target) based on passed context
		/// </summary>
		public ItemRevisionExplorerObject GetCorrectTargetItemRevisionExplorerObject(string context)
		{
			ItemRevision itemRevision = GetCorrectTargetItemRevision(context);
			if (itemRevision == null)
			{
				return null;
			}

			return new ItemRevisionExplorerObject(itemRevision);
		}
		
		/// <summary>
		/// Clears the in memory representation of the item model.
		/// </summary>
		public void Clear()
		{
			DumpObjId("Clear");

			m_itemRevisionMgr.Clear();
			m_itemPropertyMgr.Clear();
			ClearOccurrences();

			// These caches are process-wide singletons, so clearing any instance empties them for
			// all.
			UnitsOfMeasureCache.Instance.Clear();
			FileAssociationManager.Instance.Clear();

			m_mapParentChildIdKeyToUpdatedOrder.Clear();
			m_mapParentChildIdKeyToUpdatedQuantity.Clear();
			m_mapParentChildIdKeyToUpdatedIncludedStatus.Clear();
			m_mapParentChildIdKeyToUpdatedStaticQuantityStatus.Clear();
			m_mapParentChildIdKeyToUpdatedPositionNumber.Clear();

			m_uncommittedPropValues = new PropertyValues();

			m_editErrorToolTip.Clear();

			m_mapContextToOverrideItemIterationId.Clear();
		}

		/// <summary>
		/// Clears the in memory cache associated with the CAD editable items, such as 
		/// the edits.
		/// </summary>
		public void ClearEditModeCaches()
		{
			DumpObjId("ClearEditModeCaches");

			m_reservedItemRevMasterIds.Clear();
            m_failedReservedItemRevMasterIds.Clear();

            m_mapParentChildIdKeyToUpdatedOrder.Clear();
            m_mapParentChildIdKeyToUpdatedQuantity.Clear();
            m_mapParentChildIdKeyToUpdatedIncludedStatus.Clear();
            m_mapParentChildIdKeyToUpdatedStaticQuantityStatus.Clear();
            m_mapParentChildIdKeyToUpdatedPositionNumber.Clear();

            m_uncommittedPropValues = new PropertyValues();

			m_editErrorToolTip.Clear();
		}

		private bool m_useCurrentCachedBom = false;
		private BOMLinkAndRevisions m_currentCachedBom = null;
		private ItemRevision m_currentCachedItemRevision = null;
		private DateTime m_currentCachedDateOfInterest;
		private BOMLinkAndRevisions.BOMType m_currentCachedBomType;
		private BOMLinkAndRevisions.BOMViewEditOptions m_currentCachedBomViewOptions;

		public void ClearCachedBom()
		{
			m_currentCachedBom = null;
			m_currentCachedItemRevision = null;
		}

		public void StartUsingCachedBom()
		{
			m_useCurrentCachedBom = true;
			ClearCachedBom();
		}

		public void EndUsingCachedBom()
		{
			m_useCurrentCachedBom = false;
			ClearCachedBom();
		}

        /// <summary>
        /// Indicates whether or not the item revision failed to reserve.
        /// </summary>
        /// <param name="itemMasterId">Master id of the item to check.</param>
        /// <returns>True if the item failed reserve; otherwise false.</returns>
        public bool ItemFailedReserve(long itemMasterId)
        {
            DumpObjId("ItemFailedReserve");

            return m_failedReservedItemRevMasterIds.ContainsKey(itemMasterId);
        }

        public Exception GetItemReserveFailureException(long itemMasterId)
        {
            DumpObjId("GetItemReserveFailureException");

            Exception ex = null;
            m_failedReservedItemRevMasterIds.TryGetValue(itemMasterId, out ex);
            return ex;
        }

        public string GetItemReserveFailureErrorText(long itemMasterId)
        {
            DumpObjId("GetItemReserveFailureErrorText");

            Exception ex = null;
            if (m_failedReservedItemRevMasterIds.TryGetValue(itemMasterId, out ex))
            {
                IList<Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction> restrictions = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetRestrictions(ex);

                if (ex is ItemClientException)
                {
                    // Client exceptions use their own message. Otherwise no restriction gives the
                    // exception message, one restriction gives its reason alone, and several give
                    // "restriction - reason" lines.
                    return ItemRestrictionUtility.GetItemClientExceptionMessage(ex as ItemClientException);
                }
                else if (restrictions.Count == 0)
                {
                    // if no restrictions, use the message property on the exception
                    return Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(ex);
                }
                else if (restrictions.Count == 1)
                {
                    // if only one restriction only, return its reason as the item error text
                    ArrayList restrictionReasonPairs = ItemRestrictionUtility.GetRestrictionReasonPairs(restrictions);
                    Explorer.Framework.RestrictionsDialog.RestrictionReasonPair restrictionReasonPair =
                        restrictionReasonPairs[0] as Explorer.Framework.RestrictionsDialog.RestrictionReasonPair;
                    return restrictionReasonPair.Reason;
                }
                else
                {
                    bool append = false;
                    StringBuilder errorSB = new StringBuilder();

                    ArrayList restrictionReasonPairs = ItemRestrictionUtility.GetRestrictionReasonPairs(restrictions);
                    foreach (Object restrictionReasonPairObj in restrictionReasonPairs)
                    {
                        Explorer.Framework.RestrictionsDialog.RestrictionReasonPair restrictionReasonPair =
                            restrictionReasonPairObj as Explorer.Framework.RestrictionsDialog.RestrictionReasonPair;
                        if (restrictionReasonPair != null)
                        {
                            if (append)
                            {
                                errorSB.Append(Environment.NewLine);
                            }
                            errorSB.Append(restrictionReasonPair.Restriction);
                            errorSB.Append(" - ");
                            errorSB.Append(restrictionReasonPair.Reason);
                            append = true;
                        }
                    }
                    return errorSB.ToString();
                }
            }
            return null;
        }



		/// <summary>
		/// Adds the specified Item to the tree.
		/// </summary>
		/// <param name="itemRevision">Item revision to add.</param>
		public void AddItemRevision(ItemRevision itemRevision)
		{
			m_itemRevisionMgr.Add(itemRevision, true);
		}

		public List<ItemRevision> GetCachedTipItemRevisions()
		{
			DumpObjId("GetCachedTipItemRevisions");

			return m_itemRevisionMgr.GetTipItemRevisionList();
		}

		public List<ItemRevision> GetItemRevisionHistory(ItemRevision itemRevision)
		{
			DumpObjId("GetItemRevisionHistory");

			return GetItemRevisionHistory(itemRevision, false);
		}

		/// <summary>
		/// Returns Item Revision History
		/// </summary>
		/// <param name="itemRevision"></param>
		/// <returns></returns>
		public List<ItemRevision> GetItemRevisionHistory(ItemRevision itemRevision, bool forceQueryServer)
		{
			DumpObjId("GetItemRevisionHistory");

			return m_itemRevisionMgr.GetItemRevisionHistory(itemRevision, forceQueryServer);
		}

		/// <summary>
		/// Retrieves Item revision history and checks if Item is the latest.  Returns true if passed Item 
		/// is the latest.  Returns false if there are newer revisions
		/// </summary>
		/// <param name="itemRevision"></param>
		/// <returns></returns>
		public bool IsLatestRevision(ItemRevision itemRevision, bool forceQueryServer = false)
		{
			DumpObjId("IsLatestRevision");

			List<ItemRevision> historyList = GetItemRevisionHistory(itemRevision, forceQueryServer);

			int count = historyList.Count;
			if (count > 0)
			{
				// This assumes the history is ordered oldest first, with the tip last. Only
				// RevisionID is compared, so any iteration of the tip revision counts as latest.
				ItemRevision tipRevision = historyList[count - 1];
				if (itemRevision.RevisionID.Equals(tipRevision.RevisionID))
				{
					return true;
				}

				return false;
			}
			return false;
		}

		/// <summary>
		/// Returns whether the passed item revision is the latest version
		/// </summary>
		/// <param name="itemRevision">Item revision to check</param>
		/// <returns>Result</returns>
		public bool IsLatestVersion(ItemRevision itemRevision, bool forceQueryServer = false)
		{
			DumpObjId("IsLatestVersion");

			List<ItemRevision> history = GetItemRevisionHistory(itemRevision, forceQueryServer);
			if (history == null || history.Count == 0)
			{
				return false;
			}

			// Sort by highest revision iteration first
			history = history.OrderByDescending(x => x.IterationID).ToList();

			return itemRevision.IterationID == history[0].IterationID;
		}

		/// <summary>
		/// Returns whether the passed item revision is the latest committed version
		/// </summary>
		/// <param name="itemRevision">Item revision to check</param>
		/// <returns>Result</returns>
		public bool IsLatestCommittedVersion(ItemRevision itemRevision, bool forceQueryServer)
		{
			ItemRevision tipItem = m_itemRevisionMgr.GetTipItemRevision(itemRevision.MasterId, forceQueryServer);
			if (tipItem == null)
			{
				return false;
			}

			// An uncommitted edit iteration differs from TipCommittedIterationId, so it is not
			// reported as latest committed.
			return itemRevision.IterationID == tipItem.TipCommittedIterationId;
		}

		public List<ItemRevision> GetReservedItemRevisions()
		{
			DumpObjId("GetReservedItemRevisions");

			List<ItemRevision> reservedRevisions = new List<ItemRevision>();
			Dictionary<long, ItemRevision> tipRevisionsMap = m_itemRevisionMgr.GetTipItemRevisionMap();
			foreach (long masterId in m_reservedItemRevMasterIds)
			{
				ItemRevision itemRevision = null;
				// Only reservations whose tip is already cached are returned. A reserved id with
				// no cached tip is left out.
				if (tipRevisionsMap.TryGetValue(masterId, out itemRevision))
				{
					// this function is just used for tracking the
					// list of revisions reserved by the user and ensuring it is cached.

					// Cannot rely on server just in case it has not been pre-cached.
					reservedRevisions.Add(itemRevision);
				}
			}

			return reservedRevisions;
		}

		public ItemRevision GetLatestRev(ItemRevision itemRevision)
		{
			DumpObjId("GetLatestRev");

			List<ItemRevision> revisionHistory = GetItemRevisionHistory(itemRevision, false);
			List<ItemRevision> items = new List<ItemRevision>(revisionHistory);

			int count = items.Count;
			// The history must not be empty; an empty list makes this index throw.
			return items[count - 1];
		}

		public ItemRevision GetLatestRev(ItemRevision itemRevision, bool queryServer)
		{
			DumpObjId("GetLatestRev");

			List<ItemRevision> revisionHistory = GetItemRevisionHistory(itemRevision, queryServer);
			List<ItemRevision> items = new List<ItemRevision>(revisionHistory);

			int count = items.Count;
			return items[count - 1];
		}

		public ItemRevision GetItemRevision(string number)
		{
			DumpObjId("GetItemRevision");

			// Pre-Cached tip revisions will return first if match is found.
			List<ItemRevision> itemRevisions = GetCachedTipItemRevisions();
			// A cached tip wins only on an exact, case-sensitive FullName match. Otherwise the
			// server is queried and the result is cached without replacing anything.
			foreach (ItemRevision item in itemRevisions)
			{
				if (item.FullName.Equals(number))
				{
					return item;
				}
			}

			// If no cached Item was found in the list of precached tip revisions.  We need to pull individual Item from the server.
			ItemRevision iRev = GetItemRevisionFromServer(number);
			if (iRev != null)
			{
				m_itemRevisionMgr.Add(iRev, false);
			}
			return iRev;
		}

		public static ItemRevision GetItemRevisionFromServer(string number)
		{
			try
			{
				return ItemServices.Instance.GetLatestItemRevisionByItemNumber(ConnectionManager.Instance.Connection, number);
			}
			catch (WSVaultEx ex)
			{
				// This is a workaround for a server issue that returns an exception
				//  if the item is not found.
				if (ex.ErrorCode == 1348)
				{
					return null;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Get an ItemRevision by IterationId
		/// </summary>
		/// <param name="iid"></param>
		/// <returns></returns>
		public ItemRevision GetItemRevisionByIterationID(long iid)
		{
			DumpObjId("GetItemRevisionByIterationID");

			ItemRevision itemRevision = m_itemRevisionMgr.Get(iid);
			if (itemRevision != null)
			{
				return itemRevision;
			}

			// If no cached Item was found, we need to pull individual Item from the server.
			itemRevision = ItemServices.Instance.GetItemRevisionByItemIterationId(ConnectionManager.Instance.Connection, iid);

			if (itemRevision != null)
			{
				m_itemRevisionMgr.Add(itemRevision, false);
			}

			return itemRevision;
		}

		/// <summary>
		/// Get a tip ItemRevision by masterID
		/// </summary>
		/// <param name="masterId"></param>
		/// <returns></returns>
		public ItemRevision GetTipItemRevisionByMasterID(long masterId)
		{
			DumpObjId("GetTipItemRevisionByMasterID");

			ItemRevision itemRevision = m_itemRevisionMgr.GetTipItemRevision(masterId, false);

			return itemRevision;
		}

		/// <summary>
		/// Get a list of ItemRevision
		/// </summary>
		/// <param name="iids"></param>
		/// <returns></returns>
		public List<ItemRevision> GetItemRevisionsByIterationIDs(List<long> iids)
		{
			DumpObjId("GetItemRevisionsByIterationIDs");

			List<ItemRevision> itemRevsList = new List<ItemRevision>();
			foreach (long iid in iids)
			{
				ItemRevision itemRevision = GetItemRevisionByIterationID(iid);
				if (itemRevision != null)
				{
					itemRevsList.Add(itemRevision);
				}
			}

			return itemRevsList;
		}

		// use this instead of the 'GetItemRevisionsByIDs' API call if possible due to better handling
		public List<ItemRevision> BulkGetItemRevisionsByIterationIDs(List<long> iids)
		{
			DumpObjId("BulkGetItemRevisionsByIterationIDs");

			if (iids == null)
				return new List<ItemRevision>();

			List<ItemRevision> itemRevsList = new List<ItemRevision>();
			List<long> itemRevIidsNotFound = new List<long>();
			// The cached iterations come first in the result, followed by the fetched ones, so the
			// output order may differ from the input order.
			foreach (long iid in iids)
			{
				// see if the specific item iteration is in the cache (there are train wreck functions that may acquire itms without their itertions)
				ItemRevision cachedItemRev = m_itemRevisionMgr.Get(iid);
				if (cachedItemRev != null)
				{
					itemRevsList.Add(cachedItemRev);
				}
				else
				{
					itemRevIidsNotFound.Add(iid);
				}
			}

			if (itemRevIidsNotFound.Count > 0)
			{
				List<ItemRevision> itemRevsFetched = ItemServices.Instance.GetItemRevisionsByItemIterationIds(ConnectionManager.Instance.Connection,
					itemRevIidsNotFound);
				if (itemRevsFetched != null)
				{
					foreach (ItemRevision itemRev in itemRevsFetched)
					{
						m_itemRevisionMgr.Add(itemRev, false);  // cache the specific item itearation

						itemRevsList.Add(itemRev);
					}
				}
			}

			return itemRevsList;
		}

		// use this instead of the 'GetLatestItemRevisionsByMasterItemIDs' API call if possible due to better handling
		public List<ItemRevision> BulkGetLatestItemRevisions(List<ItemRevision> itemRevs)
		{
			DumpObjId("BulkGetLatestItemRevisions");

			if (itemRevs == null)
				return new List<ItemRevision>();

			List<long> itemMasterIds = new List<long>();
			foreach (ItemRevision itemRev in itemRevs)
			{
				// Master ids are de-duplicated, so several revisions of one item cost a single
				// lookup.
				if (!itemMasterIds.Contains(itemRev.MasterId))
					itemMasterIds.Add(itemRev.MasterId);
			}

			List<ItemRevision> latestItemRevs = new List<ItemRevision>();
			if (itemMasterIds.Count > 0)
			{
				List<ItemRevision> tipItemRevs = ItemServices.Instance.GetTipItemRevisionsByMasterIds(ConnectionManager.Instance.Connection,
					itemMasterIds);
				if (tipItemRevs != null)
					latestItemRevs = m_itemRevisionMgr.AcquireItemRevisions(tipItemRevs, true);  // return those we don't have
			}
			return latestItemRevs;
		}

        public ItemsAndFiles GetResultsOfPromoteOrUpdate(DateTime timestamp)
		{
			DumpObjId("GetResultsOfPromoteOrUpdate");

			ItemsAndFiles namesAndFiles = ItemServices.Instance.GetPromoteComponentsResults(ConnectionManager.Instance.Connection, timestamp);
			if (namesAndFiles == null)
			{
				return null;
			}

			m_itemRevisionMgr.Add(namesAndFiles.GetItemRevisions(), true);

			// Get DocumentReferences for all new items that were created.
			List<ItemFileLink> fileLinks = BulkGetFileAssociationList(namesAndFiles.GetItemRevisions());
			foreach (ItemFileLink fileLink in fileLinks)
			{
				// Cloaked file links are skipped. Every other link is applied to its item
				// iteration, which is loaded into the cache if needed.
				if (fileLink.FileCloaked == false)
				{
					ItemRevision itemRevision = GetItemRevisionByIterationID(fileLink.ItemIterationID);
					itemRevision.ProcessItemFileLink(ConnectionManager.Instance.Connection, fileLink);
				}
            }

			// Promote results can change BOM structure, so occurrence trees are discarded.
			ClearOccurrences();

			return namesAndFiles;
		}

		public List<ProductRestriction> GetDeleteItemRestrictionsByIds(List<long> ids)
		{
			DumpObjId("GetDeleteItemRestrictionsByIds");
			return ItemServices.Instance.GetDeleteItemRestrictionsByIds(ConnectionManager.Instance.Connection, ids);
		}
		public void DeleteItemsUnconditional(List<ItemRevision> itemRevisionList)
		{
			DumpObjId("DeleteItemsUnconditional");
			try
			{
                // Associated file versions are looked up and their dynamic property cache is
                // cleared before the delete. The associations are read from the items while they
                // still exist.
                ClearItemAssociateFilesDynamicPropertyCache(itemRevisionList);
				ItemServices.Instance.DeleteItemsUnconditional(ConnectionManager.Instance.Connection, itemRevisionList);

				// All item iterations were deleted	so gather all item revision histories 
				List<ItemRevision> affectedItemRevisions = new List<ItemRevision>();
				foreach (ItemRevision itemRev in itemRevisionList)
				{
					// Iteration histories are read from the local cache after the server delete,
					// and every iteration found is evicted.
					affectedItemRevisions.InsertRange(affectedItemRevisions.Count, m_itemRevisionMgr.GetItemIterationHistory(itemRev));
				}

				Dump(affectedItemRevisions);
			}
			catch (Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Deletes an Item using the SDK's delete method.
		/// Assumes the given list of item objects are up to date (version is latest) otherwise an exception is thrown.
		/// </summary>
		/// <param name="itemRevisionList">List of items to delete.</param>
		public void DeleteItems(List<ItemRevision> itemRevisionList)
		{
			DumpObjId("DeleteItems");
			try
			{
                ClearItemAssociateFilesDynamicPropertyCache(itemRevisionList);

				ItemServices.Instance.DeleteItems(ConnectionManager.Instance.Connection, itemRevisionList);

				// All item iterations were deleted	so gather all item revision histories 
				List<ItemRevision> affectedItemRevisions = new List<ItemRevision>();
				foreach (ItemRevision itemRev in itemRevisionList)
				{
					// This is the same eviction as in DeleteItemsUnconditional.
					affectedItemRevisions.InsertRange(affectedItemRevisions.Count, m_itemRevisionMgr.GetItemIterationHistory(itemRev));
				}

				Dump(affectedItemRevisions);
			}
			catch (Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Deletes the given item revision.
		/// </summary>
		/// <param name="itemRevision">Item to delete.</param>
		public void DeleteItem(ItemRevision itemRevision)
		{
			DumpObjId("DeleteItem");
			try
			{
				// Delete the given item on the server
				List<ItemRevision> itemRevisions = new List<ItemRevision>();
				itemRevisions.Add(itemRevision);
				DeleteItems(itemRevisions);
			}
			catch (Exception)
			{
				throw;
			}
		}

        /// <summary>
        /// Delete Uncommitted Items by itemIteration as long as the passed in 
        /// itemRevision is not the latest commit.
        /// </summary>
        /// <param name="itemRevisionList">ItemRevision Objects for those iterations to delete</param>
        public void DeleteItemIterations(List<ItemRevision> itemRevisionList, bool ignoreExceptions = false)
        {
            DumpObjId("DeleteItemIterations");
            try
            {
                // Only attempt to delete non-committed items as a permission may not exist to do so
                List<ItemRevision> uncommittedRevisions = itemRevisionList.FindAll(delegate(ItemRevision item) { return item.IterationID != item.TipCommittedIterationId; });

                ItemServices.Instance.DeleteItemIterations(ConnectionManager.Instance.Connection, uncommittedRevisions);

                // Remove each item iterations lock from the reserved cache.
                itemRevisionList.ForEach(delegate(ItemRevision x) { m_reservedItemRevMasterIds.Remove(x.EntityMasterId); });

                // All item iterations were deleted	so gather all item revision histories 
                
                Dump(itemRevisionList);

				// refresh our tips in the cache after any deletion occurs
				m_itemRevisionMgr.SyncTipItemRevisions();
			}
			catch (Exception ex) // need to swallow the 'invalid reserve exception' when an item may not get ini the lock list 
            {
                // The exception message is compared to the lock-expire code string exactly. That
                // error is swallowed even when ignoreExceptions is false.
                if (!ex.Message.Equals(Connectivity.Explorer.Item.ItemDataMgr.LOCK_EXPIRE_EXCEPTION_CODE) && !ignoreExceptions)
                    throw;
            }
        }

        /// <summary>
        /// Delete Uncommitted Item by itemIteration as long as the passed in 
        /// itemRevision is not the latest commit.
        /// </summary>
        /// <param name="itemRev">ItemRevision Object for that iteration to delete</param>
        public void DeleteItemIteration(ItemRevision itemRev, bool ignoreExceptions = false)
        {
            if (itemRev == null)
                return;
            DumpObjId("DeleteItemIteration");
            try
            {
                // Delete the given item on the server
                List<ItemRevision> itemRevisions = new List<ItemRevision>(1);
                itemRevisions.Add(itemRev);
                DeleteItemIterations(itemRevisions, ignoreExceptions);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Deletes all item iterations associated with the supplied itemmaster id
        /// </summary>
        /// <param name="masterId">long</param>
        /// <returns>the item deletion status</returns>
        public Autodesk.Connectivity.WebServices.ItemDelStatus PurgeItemVersionsByMasterItemId(long masterId)
        {
            DumpObjId("PurgeItemVersionsByMasterItemId");

            return ItemServices.Instance.DeleteItemVersionsByMasterItemId(ConnectionManager.Instance.Connection, masterId);

        }



        /// <summary>
		/// Deletes all uncommitted items within the vault based on locked revision cache.
		/// </summary>
		public void DeleteUncommittedItems()
		{
			// Local reservation and failure records are cleared before the server call. If that
			// call throws, the local records are already empty.
			m_reservedItemRevMasterIds.Clear();
            m_failedReservedItemRevMasterIds.Clear();
			ItemServices.Instance.DeleteUncommittedItems(ConnectionManager.Instance.Connection, false);
		}

		/// <summary>
		/// Updates the promote components for the given item revisions and promotes them.
		/// </summary>
		/// <param name="itemRevs">Item revisions to update.</param>
		/// <param name="assignChildren">Whether to assign the children too.</param>
		/// <returns>The result of the promote operation.</returns>
        public ItemsAndFiles UpdatePromoteComponents(IEnumerable<ItemRevision> itemRevs, bool assignChildren = false)
        {
            ItemsAndFiles itemFiles = null;
            try
            {
                // This is the same duplicate-assignment setting that PromoteBOMComponents uses.
                // The promote step itself is shared through promoteComponentsAndGetResults.
                var bAssignFirstDuplicateItem = Connectivity.Explorer.Framework.ItemCOUIEnablementCache.Instance.AutoAssignFirstDuplicateItem;
                ItemServices.Instance.UpdatePromoteComponents(ConnectionManager.Instance.Connection, itemRevs, bAssignFirstDuplicateItem, assignChildren);
                itemFiles = promoteComponentsAndGetResults();
            }
            catch
            {
                throw;
            }
            return itemFiles;
        }

        /// <summary>
        /// Starts a promote components operation on the ItemService for the outstanding items to promote, procures the results, 
        /// and cleans up items in the case of a FF.
        /// </summary>
        /// <returns>Returns the results of the promote operation.</returns>
        private ItemsAndFiles promoteComponentsAndGetResults()
        {
            ItemsAndFiles itemFiles = null;
            DateTime timestamp = DateTime.MinValue;
            try
            {
                List<ItemRevision> primaryRevs = null;

                Autodesk.Connectivity.WebServices.GetPromoteOrderResults promoteOrderArray = ItemServices.Instance.GetPromoteComponentOrder(ConnectionManager.Instance.Connection, out timestamp);
                bool primaryProcessed = false;
                bool nonPrimaryProcessed = false;
                // The loop makes exactly two passes. The first sends the primary order array
                // through PromoteComponents together with the timestamp. The second sends the
                // non-primary array through PromoteComponentLinks. The flags below flip in that
                // order, so the primary set is always promoted before the links.
                while (!primaryProcessed || !nonPrimaryProcessed)
                {
                    // Primary pass group both PatE and PartE together.  Non-Primary pass group PatE and 
                    // Non-primary pass blank.
                    List<long> promoteOrder = new List<long>();
                    if (!primaryProcessed)
                    {
                        if (promoteOrderArray.PrimaryArray != null)
                            promoteOrder.AddRange(promoteOrderArray.PrimaryArray);
                    }
                    else
                    {
                        if (promoteOrderArray.NonPrimaryArray != null)
                            promoteOrder.AddRange(promoteOrderArray.NonPrimaryArray);
                    }

                    int promoteCount = promoteOrder.Count;
                    int setSize = CalculateSetSize(promoteCount);
                    // The order is sent in batches of setSize. For example, 2050 components use a
                    // set size of 150, which gives Ceiling(2050 / 150) = 14 batches: 13 of 150 and
                    // a last one of 2050 % 150 = 100. An empty order gives 0 batches, so no server
                    // call is made for that pass.
                    int loopCount = (int)Math.Ceiling((double)promoteCount / setSize);
                    for (int i = 1; i <= loopCount; ++i)
                    {
                        // Only the last batch can be partial. Its size is the remainder of
                        // promoteCount divided by setSize.
                        int count = ((i == loopCount) ? promoteCount % setSize : setSize);

                        // When the count divides exactly (for example 300 with a set size of 100),
                        // the remainder is 0. The last batch is then a full set, not an empty one.
                        if (count == 0)
                        {
                            count = setSize;
                        }

                        // Batch i starts at offset (i - 1) * setSize. With a set size of 100,
                        // batch 3 covers indexes 200 to 299.
                        List<long> promoteComponents = promoteOrder.GetRange((i - 1) * setSize, count);
                        if (!primaryProcessed)
                        {
                            ItemServices.Instance.PromoteComponents(ConnectionManager.Instance.Connection, timestamp, promoteComponents.ToArray());
                        }
                        else
                        {
                            ItemServices.Instance.PromoteComponentLinks(ConnectionManager.Instance.Connection, promoteComponents.ToArray());
                        }
                    }
                    if (!primaryProcessed)
                    {
                        // Once the primary array has finished, retrieve for the nonprimary.
                        primaryProcessed = true;
                    }
                    else
                    {
                        nonPrimaryProcessed = true;
                    }
                }
                // Results are read with the same timestamp that was returned by
                // GetPromoteComponentOrder. A null result is turned into a client exception, which
                // also triggers the cleanup in the catch block.
                itemFiles = GetResultsOfPromoteOrUpdate(timestamp);
                if (itemFiles == null)
                {
                    throw new ItemClientException(ItemClientException.ClientRestrictionCode.UNKNOWN_PROMOTE_ERROR);
                }
                primaryRevs = itemFiles.GetItemRevisions();
                if (primaryRevs != null)
                {
                    // Every returned item revision is cached with replacement and marked reserved,
                    // so the new items count as editable by this session.
                    if (primaryRevs.Any()) // donot process empty lists, causes excessive calls
                    {
                        foreach (ItemRevision item in primaryRevs)
                            this.AddItemToEditableItemRevs(item);
                    }
                }
                return itemFiles;
            }
            catch (Exception)
            {
                // The timestamp stays at DateTime.MinValue until GetPromoteComponentOrder returns,
                // so cleanup runs only when a promote was actually started on the server. A
                // failure before that point has created nothing, and the exception is simply
                // rethrown.
                if (timestamp != DateTime.MinValue) // Just promoted, so results are invalid.
                {
                    // If the failure came after results were read, those results are reused.
                    // Otherwise they are fetched once more by the same timestamp so the created
                    // iterations can be found.
                    if (itemFiles == null)
                        itemFiles = GetResultsOfPromoteOrUpdate(timestamp);

                    if (itemFiles != null)
                    {
                        var itemRevs = itemFiles.GetItemRevisions();
                        List<ItemRevision> itemRevsToDelete = new List<ItemRevision>();
                        // Only iterations whose status is not Proposed are deleted. The deletion
                        // passes ignoreExceptions as true, so a failure during cleanup cannot
                        // replace the exception being rethrown below.
                        itemRevs.Where(x => x.Status != ItemRevision.RevisionStatus.Proposed)
                                .ToList()
                                .ForEach(x => itemRevsToDelete.Add(x));
                        DeleteItemIterations(itemRevsToDelete, true);
                    }
                }
                throw;
            }
        }

        /// <summary>
        /// Item values are matched by iteration id. BOM row values are matched when either the
        /// row's parent or its child iteration is in the list.
        /// </summary>
        public void RemoveUncommittedPropValues(List<ItemRevision> items, bool bRemoveItemProperties, bool bRemoveBomRowProperties)
        {
            foreach (PropertyValue propVal in m_uncommittedPropValues.GetValues())
            {
                bool remove = false;

                if (bRemoveItemProperties && propVal.Entity is ItemRevision)
                {
                    remove = items.Find(item => item.EntityIterationId == propVal.Entity.EntityIterationId) != null;
                }
                else if (bRemoveBomRowProperties && propVal.Entity is BomRow)
                {
                    remove = items.Find(item => item.EntityIterationId == (propVal.Entity as BomRow).ChildItemIterationId
                                             || item.EntityIterationId == (propVal.Entity as BomRow).ParentItemIterationId) != null;
                }

                if (remove)
                {
                    m_uncommittedPropValues.RemoveValue(propVal.Entity, propVal.PropertyDefinition);
                }
            }
        }

        private void UpdateItemProperties(List<PropertyValue> itemPropValues)
        {
            if (itemPropValues.Count > 0)
            {
                // Group property values by owning entity.
                Dictionary<long, List<PropertyValue>> groupedPropValues = new Dictionary<long, List<PropertyValue>>();

                foreach (PropertyValue val in itemPropValues)
                {
                    // Values are grouped by RevisionID. The keys array and the parameter arrays
                    // below both come from this same dictionary, so they stay in matching order.
                    if (groupedPropValues.ContainsKey((val.Entity as ItemRevision).RevisionID))
                    {
                        groupedPropValues[(val.Entity as ItemRevision).RevisionID].Add(val);
                    }
                    else
                    {
                        List<PropertyValue> propVals = new List<PropertyValue>() { val };
                        groupedPropValues.Add((val.Entity as ItemRevision).RevisionID, propVals);
                    }
                }

                List<Autodesk.Connectivity.WebServices.PropInstParamArray> propInstParamArrays = new List<Autodesk.Connectivity.WebServices.PropInstParamArray>();

                // Iterate through each entity marshalling property type and value
                // data for the SDK call.
                foreach (KeyValuePair<long, List<PropertyValue>> rowProps in groupedPropValues)
                {
                    List<Autodesk.Connectivity.WebServices.PropInstParam> properties = new List<Autodesk.Connectivity.WebServices.PropInstParam>();

                    foreach (PropertyValue val in rowProps.Value)
                    {
                        Autodesk.Connectivity.WebServices.PropInstParam param = new Autodesk.Connectivity.WebServices.PropInstParam();
                        param.PropDefId = val.PropertyDefinition.Id;
                        // Only the Kind of a date is relabeled to Local; the clock value is not
                        // converted. For example, 10:00 marked UTC is sent as 10:00 local.
                        if (val.Value is DateTime)
                        {
                            DateTime correctLocal = (DateTime)val.Value;
                            if (correctLocal.Kind != DateTimeKind.Local)
                            {
                                correctLocal = DateTime.SpecifyKind(correctLocal, DateTimeKind.Local);
                            }
                            param.Val = correctLocal;
                        }
                        else
                        {
                            param.Val = val.Value;
                        }
                        properties.Add(param);
                    }

                    propInstParamArrays.Add(new Autodesk.Connectivity.WebServices.PropInstParamArray() { Items = properties.ToArray() });
                }

                // Perform the property update.
                ItemServices.Instance.UpdateItemProperties(ConnectionManager.Instance.Connection, groupedPropValues.Keys.ToArray(), propInstParamArrays.ToArray());
            }
        }

		/// <summary>
		/// Posts the property edits to the server, and clears UOS from the client side cache.
		/// </summary>
		public void PostUDPEditsToServer()
		{
            List<PropertyValue> itemPropValues = new List<PropertyValue>();
            Dictionary<long, Dictionary<long, List<PropertyValue>>> groupedBomPropValues = new Dictionary<long, Dictionary<long, List<PropertyValue>>>();

            // Separate uncommitted property values for BOM rows and items.
            foreach (PropertyValue val in m_uncommittedPropValues.GetValues())
            {
                // Internal and system properties are skipped. They are neither posted nor removed,
                // so they remain in the uncommitted set.
                if (val.PropertyDefinition.IsInternal || val.PropertyDefinition.IsSystem)
                {
                    // Do not dump internal/system properties
                    continue;
                }

                if (val.Entity is ItemRevision)
                {
                    itemPropValues.Add(val);

                    // Remove from uncommitted to prevent duplicate update.
                    m_uncommittedPropValues.RemoveValue(val.Entity, val.PropertyDefinition);

                    // Clear the property cache so we get the updated value next time we ask for it.
                    PropertyUtils.ClearPropertyCache(ConnectionManager.Instance.Connection, val.Entity, new List<PropertyDefinition>() { val.PropertyDefinition });
                }
                else if (val.Entity is BomRow)
                {
                    // BOM row values are grouped first by parent iteration id and then by BOM link
                    // id. Each parent then gets one association update call.
                    long parentIid = (val.Entity as BomRow).ParentItemIterationId;
                    long bomLinkId = (val.Entity as BomRow).ItemBomLinkId;

                    Dictionary<long, List<PropertyValue>> rowsToPropVals = null;
                    if (!groupedBomPropValues.TryGetValue(parentIid, out rowsToPropVals))
                    {
                        rowsToPropVals = new Dictionary<long, List<PropertyValue>>();
                        groupedBomPropValues.Add(parentIid, rowsToPropVals);
                    }

                    List<PropertyValue> rowPropVals = null;
                    if (!rowsToPropVals.TryGetValue(bomLinkId, out rowPropVals))
                    {
                        rowPropVals = new List<PropertyValue>();
                        rowsToPropVals.Add(bomLinkId, rowPropVals);
                    }

                    rowPropVals.Add(val);

                    // Remove from uncommitted to prevent duplicate update.
                    m_uncommittedPropValues.RemoveValue(val.Entity, val.PropertyDefinition);

                    // Clear the property cache so we get the updated value next time we ask for it.
                    PropertyUtils.ClearPropertyCache(ConnectionManager.Instance.Connection, val.Entity, new List<PropertyDefinition>() { val.PropertyDefinition });
                }
            }

            if (itemPropValues.Count > 0)
            {
                UpdateItemProperties(itemPropValues);
            }

            if (groupedBomPropValues.Count > 0)
            {
                // Map all of the bom link IDs to parent IDs.
                Autodesk.Connectivity.WebServices.ItemAssoc[] itemBomLinks = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.WebServiceManager.ItemService.GetItemBOMAssociationsByItemIds(groupedBomPropValues.Select(x => x.Key).ToArray(), true);

                // Iterate all parents and assign UDP values
                foreach (KeyValuePair<long, Dictionary<long, List<PropertyValue>>> parentPropsPair in groupedBomPropValues)
                {
                    List<long> refIds = new List<long>();
                    List<Autodesk.Connectivity.WebServices.ItemAssocPropArray> assocProps = new List<Autodesk.Connectivity.WebServices.ItemAssocPropArray>();

                    // index advances only when a link passes the check, so refIds and assocProps
                    // stay parallel. Entry n of one always describes entry n of the other.
                    int index = 0;
                    foreach (KeyValuePair<long, List<PropertyValue>> rowPropsPair in parentPropsPair.Value)
                    {
                        // Check to see if the BOM Link actually belongs to this item.
                        if (itemBomLinks != null && itemBomLinks.Any(assoc => assoc.Id == rowPropsPair.Key))
                        {
                            refIds.Insert(index, rowPropsPair.Key);
                            // The array is sized to the number of edited values on this row, and
                            // each PropInstParam value is placed by propIndex.
                            assocProps.Insert(index, new Autodesk.Connectivity.WebServices.ItemAssocPropArray() { Items = new Autodesk.Connectivity.WebServices.ItemAssocProp[rowPropsPair.Value.Count] });

                            int propIndex = 0;
                            foreach (PropertyValue val in rowPropsPair.Value)
                            {
                                Autodesk.Connectivity.WebServices.ItemAssocProp curProp = new Autodesk.Connectivity.WebServices.ItemAssocProp();
                                curProp.AssocId = refIds[index];
                                curProp.PropDefId = val.PropertyDefinition.Id;

                                if (val.Value is DateTime)
                                {
                                    DateTime correctLocal = (DateTime)val.Value;
                                    if (correctLocal.Kind != DateTimeKind.Local)
                                    {
                                        correctLocal = DateTime.SpecifyKind(correctLocal, DateTimeKind.Local);
                                    }
                                    curProp.Val = correctLocal;
                                    // A DateTime value is always sent with the DateTime type,
                                    // whatever the property definition says.
                                    curProp.ValTyp = Autodesk.Connectivity.WebServices.DataType.DateTime;
                                }
                                else
                                {
                                    curProp.Val = val.Value;
                                    // For values that are not DateTime, the wire type follows the
                                    // property definition's data type.
                                    if (val.PropertyDefinition.DataType == PropertyDefinition.EDataType.Text)         // "m_getString")
                                    {
                                        curProp.ValTyp = Autodesk.Connectivity.WebServices.DataType.String;
                                    }
                                    else if (val.PropertyDefinition.DataType == PropertyDefinition.EDataType.Bool)        // m_bgetBoolean
                                    {
                                        curProp.ValTyp = Autodesk.Connectivity.WebServices.DataType.Bool;
                                    }
                                    else if (val.PropertyDefinition.DataType == PropertyDefinition.EDataType.Number)      //"m_getDouble"
                                    {
                                        curProp.ValTyp = Autodesk.Connectivity.WebServices.DataType.Numeric;
                                    }
                                    else if (val.PropertyDefinition.DataType == PropertyDefinition.EDataType.DateTime)
                                    {
                                        curProp.ValTyp = Autodesk.Connectivity.WebServices.DataType.DateTime;
                                    }
                                    else
                                        continue;
                                }

                                assocProps[index].Items[propIndex] = curProp;
                                ++propIndex;
                            }

                            ++index;
                        }
                    }

                    // Post updates to server.
                    if (refIds.Count() > 0)
                    {
                        Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.WebServiceManager.ItemService.UpdateItemBOMAssociationProperties(parentPropsPair.Key, refIds.ToArray(), assocProps.ToArray());
                    }
                }
            }
		}

		/// <summary>
		/// Updates the server version with the specified items.
		/// </summary>
		/// <param name="itemRevisionList">Item revisions to update and commit.</param>
		/// <returns>List of updated item revision objects.</returns>
		/// <remarks>Prior to calling, one of the following should be done:
		/// 1. the Item::Edit method has been called OR
		/// 2. the revision ID of modified item is equal to the tip revision ID on the server
		/// Also sets ItemRevision.ErrorCode to OUT_OF_DATE if the item revision is out of date with respect to the server.</remarks>
		public List<ItemRevision> UpdateAndCommitItems(List<ItemRevision> itemRevisionList)
		{
			DumpObjId("UpdateAndCommitItems");

			List<ItemRevision> revisionsToSync = new List<ItemRevision>();

			try
			{
				if (itemRevisionList.Any())
				{
					// Limit the update to only modified item iterations.  Server doesn't like update commands
					// with no real changes in it
					List<ItemRevision> filteredItemRevisionList = itemRevisionList.FindAll(delegate(ItemRevision item) { return item.IterationID != item.TipCommittedIterationId; });

					// Set up because some code paths may not set up the item revisions properly
					PropertyDefinition titleCoProp = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyDefinition("Title(Item,CO)");
					PropertyDefinition descrCoProp = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyDefinition("Description(Item,CO)");
					PropertyDefinition unitsProp = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyDefinition("Units");
					PropertyDefinition unitIdProp = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyDefinition("UnitId");
					foreach (ItemRevision itemRev in filteredItemRevisionList)
					{
						object value = null;
						if (TryGetUncommittedPropValueChange(itemRev, titleCoProp, out value))
						{
							// remove the uncommitted prop value cache for this property
							ClearUncommittedPropValueChange(itemRev, titleCoProp);
							// NOTE: the item record caching is now different (and will not update), so setting it here
							itemRev.Title = value as String;
						}
						if (TryGetUncommittedPropValueChange(itemRev, descrCoProp, out value))
						{
							// remove the uncommitted prop value cache for this property
							ClearUncommittedPropValueChange(itemRev, descrCoProp);
							// NOTE: the item record caching is now different (and will not update), so setting it here
							itemRev.Description = value as String;
						}
						if (TryGetUncommittedPropValueChange(itemRev, unitsProp, out value))
						{
							// remove the uncommitted prop value cache for this property
							ClearUncommittedPropValueChange(itemRev, unitsProp);
							// NOTE: the item record caching is now different (and will not update), so setting it here
							itemRev.Unit = value as String;
						}
						if (TryGetUncommittedPropValueChange(itemRev, unitIdProp, out value))
						{
							// remove the uncommitted prop value cache for this property
							ClearUncommittedPropValueChange(itemRev, unitIdProp);
							// NOTE: the item record caching is now different (and will not update), so setting it here
							itemRev.UnitOfMeasureId = (long)value;
						}
					}

					ItemServices.Instance.UpdateAndCommitItems(ConnectionManager.Instance.Connection, filteredItemRevisionList);
					foreach (ItemRevision itemRev in itemRevisionList)
					{
						ClearUncommittedEdits(itemRev);
						// A committed item is no longer counted as reserved by this session.
						m_reservedItemRevMasterIds.Remove(itemRev.MasterId);
					}

					// Must refresh the cache otherwise subsequent updates will not work
					// because the cache version will be outdated compared to that on the server.
					revisionsToSync.AddRange(SyncToServerTips(itemRevisionList, true));
				}
			}
			catch (Exception)
			{
				throw;
			}
			return revisionsToSync;
		}

		/// <summary>
		/// Updates the server version with the specified item.
		/// </summary>
		/// <param name="itemRevision">Item to update and commit.</param>
		/// <returns>Updated ItemRevision object.</returns>
		/// <remarks>Prior to calling, one of the following should be done:
		/// 1. the Item::Edit method has been called OR
		/// 2. the revision ID of modified item is equal to the tip revision ID on the server
		/// Also sets ItemRevision.ErrorCode to OUT_OF_DATE if the item revision is out of date with respect to the server.</remarks>
		public ItemRevision UpdateAndCommitItem(ItemRevisionExplorerObject itemRevision)
		{
			DumpObjId("UpdateAndCommitItem");

			List<ItemRevision> revisionList = new List<ItemRevision>();
			revisionList.Add(itemRevision.ItemRevision);

			List<ItemRevision> updatedItemRevs = UpdateAndCommitItems(revisionList);
			if (updatedItemRevs.Count > 0)
			{
				return updatedItemRevs[0];
			}
			return null;
		}

        public PromoteBOMComponentsResults PromoteBOMComponents(IEnumerable<BOMComponent> components, bool createAllChildren = false)
        {
            Dictionary<BOMComponent, ItemRevision> bomCompsToItemRevs = new Dictionary<BOMComponent, ItemRevision>();
            ItemsAndFiles namesAndFiles = null;
            try
            {
                List<long> componentIds = new List<long>(components.Select(component => component.Id));

                bool bAssignFirstDuplicateItem = Connectivity.Explorer.Framework.ItemCOUIEnablementCache.Instance.AutoAssignFirstDuplicateItem;

                // The duplicate-assignment choice comes from the shared enablement cache.
                // createAllChildren maps to ALL, otherwise NONE.
                ItemServices.Instance.AddComponentsToPromote(ConnectionManager.Instance.Connection, componentIds, bAssignFirstDuplicateItem, createAllChildren ? Autodesk.Connectivity.WebServices.ItemAssignAll.ALL : Autodesk.Connectivity.WebServices.ItemAssignAll.NONE);
                namesAndFiles = promoteComponentsAndGetResults();

                long[] itemRevIds = ItemServices.Instance.FindLatestItemRevisionIdsByBomComponentIds(ConnectionManager.Instance.Connection, componentIds.ToArray());

                Dictionary<long, BOMComponent> itemRevIdsFailed = new Dictionary<long, BOMComponent>();
                // This loop relies on the server returning one id per component, in the same order
                // as componentIds. A negative id means no item was found for that component, and
                // the whole operation fails.
                for (int i = 0; i < itemRevIds.Count(); i++)
                {
                    long componentId = componentIds[i];
                    long itemRevId = itemRevIds[i];
                    if (itemRevId < 0)
                    {
                        throw new System.Exception(Resource.unableToFindItemForBomComp);
                    }

                    BOMComponent bomComp = components.First(component => component.Id == componentIds[i]);
                    ItemRevision updatedItemRev = namesAndFiles.GetItemRevisions().FirstOrDefault(itemRevision => itemRevision.Id == itemRevIds[i]);

                    // Components whose item was not among the promote results are collected by
                    // revision id and fetched again in one bulk call below.
                    if (updatedItemRev == null)
                        itemRevIdsFailed[itemRevId] = bomComp;  // we didn't get it in the last pull, so we can try again
                    else
                        bomCompsToItemRevs[bomComp] = updatedItemRev;
                }

                // failed to acquire these with primary pull, so try one more time as this case has been observed
                if (itemRevIdsFailed.Any())
                {
                    List<ItemRevision> updatedItemRevsFetched = ItemServices.Instance.GetItemRevisionsByItemRevisionIds(ConnectionManager.Instance.Connection, itemRevIdsFailed.Keys.ToArray(), false);
                    foreach (ItemRevision itemRev in updatedItemRevsFetched)
                    {
                        // Dictionary.Add throws if this component already has an entry. The lookup
                        // throws if the server returns a revision id that was not requested.
                        bomCompsToItemRevs.Add(itemRevIdsFailed[itemRev.RevisionID], itemRev);  // this will always exist
                    }
                }
            }
            catch
            {
                // Every iteration created by the promote is deleted before the exception is
                // rethrown, whether or not the mapping step had started.
                if (namesAndFiles != null && namesAndFiles.GetItemRevisions().Count > 0)
                {
                    // Delete all failed item iterations that were created during the promote.
                    DeleteItemIterations(namesAndFiles.GetItemRevisions(), false);
                }
                throw;
            }

            return new PromoteBOMComponentsResults(bomCompsToItemRevs, namesAndFiles);
        }

        /// <summary>
        /// Orders of up to 2000 components go out 100 at a time, and larger orders 150 at a time.
        /// So 2000 components take 20 calls, while 2001 take Ceiling(2001 / 150) = 14.
        /// </summary>
        private int CalculateSetSize(int totalComponents)
		{
			if (totalComponents <= 2000)
			{
				return 100;
			}
			return 150;
		}

        /// <summary>
		/// Updates the revision number for an item.
		/// </summary>
		/// <param name="itemRevision">Item revision.</param>
		/// <returns>The result of the operation.</returns>
        public ItemRevision UpdateItemRevisionNumber(ItemRevision itemRevision)
        {
            DumpObjId("UpdateItemRevisionNumber");
            ItemRevision newItemRevision = ItemServices.Instance.UpdateRevisionDefinitionAndNumbers(ConnectionManager.Instance.Connection, itemRevision, itemRevision.RevisionSchemeId, itemRevision.Revision, string.Empty);
            m_itemRevisionMgr.Add(newItemRevision, true);
            // After a revision number change the item is no longer treated as reserved here, and
            // the returned revision replaces the cached one.
            m_reservedItemRevMasterIds.Remove(newItemRevision.EntityMasterId);
            return newItemRevision;
        }

        /// <summary>
        /// Updates file associations on the specific file associations marked as dirty.
        /// </summary>
        /// <param name="itemRevision">Item revision to update.</param>
        public ItemRevision UpdateFileAssociations(ItemRevision itemRevision, bool bUpdateCompositions, bool bUpdateAttachments)
        {
            ItemRevision returnedItemRevision = null;

            if (bUpdateCompositions)
            {
                if (itemRevision.FileAssociations == null)
                {
                    if (itemRevision.FileAssociations == null || !itemRevision.FileAssociations.Exists(FileAssociation.AssociationType.PRIMARY))
                    {
                        itemRevision.GetFileAssociations(ConnectionManager.Instance.Connection,
                            FileAssociation.AssociationType.PRIMARY);
                    }

                    if (itemRevision.FileAssociations == null || !itemRevision.FileAssociations.Exists(FileAssociation.AssociationType.CAD))
                    {
                        itemRevision.GetFileAssociations(ConnectionManager.Instance.Connection,
                            FileAssociation.AssociationType.CAD);
                    }
                }

                FileAssociations fileAssocs = itemRevision.FileAssociations;

                List<long> attachments = new List<long>();
                List<long> derivatives = new List<long>();
                List<long> links = new List<long>();
                List<long> presentations = new List<long>();

                long primaryItemIH = 0;
                bool primaryIsNew = false;

                // iterate through basic primary and cad set of associations
                // because we want to rebuild each
                List<FileAssociation> items = fileAssocs.Get(FileAssociation.AssociationType.PRIMARY);
                items.AddRange(fileAssocs.Get(FileAssociation.AssociationType.CAD));

                foreach (FileAssociation fileAssoc in items)
                {
                    // If several primary links appear, the last one seen sets the primary
                    // iteration.
                    if (fileAssoc.FileLinkType == ItemFileLinkType.Primary_X_File)
                    {
                        primaryItemIH = fileAssoc.FileIterationID;
                    }
                    else if (fileAssoc.FileLinkType == ItemFileLinkType.Primary_X_File_NEW)
                    {
                        primaryItemIH = fileAssoc.FileIterationID;
                        primaryIsNew = true;
                    }
                    else if (fileAssoc.FileLinkType == ItemFileLinkType.Original_X_File)
                    {
                        attachments.Add(fileAssoc.FileIterationID);
                    }
                    else if (fileAssoc.FileLinkType == ItemFileLinkType.Manifestation_X_File)
                    {
                        presentations.Add(fileAssoc.FileIterationID);
                    }
                    else if (fileAssoc.FileLinkType == ItemFileLinkType.Visualization_X_File)
                    {
                        links.Add(fileAssoc.FileIterationID);
                    }
                    else if (fileAssoc.FileLinkType == ItemFileLinkType.Derivative_X_File)
                    {
                        derivatives.Add(fileAssoc.FileIterationID);
                    }
                }

                returnedItemRevision = ItemServices.Instance.UpdateItemFileAssociations(ConnectionManager.Instance.Connection, itemRevision, primaryItemIH, primaryIsNew,
                    attachments, presentations, links, derivatives);
            }

            if (bUpdateAttachments)
            {
                if (itemRevision.FileAssociations == null || !itemRevision.FileAssociations.Exists(FileAssociation.AssociationType.ATTACHMENT))
                {
                    itemRevision.GetFileAssociations(ConnectionManager.Instance.Connection,
                            FileAssociation.AssociationType.ATTACHMENT);
                }

                FileAssociations fileAssocs = itemRevision.FileAssociations;
                List<PinnedAttachment> pinnedAttachments = new List<PinnedAttachment>();
                foreach (FileAssociation fileAssoc in fileAssocs.Get(FileAssociation.AssociationType.ATTACHMENT))
                {
                    pinnedAttachments.Add(new PinnedAttachment(fileAssoc.FileIterationID, fileAssoc.IsPinned));
                }
                // When both flags are set, the attachment update result is returned and the
                // composition result is dropped.
                returnedItemRevision = ItemServices.Instance.UpdateAttachments(ConnectionManager.Instance.Connection, itemRevision, pinnedAttachments);
            }

            return returnedItemRevision;
        }

		/// <summary>
		/// Remove a cached file association
		/// </summary>
		/// <param name="itemRevision"></param>
		/// <param name="delFileAssociation"></param>
		public ItemRevision RemoveFileAssociation(ItemRevision itemRevision, FileAssociation delFileAssociation)
		{
			ItemRevision returnedItemRevision = null;

			if (delFileAssociation.Type == FileAssociation.AssociationType.PRIMARY)
			{
				if (itemRevision.FileAssociations == null || !itemRevision.FileAssociations.Exists(FileAssociation.AssociationType.PRIMARY))
				{
					itemRevision.GetFileAssociations(ConnectionManager.Instance.Connection,
						FileAssociation.AssociationType.PRIMARY);
				}

				// The association is removed locally first, and the full category is then re-sent
				// to the server.
				itemRevision.FileAssociations.Remove(delFileAssociation);

				returnedItemRevision = UpdateFileAssociations(itemRevision, true, false);
			}
			else if (delFileAssociation.Type == FileAssociation.AssociationType.CAD)
			{
				if (itemRevision.FileAssociations == null || !itemRevision.FileAssociations.Exists(FileAssociation.AssociationType.CAD))
				{
					itemRevision.GetFileAssociations(ConnectionManager.Instance.Connection,
						FileAssociation.AssociationType.CAD);
				}

				itemRevision.FileAssociations.Remove(delFileAssociation);

				returnedItemRevision = UpdateFileAssociations(itemRevision, true, false);
			}
			else if (delFileAssociation.Type == FileAssociation.AssociationType.ATTACHMENT)
			{
				if (itemRevision.FileAssociations == null || !itemRevision.FileAssociations.Exists(FileAssociation.AssociationType.ATTACHMENT))
				{
					itemRevision.GetFileAssociations(ConnectionManager.Instance.Connection,
						FileAssociation.AssociationType.ATTACHMENT);
				}

				itemRevision.FileAssociations.Remove(delFileAssociation);

				returnedItemRevision = UpdateFileAssociations(itemRevision, false, true);
			}
			return returnedItemRevision;
		}

        /// <summary>
        /// Reset the item attachments to match the supplied attachment details.
        /// </summary>
        /// <param name="itemRevision">The item to update</param>
        /// <param name="fileAttachments">The file attachment information</param>
        public ItemRevision ResetAttachments(ItemRevision itemRevision, List<FileAssociation> fileAttachments)
        {
            List<PinnedAttachment> pinnedAttachments = new List<PinnedAttachment>();
            foreach (FileAssociation fileAttachment in fileAttachments)
            {
                pinnedAttachments.Add(new PinnedAttachment(fileAttachment.FileIterationID, fileAttachment.IsPinned));
            }

            if (itemRevision.FileAssociations != null && itemRevision.FileAssociations.Exists(FileAssociation.AssociationType.ATTACHMENT))
            {
                // Cached attachments are emptied before the supplied set is added, so the local
                // copy matches what is sent.
                itemRevision.FileAssociations.Get(FileAssociation.AssociationType.ATTACHMENT).Clear();
            }

            itemRevision.AddFileAssociations(fileAttachments);

            return ItemServices.Instance.UpdateAttachments(ConnectionManager.Instance.Connection, itemRevision, pinnedAttachments);
        }

		/// <summary>
		/// Creates a new Item Revision.
		/// </summary>
		/// <param name="categoryId">Category of new item.</param>
		/// <returns>ItemRevision object of created Item.</returns>
		public ItemRevision CreateItemRevision(long categoryId)
		{
			DumpObjId("CreateItemRevision");

            // User-defined property definitions are reset before creating, reserving or
            // batch-editing items.
            PropertyManager.ClearUserDefinedPropertyDefinitions();

			ItemRevision iRev = ItemServices.Instance.CreateItemRevision(ConnectionManager.Instance.Connection, categoryId);
			if (iRev != null)
			{
				m_itemRevisionMgr.Add(iRev, false);
				m_itemRevisionMgr.UpdateItemRevisionHistory(iRev);
				// A newly created item counts as reserved by this session.
				m_reservedItemRevMasterIds.Add(iRev.EntityMasterId);
			}

			// initialize UDP values for user defined properties
			EntityCategory searchCategory = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetCategoryFromId(categoryId);

			Connectivity.Request.Foundation.Requests.GetPropertyDefinitions request =
				new Connectivity.Request.Foundation.Requests.GetPropertyDefinitions(ConnectionManager.Instance.Connection, "ITEM");
			request.CategoryFilter = searchCategory;
			Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

			List<PropertyValue> itemPropValues = new List<PropertyValue>();
			foreach (PropertyDefinition propDef in request.Result.Values)
			{
				// Each property definition of the category is posted immediately with its default
				// value.
				PropertyValue propValue = new PropertyValue(iRev, propDef, propDef.DefaultValue);
				itemPropValues.Add(propValue);
			}

			UpdateItemProperties(itemPropValues);

			return iRev;
		}

		/// <summary>
		/// Retrieves the item revision given. Will cause the item to be reserved if it is not already reserved.
		/// </summary>
		/// <param name="itemRevision">item revision.</param>
		/// <returns>The reserved item revision.</returns>
        public ItemRevision EditItemRevisionOnDemand(ItemRevision itemRevision, bool checkForVersionChange = true, bool addToFailedOnError = true)
        {
            // If the item is already reserved, the cached tip is returned without contacting the
            // server, and checkForVersionChange is not consulted.
            if (IsReserved(itemRevision.EntityMasterId))
            {
                return m_itemRevisionMgr.GetTipItemRevision(itemRevision.EntityMasterId, false);
            }

            // The tip is re-read from the server before reserving. When checkForVersionChange is
            // set, a caller whose version differs from the server tip gets an exception even
            // though the reservation has already been made.
            var currentTip = m_itemRevisionMgr.GetTipItemRevision(itemRevision.EntityMasterId, true);
            var newEditRev = EditItemRevision(itemRevision, true);
            if (checkForVersionChange && itemRevision.VersionNumber != currentTip.VersionNumber)
            {
                throw new ReserveReturnedNewItemVersionException(Connectivity.Explorer.Item.Resource.ReserveOnDemandNewVersionOfItemFound);
            }

            return newEditRev;
        }

        /// <summary>
        /// Retrieves the item revision given. Will cause the item to be reserved if it is not already reserved.
        /// </summary>
        /// <param name="itemRevision">item revision.</param>
        /// <returns>The reserved item revision.</returns>
        public ItemRevision EditItemRevision(ItemRevision itemRevision, bool addToFailedOnError = true)
		{
			DumpObjId("EditItemRevision");

            // A stale failure record is dropped before retrying, so ItemFailedReserve reflects
            // only this attempt.
            if (m_failedReservedItemRevMasterIds.ContainsKey(itemRevision.EntityMasterId))
            {
                m_failedReservedItemRevMasterIds.Remove(itemRevision.EntityMasterId);
            }

			if (this.IsReserved(itemRevision.EntityMasterId))
			{
				return m_itemRevisionMgr.GetTipItemRevision(itemRevision.EntityMasterId, false);
			}

            ItemRevision editItemRevision = null;
            
            PropertyManager.ClearUserDefinedPropertyDefinitions();
			try
            {
                editItemRevision = ItemServices.Instance.EditItemRevision(ConnectionManager.Instance.Connection, itemRevision);
            }
			catch (Exception ex) // This rethrow exception is required to signal failure on down level calls (i.e. ILock vs ILock_Multi)
            {
                // The failure is stored per master id. GetItemReserveFailureErrorText can then
                // report it later.
                if (addToFailedOnError)
                {
                    m_failedReservedItemRevMasterIds[itemRevision.EntityMasterId] = ex; // keep in your back pocket in case of failure
                }
                throw;
            }

            if (editItemRevision != null)
			{
                // Link information from the caller's object is carried onto the revision the
                // server returns.
                if (itemRevision.LinkInfo != null)
                    editItemRevision.LinkInfo = itemRevision.LinkInfo;

				// A single reserve replaces the cached copy, while EditItemRevisions below adds
				// without replacing.
				m_itemRevisionMgr.Add(editItemRevision, true);
				m_reservedItemRevMasterIds.Add(editItemRevision.EntityMasterId);
            }

            // Local BOM edits for this parent are discarded once a fresh reservation is made.
            this.ClearUncommittedEdits(editItemRevision);

            return editItemRevision;
		}

		public List<ItemRevision> EditItemRevisions(List<ItemRevision> itemRevisions)
		{
			DumpObjId("EditItemRevisions");

			if (itemRevisions == null)
			{
				return null;
			}

			List<ItemRevision> editItemRevisions = new List<ItemRevision>(itemRevisions.Count);

			PropertyManager.ClearUserDefinedPropertyDefinitions();
			// On a null input list this method returns null rather than an empty list.
			editItemRevisions = ItemServices.Instance.EditItemRevisions(ConnectionManager.Instance.Connection, itemRevisions);

			if (editItemRevisions != null)
			{
				foreach (ItemRevision itemRev in editItemRevisions)
				{
					m_itemRevisionMgr.Add(itemRev, false);
					m_reservedItemRevMasterIds.Add(itemRev.EntityMasterId);
				}
			}
			return editItemRevisions;
		}

		public void AddItemToEditableItemRevs(ItemRevision itemRevision)
		{
			DumpObjId("AddItemToEditableItemRevs");

			m_itemRevisionMgr.Add(itemRevision, true);
			m_reservedItemRevMasterIds.Add(itemRevision.EntityMasterId);
		}

		public void UpdateItemRevHistory(ItemRevision itemRevision)
		{
			DumpObjId("UpdateItemRevHistory");
			m_itemRevisionMgr.UpdateItemRevisionHistory(itemRevision);
		}

		/// <summary>
		/// Returns true if the specific item is already reserved.
		/// </summary>
		/// <param name="itemRevision">The item to check.</param>
		/// <returns>True if the item is already reserved.</returns>
		public bool IsReserved(ItemRevision itemRevision)
		{
			DumpObjId("IsReserved");
			return IsReserved(itemRevision.EntityMasterId);
		}

		public bool IsReserved(long itemRevisionMasterId)
		{
			DumpObjId("IsReserved");
			return m_reservedItemRevMasterIds.Contains(itemRevisionMasterId);
		}

		/// <summary>
		/// Updates only the tip revision in memory cache with the server version.
		/// </summary>
		/// <param name="itemRevision">Item revision to update.</param>
		/// <returns>An item object with the synchronized tip version.</returns>
		public ItemRevision SyncToServerTip(ItemRevision itemRevision, bool refresh = false)
		{
			DumpObjId("SyncToServerTip");
			if (itemRevision != null)
			{
				Dump(itemRevision);
				// Occurrence trees are cleared whenever a tip is re-synced, since they may refer
				// to the old iteration.
				ClearOccurrences();

				return m_itemRevisionMgr.GetTipItemRevision(itemRevision.MasterId, refresh);
			}
			return null;
		}

		/// <summary>
		/// Updates only the tip revisions in memory cache with the server version.
		/// </summary>
		/// <param name="itemRevs">Item revisions to update.</param>
		/// <returns>Item objects with the synchronized tip version.</returns>
		public List<ItemRevision> SyncToServerTips(IEnumerable<ItemRevision> itemRevs, bool refresh = false)
		{
			DumpObjId("SyncToServerTips");
			List<ItemRevision> updatedItemRevs = null;
			// Both a null and an empty input return null, not an empty list.
			if (itemRevs == null || itemRevs.Count() == 0)
				return null;

			ClearOccurrences();
			foreach (ItemRevision itemRev in itemRevs)
			{
				Dump(itemRev);
			}
			updatedItemRevs = m_itemRevisionMgr.GetTipItemRevisions(itemRevs.Select(x => x.MasterId).ToList<long>(), refresh);

			return updatedItemRevs;
		}

		/// <summary>
		/// Gets all unused item numbers and returns to the vault
		/// </summary>
		public void DeleteUnusedItemNumbers(List<long> itemMasterIds)
		{
			DumpObjId("DeleteUnusedItemNumbers");
			ItemServices.Instance.DeleteUnusedItemNumbers(ConnectionManager.Instance.Connection, itemMasterIds);
		}

		public void AddItemRevisionToCache(ItemRevision itemRevision)
		{
			DumpObjId("AddItemRevisionToCache");
			m_itemRevisionMgr.Add(itemRevision, false);
		}

		/// <summary>
		/// Adds the specified Item to the tree.
		/// </summary>
        /// <param name="itemRevision">Item Revisions to add.</param>
        /// <param name="replace">True if we wish to replace </param>
		public void AddItemRevisionToCache(ItemRevision itemRevision, bool replace)
		{
			DumpObjId("AddItemRevisionToCache");
			m_itemRevisionMgr.Add(itemRevision, replace);
		}

		public void AddItemRevisionsToCache(IEnumerable<ItemRevision> itemRevisions, bool replace)
		{
			DumpObjId("AddItemRevisionsToCache");

			m_itemRevisionMgr.Add(itemRevisions, replace);
		}

		public void SetItemRevisionsToCache()
		{
			DumpObjId("SetItemRevisionsToCache");

			m_itemRevisionMgr.SetTipItemRevisionList(ItemServices.Instance.GetTipItemRevisions(ConnectionManager.Instance.Connection));
		}

		public BOMLinkAndRevisions GetAllBOMLinksAndRevisionsByDate(ItemRevision ir, DateTime dateOfInterest,
			BOMLinkAndRevisions.BOMType type, BOMLinkAndRevisions.BOMViewEditOptions options, bool replaceInCache, bool updateOccurrence)
		{
			DumpObjId("GetAllBOMLinksAndRevisionsByDate");

			BOMLinkAndRevisions AllBOMLinkAndRevisions = null;
			// The cached BOM is reused only while caching is switched on and the same revision
			// object (compared by reference), date, type and options are requested.
			if (m_useCurrentCachedBom &&
				m_currentCachedBom != null &&
				m_currentCachedItemRevision == ir &&
				m_currentCachedDateOfInterest == dateOfInterest &&
				m_currentCachedBomType == type &&
				m_currentCachedBomViewOptions == options)
			{
				AllBOMLinkAndRevisions = m_currentCachedBom;
			}
			else
			{
				AllBOMLinkAndRevisions = ItemServices.Instance.GetAllBOMLinksAndRevisionsByDate(ConnectionManager.Instance.Connection,
					ir.IterationID, dateOfInterest, type, options);

				if (m_useCurrentCachedBom)
				{
					m_currentCachedBom = AllBOMLinkAndRevisions;
					// The revision is held by reference, so a different object for the same
					// iteration will miss the cache.
					m_currentCachedItemRevision = ir;
					m_currentCachedDateOfInterest = dateOfInterest;
					m_currentCachedBomType = type;
					m_currentCachedBomViewOptions = options;
				}
			}

			// The RefDesAvailable flag is overwritten on every BOM read and reflects only the most
			// recent one.
			m_refDesAvailable = AllBOMLinkAndRevisions.RefDesAvailable;

			m_itemRevisionMgr.Add(AllBOMLinkAndRevisions.GetItemRevisions(), replaceInCache);

			// Without updateOccurrence, all occurrence trees are cleared, not only the tree for
			// this root.
			if (updateOccurrence)
			{
				AddOccurrencesForGivenRoot(ir, AllBOMLinkAndRevisions.GetOccurrences());
			}
			else
			{
				ClearOccurrences();
			}

			return AllBOMLinkAndRevisions;
		}

		public string GetDetailId(long assocMasterId, long rootIId, List<long> occurrencePath)
		{
			DumpObjId("GetDetailId");

			string detailId = string.Empty;

			OccurrenceNode rootNode = null;

			// An unknown root gives an empty detail id, not null.
			if (!m_mapItemIterIdToOccurenceNode.TryGetValue(rootIId, out rootNode))
			{
				return string.Empty;
			}

			List<long> tempOccurrencePath = new List<long>(occurrencePath);
			// Only the first ROOT_NODE marker is removed from the copy. The caller's list is left
			// untouched.
			foreach (long path in occurrencePath)
			{
				if (path == (long)ItemRevisionMgr.OccurrencePathFlag.ROOT_NODE)
				{
					tempOccurrencePath.Remove(path);
					break;
				}
			}

			OccurrenceNode occurrenceNode = GetTargetOccurrenceNode(assocMasterId, rootNode, tempOccurrencePath);

			if (occurrenceNode != null)
			{
				detailId = occurrenceNode.DetailId;
			}

			return detailId;
		}


		public BOMOccurrence GetOcurrence(long occurrenceId)
		{
			DumpObjId("GetOcurrence");

			// The indexer throws KeyNotFoundException for an occurrence id that is not cached.
			return m_occurrenceCachebyOccId[occurrenceId];
		}

		/// <summary>
		/// Reassigns the given components to the items.
		/// </summary>
		/// <param name="originalIIDs">Item IIDs of the items to reassign.</param>
		/// <param name="duplicateIIDs">Item IIDs of the duplicated (original) items.</param>
		/// <returns></returns>
		public List<ItemRevision> ReassignComponentToItem(List<long> originalIIDs,
			List<long> duplicateIIDs)
		{
			DumpObjId("ReassignComponentToItem");

			return ItemServices.Instance.ReassignComponentsToItems(ConnectionManager.Instance.Connection,
				 originalIIDs, duplicateIIDs);
		}


		/// <summary>
		/// Clears all an uncommited local edits for the given parent
		/// </summary>
		/// <param name="parent"></param>
		public void ClearUncommittedEdits(ItemRevision parent)
		{
			// Edits are indexed by parent master id, so this clears edits made against any
			// iteration of the parent.
			long parentRevId = parent.EntityMasterId;

			clearUncommitedEdits(parentRevId, m_mapParentItemMasterIdToChildBOMLinkIdsWithOrderEdits, m_mapParentChildIdKeyToUpdatedOrder);
			clearUncommitedEdits(parentRevId, m_mapParentItemMasterIdToChildBOMLinkIdsWithIncludeEdits, m_mapParentChildIdKeyToUpdatedIncludedStatus);
			clearUncommitedEdits(parentRevId, m_mapParentItemMasterIdToChildBOMLinkIdsWithPositionEdits, m_mapParentChildIdKeyToUpdatedPositionNumber);
			clearUncommitedEdits(parentRevId, m_mapParentItemMasterIdToChildBOMLinkIdsWithQuantityEdits, m_mapParentChildIdKeyToUpdatedQuantity);
			clearUncommitedEdits(parentRevId, m_mapParentItemMasterIdToChildBOMLinkIdsWithStaticQuantityStatusEdits, m_mapParentChildIdKeyToUpdatedStaticQuantityStatus);
		}

		/// <summary>
		/// Each link key recorded for the parent is removed from the value map, followed by the
		/// parent's entry. This relies on the recorded MasterKey being the same key the value map
		/// was written with.
		/// </summary>
		private void clearUncommitedEdits(long parentRevId,
			Dictionary<long, HashSet<long>> mapParentRevIdToChildBOMLinkIdsWithEdits, IDictionary bomLinkIdsToEdits)
		{
			HashSet<long> bomLinkIds;

			if (mapParentRevIdToChildBOMLinkIdsWithEdits.TryGetValue(parentRevId, out bomLinkIds))
			{
				foreach (long bomLinkId in bomLinkIds)
				{
					bomLinkIdsToEdits.Remove(bomLinkId);
				}
				mapParentRevIdToChildBOMLinkIdsWithEdits.Remove(parentRevId);
			}
		}

		/// <summary>
		/// Records an uncommitted change to the order for the specified BOM occurrence.
		/// All commands will update values within this model.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		/// <param name="order">New order value.</param>
		public void AddUncommittedOrderChange(ItemUIObject itemUIObj, int order)
		{
			DumpObjId("AddUncommittedOrderChange");

			// Values are keyed by the relationship key from KeyGenerator, and the parent index
			// records the row's MasterKey. Both are needed for ClearUncommittedEdits to find the
			// value.
			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedOrder[mapUid] = order;
			AddMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithOrderEdits, itemUIObj);
		}

		/// <summary>
		/// Returns value for a bom component's uncommitted order value, if any.
		/// </summary>
		/// <param name="itemUIObj">Reference to the bom component row.</param>
		/// <param name="order">Returns the value of the uncommitted order.</param>
		/// <returns>True if there is an uncommitted order value for the component.</returns>
		public bool TryGetUncommittedOrderChange(ItemUIObject itemUIObj, out int order)
		{
			DumpObjId("TryGetUncommittedOrderChange");

			// With the flag on, every query reports no edit, so callers see only committed values
			// while the edits stay stored.
			if (m_onlyReturnActualBomPropValues || itemUIObj == null)
			{
				order = 0;
				return false;
			}

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			return m_mapParentChildIdKeyToUpdatedOrder.TryGetValue(mapUid, out order);
		}

		/// <summary>
		/// Clears an uncommitted change to the order for the specified BOM occurrence.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		public void ClearUncommittedOrderChange(ItemUIObject itemUIObj)
		{
			DumpObjId("ClearUncommittedOrderChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedOrder.Remove(mapUid);
			ClearMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithOrderEdits, itemUIObj);
		}

		/// <summary>
		/// Clears any uncommitted changes to order for all BOM occurrences.
		/// </summary>
		public void ClearUncommittedOrderChanges()
		{
			m_mapParentChildIdKeyToUpdatedOrder.Clear();
			m_mapParentItemMasterIdToChildBOMLinkIdsWithOrderEdits.Clear();
		}

		/// <summary>
		/// Records an uncommitted change to the position number for the specified BOM occurrence.
		/// All commands will update values within this model.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		/// <param name="positionNumber">New position number value.</param>
		public void AddUncommittedPositionNumberChange(ItemUIObject itemUIObj, string positionNumber)
		{
			DumpObjId("AddUncommittedPositionNumberChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedPositionNumber[mapUid] = positionNumber;
			AddMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithPositionEdits, itemUIObj);
		}

		/// <summary>
		/// Returns value for a bom component's uncommitted position number value, if any.
		/// </summary>
		/// <param name="itemUIObj">Reference to the bom component row.</param>
		/// <param name="positionNumber">Returns the value of the uncommitted position number.</param>
		/// <returns>True if there is an uncommitted position number value for the component.</returns>
		public bool TryGetUncommittedPositionNumberChange(ItemUIObject itemUIObj, out string positionNumber)
		{
			DumpObjId("TryGetUncommittedPositionNumberChange");

			if (m_onlyReturnActualBomPropValues || itemUIObj == null)
			{
				positionNumber = null;
				return false;
			}

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			return m_mapParentChildIdKeyToUpdatedPositionNumber.TryGetValue(mapUid, out positionNumber);
		}

		/// <summary>
		/// Clears an uncommitted change to the position number for the specified BOM occurrence.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		public void ClearUncommittedPositionNumberChange(ItemUIObject itemUIObj)
		{
			DumpObjId("ClearUncommittedPositionNumberChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedPositionNumber.Remove(mapUid);
			ClearMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithPositionEdits, itemUIObj);
		}

		/// <summary>
		/// Clears any uncommitted changes to position number for all BOM occurrences.
		/// </summary>
		public void ClearUncommittedPositionNumberChanges()
		{
			m_mapParentChildIdKeyToUpdatedPositionNumber.Clear();
			m_mapParentItemMasterIdToChildBOMLinkIdsWithPositionEdits.Clear();
		}

		/// <summary>
		/// Records an uncommitted change to the quantity for the specified BOM occurrence.
		/// All commands will show the uncommitted value within this model.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		/// <param name="quantity">New quantity value.</param>
		public void AddUncommittedQuantityChange(ItemUIObject itemUIObj, double quantity)
		{
			DumpObjId("AddUncommittedQuantityChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedQuantity[mapUid] = quantity;
			AddMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithQuantityEdits, itemUIObj);
		}

		/// <summary>
		/// Returns value for a bom component's uncommitted quantity value, if any.
		/// </summary>
		/// <param name="itemUIObj">Reference to the bom component row.</param>
		/// <param name="quantity">Returns the value of the uncommitted quantity.</param>
		/// <returns>True if there is an uncommitted quantity value for the component.</returns>
		public bool TryGetUncommittedQuantityChange(ItemUIObject itemUIObj, out double quantity)
		{
			DumpObjId("TryGetUncommittedQuantityChange");

			if (m_onlyReturnActualBomPropValues || itemUIObj == null)
			{
				quantity = 0.0;
				return false;
			}
			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			return m_mapParentChildIdKeyToUpdatedQuantity.TryGetValue(mapUid, out quantity);
		}

		/// <summary>
		/// Clears an uncommitted quantity change to the specified BOM occurrence.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		public void ClearUncommittedQuantityChange(ItemUIObject itemUIObj)
		{
			DumpObjId("ClearUncommittedQuantityChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedQuantity.Remove(mapUid);
			ClearMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithQuantityEdits, itemUIObj);
		}


		/// <summary>
		/// Records an uncommitted change to included flag for the specified BOM relationship.
		/// All commands will show the uncommitted value within this model.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		/// <param name="included">New included value.</param>
		public void AddUncommittedIncludedChange(ItemUIObject itemUIObj, bool included)
		{
			DumpObjId("AddUncommittedIncludedChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedIncludedStatus[mapUid] = included;
			AddMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithIncludeEdits, itemUIObj);
		}

		/// <summary>
		/// Returns value for a bom component's uncommitted included value, if any.
		/// </summary>
		/// <param name="itemUIObj">Reference to the bom component row.</param>
		/// <param name="included">Returns the value of the uncommitted included flag.</param>
		/// <returns>True if there is an uncommitted included value for the component.</returns>
		public bool TryGetUncommittedIncludedChange(ItemUIObject itemUIObj, out bool included)
		{
			DumpObjId("TryGetUncommittedIncludedChange");

			if (m_onlyReturnActualBomPropValues || itemUIObj == null)
			{
				included = false;
				return false;
			}

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			return m_mapParentChildIdKeyToUpdatedIncludedStatus.TryGetValue(mapUid, out included);
		}

		/// <summary>
		/// Clears an uncommitted change to the included status for the specified BOM relationship.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		public void ClearUncommittedIncludedChange(ItemUIObject itemUIObj)
		{
			DumpObjId("ClearUncommittedIncludedChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedIncludedStatus.Remove(mapUid);
			ClearMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithIncludeEdits, itemUIObj);
		}

		/// <summary>
		/// Records an uncommitted change to the static quantity flag for the specified BOM relationship.
		/// All commands will show the uncommitted value within this model.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		/// <param name="included">New static quantity value.</param>
		public void AddUncommittedStaticQuantityChange(ItemUIObject itemUIObj, bool included)
		{
			DumpObjId("AddUncommittedStaticQuantityChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedStaticQuantityStatus[mapUid] = included;
			AddMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithStaticQuantityStatusEdits, itemUIObj);
		}

		/// <summary>
		/// Returns value for a bom component's uncommitted static quantity value, if any.
		/// </summary>
		/// <param name="itemUIObj">Reference to the bom component row.</param>
		/// <param name="included">Returns the value of the uncommitted static quantity flag.</param>
		/// <returns>True if there is an uncommitted static quantity value for the component.</returns>
		public bool TryGetUncommittedStaticQuantityChange(ItemUIObject itemUIObj, out bool included)
		{
			DumpObjId("TryGetUncommittedStaticQuantityChange");

			if (m_onlyReturnActualBomPropValues || itemUIObj == null)
			{
				included = false;
				return false;
			}

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			return m_mapParentChildIdKeyToUpdatedStaticQuantityStatus.TryGetValue(mapUid, out included);
		}

		/// <summary>
		/// Clears an uncommitted change to the static quantity status for the specified BOM relationship.
		/// </summary>
		/// <param name="itemUIObj">UI object of the BOM relationship.</param>
		public void ClearUncommittedStaticQuantityChange(ItemUIObject itemUIObj)
		{
			DumpObjId("ClearUncommittedStaticQuantityChange");

			long mapUid = KeyGenerator.MakeBomRelationshipMasterKey(itemUIObj);
			m_mapParentChildIdKeyToUpdatedStaticQuantityStatus.Remove(mapUid);
			ClearMappedParentItemRevIdToChildBOMLinkIds(m_mapParentItemMasterIdToChildBOMLinkIdsWithStaticQuantityStatusEdits, itemUIObj);
		}

		private void AddMappedParentItemRevIdToChildBOMLinkIds(Dictionary<long, HashSet<long>> mappedParentItemMasterIdsToChildBOMLinkIdsWithEdits, ItemUIObject itemUIObj)
		{
			HashSet<long> childBOMLinkRowIds = null;

			// This needs a UI object with a parent item revision. Without one, it throws before
			// anything is recorded.
			long parentItemMasterId = itemUIObj.Parent.ItemRevision.ItemRevision.EntityMasterId;
			if (mappedParentItemMasterIdsToChildBOMLinkIdsWithEdits.TryGetValue(parentItemMasterId, out childBOMLinkRowIds))
			{
				childBOMLinkRowIds.Add(itemUIObj.MasterKey);
			}
			else
			{
				mappedParentItemMasterIdsToChildBOMLinkIdsWithEdits.Add(parentItemMasterId, new HashSet<long>() { itemUIObj.MasterKey });
			}
		}

		private void ClearMappedParentItemRevIdToChildBOMLinkIds(Dictionary<long, HashSet<long>> mappedParentItemMasterIdsToChildBOMLinkIdsWithEdits, ItemUIObject itemUIObj)
		{
			HashSet<long> childBOMLinkRowIds = null;

			long parentItemMasterId = itemUIObj.Parent.ItemRevision.ItemRevision.EntityMasterId;
			if (mappedParentItemMasterIdsToChildBOMLinkIdsWithEdits.TryGetValue(parentItemMasterId, out childBOMLinkRowIds))
			{
				childBOMLinkRowIds.Remove(itemUIObj.MasterKey);
				// A parent with no remaining edited links is removed, so the index never keeps
				// empty sets.
				if (!childBOMLinkRowIds.Any())
				{
					mappedParentItemMasterIdsToChildBOMLinkIdsWithEdits.Remove(parentItemMasterId);
				}
			}
		}

		/// <summary>
		/// Records an uncommitted change to the value for the specified BOM occurrence.
		/// All commands will update values within this model.
		/// </summary>
		/// <param name="ent">Entity to update the property for.</param>
		/// <param name="propDef">Property to update.</param>
		/// <param name="value">New value for the property.</param>
		public void AddUncommittedPropValueChange(IEntity ent, PropertyDefinition propDef, object value)
		{
			DumpObjId("AddUncommittedPropValueChange");
			m_uncommittedPropValues.SetValue(ent, propDef, value);
		}

		/// <summary>
		/// Records an uncommitted change to the value for the specified BOM occurrence.
		/// All commands will update values within this model.
		/// </summary>
		/// <param name="itemObj">UI object of the entity to update the property for.</param>
		/// <param name="propDef">Property to update.</param>
		/// <param name="value">New value for the property.</param>
		public void AddUncommittedPropValueChange(ItemUIObject itemObj, PropertyDefinition propDef, object value)
		{
			// Values for BOM row definitions are stored on the row, and all others on the item
			// revision. A null row means nothing is recorded.
			IEntity itemEnt = (!PropertyUtils.IsBOMRowPropDef(propDef)) ? (IEntity)itemObj.ItemRevision.ItemRevision : itemObj.BomRow;
			if (itemEnt != null)
			{
				AddUncommittedPropValueChange(itemEnt, propDef, value);
			}
		}

		/// <summary>
		/// Returns the value of the BOM occurrence property, if any.
		/// </summary>
		/// <param name="entity">Entity to check for uncommitted property values.</param>
		/// <param name="propDef">Property whose value is sought.</param>
		/// <param name="value">Returns the value of the property.</param>
		/// <returns>True if there is an uncommitted value for the property.</returns>
		public bool TryGetUncommittedPropValueChange(IEntity entity, PropertyDefinition propDef, out object value)
		{
			DumpObjId("TryGetUncommittedPropValueChange");

			return m_uncommittedPropValues.GetValue(entity, propDef, out value);
		}

		/// <summary>
		/// Returns the value of the BOM occurrence property, if any.
		/// </summary>
		/// <param name="itemObj">UI object to check for uncommitted property values.</param>
		/// <param name="propDef">Property whose value is sought.</param>
		/// <param name="value">Returns the value of the property.</param>
		/// <returns>True if there is an uncommitted value for the property.</returns>
		public bool TryGetUncommittedPropValueChange(ItemUIObject itemObj, PropertyDefinition propDef, out object value)
		{
			value = null;
			IEntity itemEntity = null;
			// For item-level definitions, the value is read only when the UI object is an item
			// revision; otherwise no value is reported.
			if (PropertyUtils.IsBOMRowPropDef(propDef))
			{
				itemEntity = itemObj.BomRow;
			}
			else if (itemObj.IsItemRevision)
			{
				itemEntity = itemObj.ItemRevision.ItemRevision;
			}

			return (itemEntity != null) ? TryGetUncommittedPropValueChange(itemEntity, propDef, out value) : false;
		}

		public List<PropertyValue> TryGetUncommittedPropValueChanges(IEntity ent)
		{
			DumpObjId("TryGetUncommittedPropValueChanges");

			return m_uncommittedPropValues.GetValues(ent).Values.ToList();
		}



		/// <summary>
		/// Clears an uncommitted change to the specified property value for the BOM occurrence.
		/// </summary>
		/// <param name="ent">Entity to clear the property value for.</param>
		/// <param name="propDef">Property to clear.</param>
		public void ClearUncommittedPropValueChange(IEntity ent, PropertyDefinition propDef)
		{
			DumpObjId("ClearUncommittedPropValueChange");
			m_uncommittedPropValues.RemoveValue(ent, propDef);
		}

		/// <summary>
		/// Clears an uncommitted change to the specified property value for the BOM occurrence.
		/// </summary>
		/// <param name="itemObj">UI object to clear the property value for.</param>
		/// <param name="propDef">Property to clear.</param>
		public void ClearUncommittedPropValueChange(ItemUIObject itemObj, PropertyDefinition propDef)
		{
			IEntity itemEntity = (!PropertyUtils.IsBOMRowPropDef(propDef)) ? (IEntity)itemObj.ItemRevision.ItemRevision :	itemObj.BomRow;
			if (itemEntity != null)
			{
				ClearUncommittedPropValueChange(itemEntity, propDef);
			}
		}

		/// <summary>
		/// Adds a tool tip to a particular cells error
		/// </summary>
		public void AddEditErrorToolTip(ItemUIObject itemUIObj, PropertyDefinition reqPropDef, string toolTip)
		{
			// The row id is the BOM component id for component rows and the item revision id
			// otherwise. Getters must use the same choice.
			AddEditErrorToolTip(itemUIObj.IsBOMComponent ? itemUIObj.BOMComponent.Id : itemUIObj.ItemRevision.Id,
				reqPropDef.SystemName, toolTip);
		}

		/// <summary>
		/// Adds a tool tip to a particular cells error (specified by row ID / prop sys name)
		/// </summary>
		public void AddEditErrorToolTip(long rowId, string propSysName, string toolTip)
		{
			// Only one error tooltip is held at a time. A repeat call for the same cell keeps the
			// first text, and a call for another cell replaces it.
			if (rowId == m_editErrorToolTip.RowId && propSysName == m_editErrorToolTip.PropSysName)
			{
				return;  // an existing tool tip for the same cell is kept
			}

			m_editErrorToolTip.RowId = rowId;
			m_editErrorToolTip.PropSysName = propSysName;
			m_editErrorToolTip.ToolTip = toolTip;
		}

		/// <summary>
		/// Gets the the current edit tool tip for this property, or null if it doesn't exist
		/// </summary>
		public string GetEditErrorToolTip(ItemUIObject itemUIObj, PropertyDefinition reqPropDef)
		{
			return GetEditErrorToolTip(itemUIObj.IsBOMComponent ? itemUIObj.BOMComponent.Id : itemUIObj.ItemRevision.Id,
				reqPropDef.SystemName);
		}

		/// <summary>
		/// Gets the the current edit tool tip for this property, or null if it doesn't exist
		/// </summary>
		public string GetEditErrorToolTip(ItemUIObject itemUIObj, string propSysName)
		{
			return GetEditErrorToolTip(itemUIObj.IsBOMComponent ? itemUIObj.BOMComponent.Id : itemUIObj.ItemRevision.Id,
				propSysName);
		}

		/// <summary>
		/// Gets the the current edit tool tip for this property, or null if it doesn't exist
		/// </summary>
		public string GetEditErrorToolTip(long rowId, string propSysName)
		{
			if (rowId == m_editErrorToolTip.RowId && propSysName == m_editErrorToolTip.PropSysName)
				return m_editErrorToolTip.ToolTip;
			else
				return null;
		}

		private class EditErrorToolTip
		{
			public long RowId { get; set; }
			public string PropSysName { get; set; }
			public string ToolTip { get; set; }

			public void Clear()
			{
				// After Clear, a query with row id 0 and a null property name still matches and
				// returns a null tooltip.
				RowId = 0;
				PropSysName = null;
				ToolTip = null;
			}
		}

		public class PromoteBOMComponentsResults
		{
			public PromoteBOMComponentsResults(IDictionary<BOMComponent, ItemRevision> bomCompstoItemRevs, ItemsAndFiles itemsAndFiles)
			{
				BomComponentsToItemRevisions = bomCompstoItemRevs;
				ItemsAndFiles = itemsAndFiles;
			}

			/// <summary>
			/// The dictionary of BOM components to the promoted item revisions.
			/// </summary>
			public IDictionary<BOMComponent, ItemRevision> BomComponentsToItemRevisions { get; private set; }

			/// <summary>
			/// The promoted item files.
			/// </summary>
			public ItemsAndFiles ItemsAndFiles { get; private set; }
		}

		public ItemPropertyMgr PropertyManager
		{
			get { return m_itemPropertyMgr; }
		}

        private static void OnAppSignIn(object sender, EventArgs e)
        {
            // Sign-in drops the shared edit-mode instance, so the next EditModeInstance access
            // builds a fresh one with empty caches.
            m_editModeInstance = null;
        }

		/// <summary>
		/// Removes the given item revision from the in memory caches.
		/// </summary>
		private void Dump(ItemRevision itemRevision)
		{
			List<ItemRevision> itemRevisions = new List<ItemRevision>(1);
			itemRevisions.Add(itemRevision);
			Dump(itemRevisions);
		}

		/// <summary>
		/// Removes the given item revisions from the in memory caches.
		/// </summary>
		private void Dump(List<ItemRevision> itemRevisions)
		{
			// File associations are nulled so they are reloaded the next time they are needed.
			foreach (ItemRevision itemRev in itemRevisions)
			{
				itemRev.FileAssociations = null;
				m_itemRevisionMgr.Remove(itemRev);
				m_itemPropertyMgr.Remove(itemRev);
			}
		}

		/// <summary>
		/// Clears the in memory occurrence caches.
		/// </summary>
		public void ClearOccurrences()
		{
			DumpObjId("ClearOccurrences");

			m_mapItemIterIdToOccurenceNode.Clear();
			m_occurrenceCachebyOccId.Clear();
		}

		public void AddOccurrencesForGivenRoot(ItemRevision ir, List<BOMOccurrence> occurrences)
		{
			DumpObjId("AddOccurrencesForGivenRoot");

			AddOccurrencesForGivenRoot(ir, occurrences, ir.IterationID, false);
		}

		public void AddOccurrencesForGivenRoot(ItemRevision ir, List<BOMOccurrence> occurrences, long rootIID, bool usePassedRootIID)
		{
			DumpObjId("AddOccurrencesForGivenRoot");

			if (occurrences == null || occurrences.Count < 1)
			{
				return;
			}

			var parentHash = new Dictionary<long, List<BOMOccurrence>>();

			foreach (BOMOccurrence occurrence in occurrences)
			{
				// When usePassedRootIID is set, only occurrences for that root are kept. The tree
				// is still stored under ir's iteration id.
				if (usePassedRootIID == false || occurrence.RootIID == rootIID)
				{
					List<BOMOccurrence> childrenOccurrence;
					if (parentHash.ContainsKey(occurrence.ParentOccurrenceId))
					{
						childrenOccurrence = parentHash[occurrence.ParentOccurrenceId];
					}
					else
					{
						childrenOccurrence = new List<BOMOccurrence>();
					}

					childrenOccurrence.Add(occurrence);
					parentHash[occurrence.ParentOccurrenceId] = childrenOccurrence;

					// Occurrences are also indexed flat by occurrence id. A later occurrence with
					// the same id replaces the earlier one.
					m_occurrenceCachebyOccId[occurrence.OccurrenceId] = occurrence;
				}
			}

			var rootNode = new OccurrenceNode();
			rootNode.AssocMasterId = (long)ItemRevisionMgr.OccurrencePathFlag.ROOT_NODE;
			rootNode.DetailId = "";
			// The synthetic root is marked with the ROOT_NODE master id and position -1, so it
			// cannot be confused with a real row.
			rootNode.Position = -1;
			rootNode.ChildrenOccurrence = new Dictionary<long, OccurrenceNode>();

			// Occurrences filed under HIGHEST_PARENT are the top-level rows. If there are none,
			// the root node is stored with no children.
			if (parentHash.ContainsKey((long)ItemRevisionMgr.OccurrenceParentFlag.HIGHEST_PARENT))    // NULL
			{
				RecursivelyAddOccurrencesForGivenRoot((long)ItemRevisionMgr.OccurrenceParentFlag.HIGHEST_PARENT, rootNode.ChildrenOccurrence, parentHash);
			}

			m_mapItemIterIdToOccurenceNode[ir.EntityIterationId] = rootNode;
		}

		private void RecursivelyAddOccurrencesForGivenRoot(long parentId, Dictionary<long, OccurrenceNode> nodeChildren, Dictionary<long, List<BOMOccurrence>> parentHash)
		{
			List<BOMOccurrence> occurrences = parentHash[parentId];

			foreach (BOMOccurrence occurrence in occurrences)
			{
				var node = new OccurrenceNode();
				node.AssocMasterId = occurrence.AssocMasterId;
				node.DetailId = occurrence.DetailId;
				node.Position = occurrence.Position;
				node.ChildrenOccurrence = new Dictionary<long, OccurrenceNode>();

				if (parentHash.ContainsKey(occurrence.OccurrenceId))
				{
					RecursivelyAddOccurrencesForGivenRoot(occurrence.OccurrenceId, node.ChildrenOccurrence, parentHash);
				}
				// Children are keyed by association master id. Two sibling occurrences with the
				// same master id leave only the last one.
				nodeChildren[node.AssocMasterId] = node;
			}
		}

		/// <summary>
		/// The path is walked one master id at a time from the root. When the step equals
		/// assocMasterId, that child is returned if it exists and null otherwise. A missing step
		/// makes parentNode null and ends the walk.
		/// </summary>
		private OccurrenceNode GetTargetOccurrenceNode(long assocMasterId, OccurrenceNode rootNode, List<long> occurrencePath)
		{
			// start with root node

			OccurrenceNode parentNode = rootNode;

			// traverse the occurrence path
			for (int i = 0; i < occurrencePath.Count; i++)
			{
				if (parentNode == null) break;

				if (assocMasterId == occurrencePath[i])  // at the node we are trying to locate
				{
					if (parentNode.ChildrenOccurrence.ContainsKey(assocMasterId)) // do a last check to ensure node has a match (could be a 'fake child')
					{
						return (parentNode.ChildrenOccurrence[assocMasterId]);
					}
					else  // otherwise return null
					{
						return null;
					}
				}

				// walk through all the children
				if (parentNode != null) parentNode.ChildrenOccurrence.TryGetValue(occurrencePath[i], out parentNode);
			}

			// If assocMasterId never appears in the path, the node at the end of the path is
			// returned. For an empty path, that is the root.
			return parentNode;
		}

        private void ClearItemAssociateFilesDynamicPropertyCache(List<ItemRevision> itemList)
        {
            // need to clear the dynamic prop cache for the associated attachments/primary-cad and compositions as they may not be sent with an item
            List<long> assocFileIIds = new List<long>();
            List<IEntity> entities = new List<IEntity>();
            foreach (ItemRevision itemRev in itemList)
            {
                List<FileAssociation> fileAssocs = itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.PRIMARY);
                fileAssocs.AddRange(itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.CAD));
                foreach (FileAssociation fileAssoc in fileAssocs)
                {
                    if (!assocFileIIds.Contains(fileAssoc.FileIterationID))
                        assocFileIIds.Add(fileAssoc.FileIterationID);
                }
            }

            if (assocFileIIds.Count > 0)
            {
                ConnectivityDoc.DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, assocFileIIds.ToArray()).ForEach(f => entities.Add(f));
            }

            if (entities.Count > 0)
            {
				Connectivity.Request.Foundation.Requests.ClearPropertyCache pcRequest = new Connectivity.Request.Foundation.Requests.ClearPropertyCache(ConnectionManager.Instance.Connection, entities, PropertyUtils.EClearType.eDYNAMIC_PROPERTY);
                Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(pcRequest);
            }
        }

		/// <summary>
		/// Gets the file links for the specified items.
		/// </summary>
		/// <param name="itemList">Items to get file links for.</param>
		/// <returns>The file links of the items.</returns>
		public List<ItemFileLink> BulkGetFileAssociationList(List<ItemRevision> itemList)
		{
			DumpObjId("BulkGetFileAssociationList");

			if (itemList == null || itemList.Count == 0)
			{
				return new List<ItemFileLink>();
			}

			List<long> itemIterationIds = new List<long>();
			foreach (ItemRevision item in itemList)
			{
				itemIterationIds.Add(item.IterationID);
			}

			return ItemServices.Instance.GetItemFileLinks(ConnectionManager.Instance.Connection, itemIterationIds.ToArray());
		}

        public string GetXmlDom()
        {
            return null;
        }

	}

}
