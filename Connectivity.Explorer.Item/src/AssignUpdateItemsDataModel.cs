/*
 * Finishes an assign or update-items step. It keeps only the items whose add or update succeeded,
 * merges in the items reassigned to, and commits them through the item data manager. It then
 * clears the Equivalence property on the reassigned items. In promote mode it also clears property
 * caches for the selected files and for the files linked to the items. Finally it reports the
 * changed files and items to the command context's change list. Callers fill AllItemList and
 * ItemsReassignedTo before CompleteAssignItems, which then replaces AllItemList with the committed
 * result.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using System.Linq;
namespace Connectivity.Explorer.Item
{
	public class AssignUpdateItemsDataModel : IDisposable
	{
		private Connectivity.Services.Item.ItemsAndFiles m_itemsAndFiles;
		private Connectivity.Explorer.Framework.ExplorerSelectionSet m_promotedFileSet;
		private Connectivity.Explorer.Item.ItemDataMgr m_itemDataMgr;
		private Connectivity.Explorer.Framework.ExplorerCommandContext m_context;
		/// <summary>
		/// Items to commit; CompleteAssignItems filters this list and then replaces it with
		/// whatever UpdateAndCommitItems returns.
		/// </summary>
		private List<Connectivity.Services.Item.ItemRevision> m_allItemList = new List<Connectivity.Services.Item.ItemRevision>();
		private PromoteWizarMode m_promoteWizardMode = PromoteWizarMode.PROMOTE_MODE;
		/// <summary>
		/// Items whose iteration IDs get the Equivalence property cleared; each is also committed,
		/// even if its status has neither success flag.
		/// </summary>
		private List<Connectivity.Services.Item.ItemRevision> m_itemsReassignedTo = new List<Connectivity.Services.Item.ItemRevision>();
		public AssignUpdateItemsDataModel(Connectivity.Explorer.Framework.ExplorerCommandContext context, Connectivity.Explorer.Framework.ExplorerSelectionSet promotedFileSet, Connectivity.Explorer.Item.ItemDataMgr itemDataMgr, Connectivity.Services.Item.ItemsAndFiles itemsAndFiles, PromoteWizarMode promoteWizarMode)
		{
			m_context = context;
			m_promotedFileSet = promotedFileSet;
			m_itemDataMgr = itemDataMgr;
			m_itemsAndFiles = itemsAndFiles;
			m_promoteWizardMode = promoteWizarMode;
			CancelFailed = false;
		}
		public Connectivity.Services.Item.ItemsAndFiles ItemsAndFiles
		{
			get
			{
				return m_itemsAndFiles;
			}
		}
		public List<Connectivity.Services.Item.ItemRevision> AllItemList
		{
			get
			{
				return m_allItemList;
			}
			set
			{
				this.m_allItemList = value;
			}
		}
		public bool CancelFailed
		{
			get;
			set;
		}
		public List<Connectivity.Services.Item.ItemRevision> ItemsReassignedTo
		{
			get
			{
				return m_itemsReassignedTo;
			}
			set
			{
				this.m_itemsReassignedTo = value;
			}
		}
		public bool CompleteAssignItems()
		{
			bool succeeded = true;
			// Status is a bit mask, so an item is kept when either success flag is set; an item
			// with neither flag is dropped and not committed.
			var filteredItems = m_allItemList.Where(i => (i.Status & (ItemRevision.EItemState.e_ITEM_ADDED_SUCCEEDED | ItemRevision.EItemState.e_ITEM_UPDATE_SUCCEEDED)) != 0).ToList();
			m_allItemList = filteredItems;
			List<long> itemIds = new List<long>();
			if (m_itemsReassignedTo != null)
			{
				foreach (var itemIteration in m_itemsReassignedTo)
				{
					itemIds.Add(itemIteration.IterationID);
					// Contains keeps an item that already passed the status filter from being
					// committed twice.
					if (!this.m_allItemList.Contains(itemIteration))
						m_allItemList.Add(itemIteration);
				}
			}
			try
			{
				List<Connectivity.Services.Item.ItemRevision> lockedItemList = new List<Connectivity.Services.Item.ItemRevision>();
				if (m_allItemList.Count > 0)
				{
					// Keeps the pre-commit list, because the next line swaps m_allItemList for the
					// commit result; the notifications at the end read Status from these original
					// objects.
					lockedItemList = m_allItemList;
					this.m_allItemList = m_itemDataMgr.UpdateAndCommitItems(m_allItemList);
				}
				// Runs even when no item was reassigned, passing an empty ID list.
				if (m_itemsReassignedTo != null)
					ClearEquivalenceItemsProperties(itemIds);

				if (this.m_promoteWizardMode == PromoteWizarMode.PROMOTE_MODE)
				{
					List<Connectivity.Services.Document.File> fileList = new List<Connectivity.Services.Document.File>();
					// Returns success here, before the item notifications at the end of the try
					// block are sent.
					if (this.m_promotedFileSet == null)
						return succeeded;
					foreach (object obj in this.m_promotedFileSet.Objects)
					{
						Connectivity.Explorer.Document.FileExplorerObject fileExplorerObject = obj as Connectivity.Explorer.Document.FileExplorerObject;
						if (fileExplorerObject != null)
							fileList.Add(fileExplorerObject.File);
					}
					List<Connectivity.Services.Item.ItemFileLink> itemFileLinkList = this.ItemsAndFiles.GetFileLinks();
					if (itemFileLinkList != null && itemFileLinkList.Count > 0)
					{
						List<long> fileIDs = new List<long>();
						foreach (Connectivity.Services.Item.ItemFileLink itemFileLink in itemFileLinkList)
							fileIDs.Add(itemFileLink.FileIterationID);
						List<Connectivity.Services.Document.FileVersion> fileVersionList = null;
						if (fileIDs != null && fileIDs.Count > 0)
							fileVersionList = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, fileIDs.ToArray());
						else
							fileVersionList = new List<Connectivity.Services.Document.FileVersion>();
						// Adds each linked file to fileList; a file already in the list is removed
						// and re-added rather than duplicated.
						foreach (Connectivity.Services.Document.FileVersion file in fileVersionList)
						{
							if (!fileList.Contains(file.File))
								fileList.Add(file.File);
							else
							{
								fileList.Remove(file.File);
								fileList.Add(file.File);
							}
						}
					}
					foreach (Connectivity.Services.Document.File file in fileList)
					{
						// Clears cached document properties for the file's version, then reports
						// the file to the change list as updated.
						ClearPropertyCache clearPropertyCache = new ClearPropertyCache(ConnectionManager.Instance.Connection, (IEnumerable<IEntity>)new List<IEntity>()
                        {
                          file.FileVersion
                        }, PropertyUtils.EClearType.eDocPropertyClear1);
						RequestRuntimeManager.Instance.RequestExecutor.Execute((IRequest)clearPropertyCache);
						m_context.ChangeList.OnUpdate(new Connectivity.Explorer.Document.FileExplorerObject(file), true);
					}
				}
				// An item with both flags set gets both an addition and an update notification.
				foreach (Connectivity.Services.Item.ItemRevision itemIteration in lockedItemList)
				{
					if ((itemIteration.Status & ItemRevision.EItemState.e_ITEM_ADDED_SUCCEEDED) != 0)
						m_context.ChangeList.OnAddition(new Connectivity.Explorer.Item.ItemRevisionExplorerObject(itemIteration), null);
					if ((itemIteration.Status & ItemRevision.EItemState.e_ITEM_UPDATE_SUCCEEDED) != 0)
						m_context.ChangeList.OnUpdate(new Connectivity.Explorer.Item.ItemRevisionExplorerObject(itemIteration), true);
				}
			}
			catch (Exception amex)
			{
				// Catches failures from committing, fetching file versions, clearing file caches
				// or notifying; items may already be committed when this runs, yet the method
				// returns false.
				if (m_promoteWizardMode == PromoteWizarMode.PROMOTE_MODE)
					ItemRestrictionUtility.HandleException(amex, 4L);
				else
					ItemRestrictionUtility.HandleException(amex, 3L);
				succeeded = false;
			}
			return succeeded;
		}

		/// <summary>
		/// Clears the Equivalence property on the given item iterations; any exception is
		/// swallowed, so a failure here never stops CompleteAssignItems.
		/// </summary>
		private void ClearEquivalenceItemsProperties(List<long> itemIterationIds)
		{
			try
			{
				List<string> propList = new List<string>();
				propList.Add("Equivalence");
				m_itemDataMgr.PropertyManager.ClearItemsProeprties(itemIterationIds, propList);
			}
			catch
			{ }
		}
		/// <summary>
		/// Releases nothing; the context, data manager and file set passed in are not disposed
		/// here.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
