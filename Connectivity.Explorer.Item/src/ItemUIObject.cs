/*
 * Wraps one row of a bill-of-materials tree. A row holds either an item revision or a BOM
 * component, plus the BomRow that stores its quantity, order, inclusion, static flag and position
 * number. Rows form a tree through a parent link and a child list; AppendChild, AddChildAt and
 * SetChildren set each child's parent. The parent chain drives the occurrence path, the dotted row
 * order and equality. Getters taking an ItemDataMgr return that manager's uncommitted edit when
 * one exists and the row has a parent, otherwise the stored BomRow value.
 */
namespace Connectivity.Explorer.Item
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Web;

	using Connectivity.Application.VaultBase;
	using Connectivity.Common.BatchPlot;
	using Connectivity.Explorer.Framework;
	using Connectivity.Explorer.Foundation;
	using Connectivity.Request.Foundation.Currency;
	using Connectivity.Services.Item;

	/// <summary>
	/// Represents a row of the bill of materials tree, either an item revision or a BOM component.
	/// </summary>
	public class ItemUIObject : IExplorerObject, IUrlGenerator, IPlotable, ICommandExtensionSelectionIdProvider
	{
		/// <summary>
		/// Per-row BOM data; the Original* properties read and write it directly, and the link ids,
		/// group data and ref des id all come from it.
		/// </summary>
		private BomRow m_bomRow;
		/// <summary>
		/// The component constructor sets only this field and the item revision constructor sets
		/// only m_itemRevision; IsBOMComponent and IsItemRevision test which one is non-null.
		/// </summary>
		private BOMComponentExplorerObject m_bomComp;
		private ItemRevisionExplorerObject m_itemRevision;
		private bool m_isRootObject;
		private bool m_addFromCoMode;
		/// <summary>
		/// Taken from the item revision's ControlledByChangeOrder; always false for rows built from
		/// a BOM component.
		/// </summary>
		private bool m_controlByCo;
		private ItemUIObject m_parent;
		private bool m_hasUnsavedChildOrder;
		private bool m_isTreeObject = true;
		/// <summary>
		/// Compare values keyed by property definition key; empty until a table is assigned.
		/// </summary>
		private Dictionary<string, object> m_compareToTable = new Dictionary<string, object>();
		private int m_diffIndex = -1;
		private ItemUIDiffStates m_diffState = ItemUIDiffStates.NORMAL;
		private List<ItemUIObject> m_childItemUIObjects = new List<ItemUIObject>();
		/// <summary>
		/// Copied from rootIID in the constructors and exposed through RootIID and Id.
		/// </summary>
		private long m_bomRootItemIterationId = -1L;

		/// <summary>
		/// Builds a component row; add-from-change-order mode is true only when mode is
		/// ADD_FROM_CO_MODE.
		/// </summary>
		public ItemUIObject(BOMComponentExplorerObject bomComp, ItemUIObject parent, BomRow bomRow, long rootIID, ComponentMode mode)
		{
			m_bomComp = bomComp;
			m_parent = parent;
			m_bomRow = bomRow;
			m_bomRootItemIterationId = rootIID;
			m_controlByCo = false;
			m_addFromCoMode = mode == ComponentMode.ADD_FROM_CO_MODE;
		}

		/// <summary>
		/// Reads itemRev.ItemRevision at once, so itemRev must not be null.
		/// </summary>
		public ItemUIObject(ItemRevisionExplorerObject itemRev, ItemUIObject parent, BomRow bomRow, long rootIID, ComponentMode mode)
		{
			m_itemRevision = itemRev;
			m_parent = parent;
			m_bomRow = bomRow;
			m_bomRootItemIterationId = rootIID;
			m_controlByCo = itemRev.ItemRevision.ControlledByChangeOrder;
			m_addFromCoMode = mode == ComponentMode.ADD_FROM_CO_MODE;
		}

		public BOMComponentExplorerObject BOMComponent
		{
			get { return m_bomComp; }
			set { m_bomComp = value; }
		}

		public ItemRevisionExplorerObject ItemRevision
		{
			get { return m_itemRevision; }
			set { m_itemRevision = value; }
		}

		public BomRow BomRow
		{
			get { return m_bomRow; }
		}

		public bool IsBOMComponent
		{
			get { return BOMComponent != null; }
		}

		public bool IsItemRevision
		{
			get { return ItemRevision != null; }
		}

		public long ItemBOMLinkMasterId
		{
			get { return m_bomRow.ItemBomLinkMasterId; }
		}

		public long ItemBOMLinkId
		{
			get { return m_bomRow.ItemBomLinkId; }
		}

		public string KeyOverride { get; set; }

		/// <summary>
		/// A non-null KeyOverride wins. Otherwise the key is built from the link id and ref des id,
		/// so rows sharing a link but with different ref des ids get different keys.
		/// </summary>
		public string Key
		{
			get
			{
				if (KeyOverride != null)
					return KeyOverride;

				return KeyGenerator.MakeBomRelationshipKey(ItemBOMLinkId, RefDesId);
			}
		}

		public long MasterKey
		{
			get
			{
				return ItemBOMLinkMasterId;
			}
		}

		public ItemUIDiffStates DiffState
		{
			get { return m_diffState; }
			set { m_diffState = value; }
		}

		public Dictionary<string, object> CompareToTable
		{
			get { return m_compareToTable; }
			set { m_compareToTable = value; }
		}

		/// <summary>
		/// Returns null both for a missing key and for a stored null value.
		/// </summary>
		public object GetCompareToValue(string propDefKey)
		{
			if (m_compareToTable.ContainsKey(propDefKey))
				return m_compareToTable[propDefKey];

			return null;
		}

		/// <summary>
		/// Rows without a parent, or calls with a null manager, always get the stored usage.
		/// Otherwise the manager's pending quantity is used when it has one. For example, stored
		/// usage 2 with a pending change to 5 gives 5.
		/// </summary>
		public double GetQuantity(ItemDataMgr itemDataMgr)
		{
			double quantity;
			if (itemDataMgr == null || m_parent == null || !itemDataMgr.TryGetUncommittedQuantityChange(this, out quantity))
			{
				quantity = OriginalQuantity;
			}
			return quantity;
		}

		public double OriginalQuantity
		{
			get { return m_bomRow.Usage; }
			set { m_bomRow.Usage = value; }
		}

		public int GetBomOrder(ItemDataMgr itemDataMgr)
		{
			int bomOrder;
			if (itemDataMgr != null && m_parent != null && itemDataMgr.TryGetUncommittedOrderChange(this, out bomOrder))
				return bomOrder;

			return OriginalBOMOrder;
		}

		public int OriginalBOMOrder
		{
			get { return m_bomRow.BomOrder; }
			set { m_bomRow.BomOrder = value; }
		}

		public bool GetIsIncludedInBOM(ItemDataMgr itemDataMgr)
		{
			// BOM components are always reported as not included, whatever their BomRow says.
			if (IsBOMComponent)
				return false;

			bool included;
			if (itemDataMgr != null && m_parent != null && itemDataMgr.TryGetUncommittedIncludedChange(this, out included))
				return included;

			return OriginalIsIncludedInBOM;
		}

		public bool OriginalIsIncludedInBOM
		{
			get { return m_bomRow.Included; }
			set { m_bomRow.Included = value; }
		}

		public bool GetIsStatic(ItemDataMgr itemDataMgr)
		{
			bool isStatic;
			if (itemDataMgr != null && m_parent != null && itemDataMgr.TryGetUncommittedStaticQuantityChange(this, out isStatic))
				return isStatic;

			return OriginalIsStatic;
		}

		public bool OriginalIsStatic
		{
			get { return m_bomRow.IsStatic; }
			set { m_bomRow.IsStatic = value; }
		}

		public string GetPositionNumber(ItemDataMgr itemDataMgr)
		{
			string positionNumber;
			if (itemDataMgr != null && m_parent != null && itemDataMgr.TryGetUncommittedPositionNumberChange(this, out positionNumber))
				return positionNumber;

			return OriginalPositionNumber;
		}

		public string OriginalPositionNumber
		{
			get { return m_bomRow.PositionNumber; }
			set { m_bomRow.PositionNumber = value; }
		}

		public bool IsTreeObject
		{
			get { return m_isTreeObject; }
			set { m_isTreeObject = value; }
		}

		public bool IsRootObject
		{
			get { return m_isRootObject; }
			set { m_isRootObject = value; }
		}

		public bool IsGroup
		{
			get
			{
				// Components never count as groups; item rows take the grouped flag from the
				// BomRow.
				if (IsBOMComponent)
					return false;

				return m_bomRow.IsGrouped;
			}
		}

		public long GroupId
		{
			get { return m_bomRow.GroupId; }
		}

		public bool IsCad
		{
			get { return m_bomRow.IsCad; }
		}

		public int DiffIndex
		{
			get { return m_diffIndex; }
			set { m_diffIndex = value; }
		}

		/// <summary>
		/// Walks parent links up to the top, collecting each link master id, then reverses the list
		/// so it reads top first. For example, rows with ids 10, 20 and 30 from top to bottom give
		/// [10, 20, 30].
		/// </summary>
		public List<long> GenerateOccurrencePath()
		{
			List<long> path = new List<long>();
			for (ItemUIObject current = this; current != null; current = current.Parent)
			{
				path.Add(current.ItemBOMLinkMasterId);
			}
			path.Reverse();
			return path;
		}

		/// <summary>
		/// Joins the path with semicolons, for example "10;20;30". A row with no parent gives just
		/// its own id.
		/// </summary>
		public string GenerateOccurrencePathKey()
		{
			List<long> path = GenerateOccurrencePath();
			StringBuilder builder = new StringBuilder();
			foreach (long id in path)
			{
				if (builder.Length > 0)
					builder.Append(";");

				builder.Append(id.ToString());
			}
			return builder.ToString();
		}

		public long RootIID
		{
			get { return m_bomRootItemIterationId; }
		}

		public long RefDesId
		{
			get { return m_bomRow.RefDesIterationId; }
			set { m_bomRow.RefDesIterationId = value; }
		}

		public ItemUIObject Parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}

		public bool HasUnsavedChildOrder
		{
			get { return m_hasUnsavedChildOrder; }
			set { m_hasUnsavedChildOrder = value; }
		}

		/// <summary>
		/// Components always get the component icon. In the NORMAL state the icon depends on group
		/// and inclusion, including pending inclusion edits. ADDED, DELETED and PROPCHANGED each
		/// have their own icon, and any other state gives null.
		/// </summary>
		public ImageInfo GetImageInfo(ItemDataMgr itemDataMgr)
		{
			if (IsBOMComponent)
				return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomComponent);

			if (m_diffState == ItemUIDiffStates.NORMAL)
			{
				if (IsGroup)
				{
					if (GetIsIncludedInBOM(itemDataMgr))
						return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomGroup);

					return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomGroupExcluded);
				}

				if (GetIsIncludedInBOM(itemDataMgr))
					return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomItem);

				return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomItemExcluded);
			}

			if (m_diffState == ItemUIDiffStates.ADDED)
				return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomRowAdded);

			if (m_diffState == ItemUIDiffStates.DELETED)
				return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomRowDeleted);

			if (m_diffState == ItemUIDiffStates.PROPCHANGED)
				return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomRowPropertyChanged);

			return null;
		}

		public void RefreshState()
		{
		}

		/// <summary>
		/// Passes a null manager, so inclusion comes only from the stored BomRow; pending edits and
		/// diff state do not affect this icon.
		/// </summary>
		public ImageInfo GetImage()
		{
			if (BOMComponent != null)
				return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomComponent);

			if (IsGroup)
			{
				if (GetIsIncludedInBOM(null))
					return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomGroup);

				return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomGroupExcluded);
			}

			if (GetIsIncludedInBOM(null))
				return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomItem);

			return VaultImages.GetImageInfo(VaultImages.ImageIds16.BomItemExcluded);
		}

		/// <summary>
		/// The item revision name is preferred, then the component name; the result is empty when
		/// neither is set.
		/// </summary>
		public string Name
		{
			get
			{
				string name = string.Empty;
				if (m_itemRevision != null)
					name = m_itemRevision.Name;
				else if (m_bomComp != null)
					name = m_bomComp.Name;
				return name;
			}
		}

		public string Title
		{
			get
			{
				string title = string.Empty;
				if (m_itemRevision != null)
					title = m_itemRevision.ItemRevision.Title;
				return title;
			}
		}

		public string Description
		{
			get
			{
				string description = string.Empty;
				if (m_itemRevision != null)
					description = m_itemRevision.ItemRevision.Description;
				return description;
			}
		}

		public string Unit
		{
			get
			{
				string unit = string.Empty;
				if (m_itemRevision != null)
					unit = m_itemRevision.ItemRevision.Unit;
				else if (m_bomComp != null)
					unit = m_bomComp.BOMComponent.Unit;
				return unit;
			}
		}

		public long UnitId
		{
			get
			{
				long unitId = 0L;
				if (m_itemRevision != null)
					unitId = m_itemRevision.ItemRevision.UnitOfMeasureId;
				else if (m_bomComp != null)
					unitId = m_bomComp.BOMComponent.UnitId;
				return unitId;
			}
		}

		public string Revision
		{
			get
			{
				string revision = string.Empty;
				if (m_itemRevision != null)
					revision = m_itemRevision.ItemRevision.Revision;
				return revision;
			}
		}

		public object ContainedObject
		{
			get
			{
				object containedObject = null;
				if (m_itemRevision != null)
					containedObject = m_itemRevision.ItemRevision;
				else if (m_bomComp != null)
					containedObject = m_bomComp.BOMComponent;
				return containedObject;
			}
		}

		public List<ItemUIObject> GetChildren()
		{
			return m_childItemUIObjects;
		}

		/// <summary>
		/// Keeps the given list itself rather than a copy and points each child's Parent here; a
		/// null list is accepted and the child lookups below treat it as empty.
		/// </summary>
		public void SetChildren(List<ItemUIObject> children)
		{
			m_childItemUIObjects = children;
			if (m_childItemUIObjects != null)
			{
				foreach (ItemUIObject child in m_childItemUIObjects)
				{
					child.Parent = this;
				}
			}
		}

		/// <summary>
		/// Linear search over direct children only; the first child whose Key matches is returned.
		/// </summary>
		public ItemUIObject GetChildForKey(string key)
		{
			if (m_childItemUIObjects == null)
				return null;

			foreach (ItemUIObject child in m_childItemUIObjects)
			{
				if (child.Key == key)
					return child;
			}
			return null;
		}

		public ItemUIObject GetChildForMasterKey(long masterKey)
		{
			if (m_childItemUIObjects == null)
				return null;

			foreach (ItemUIObject child in m_childItemUIObjects)
			{
				if (child.MasterKey == masterKey)
					return child;
			}
			return null;
		}

		/// <summary>
		/// The top row shows "-". Other rows join the BOM orders of themselves and their non-root
		/// ancestors with dots, including pending order edits. For example, order 2 under a parent
		/// with order 3 under the root gives "3.2".
		/// </summary>
		public string GetMultiLevelRowOrder(ItemDataMgr itemDataMgr)
		{
			if (IsRootObject)
				return "-";

			int bomOrder = GetBomOrder(itemDataMgr);
			string rowOrder = bomOrder.ToString();
			for (ItemUIObject parent = Parent; parent != null; parent = parent.Parent)
			{
				if (!parent.IsRootObject)
				{
					bomOrder = parent.GetBomOrder(itemDataMgr);
					rowOrder = bomOrder.ToString() + "." + rowOrder;
				}
			}
			return rowOrder;
		}

		public static ItemUIObject GetItemUIObjectForItemRevision(ItemUIObject root, Connectivity.Services.Item.ItemRevision itemRevision)
		{
			return GetItemUIObjectForItemRevisionRecursive(root, itemRevision);
		}

		/// <summary>
		/// Matches by EntityMasterId, first the row itself, then its direct children, then each
		/// child's subtree depth-first. Returns null when the row is not an item revision, so
		/// component subtrees are never searched.
		/// </summary>
		private static ItemUIObject GetItemUIObjectForItemRevisionRecursive(ItemUIObject root, Connectivity.Services.Item.ItemRevision itemRevision)
		{
			if (root == null || root.ItemRevision == null || itemRevision == null || !root.IsItemRevision)
				return null;

			if (root.ItemRevision.ItemRevision.EntityMasterId == itemRevision.EntityMasterId)
				return root;

			ItemUIObject found = null;
			foreach (ItemUIObject child in root.m_childItemUIObjects)
			{
				if (child.ItemRevision != null && child.IsItemRevision && child.ItemRevision.ItemRevision.EntityMasterId == itemRevision.EntityMasterId)
				{
					found = child;
					break;
				}
			}

			if (found == null)
			{
				foreach (ItemUIObject child in root.m_childItemUIObjects)
				{
					found = GetItemUIObjectForItemRevisionRecursive(child, itemRevision);
					if (found != null)
						break;
				}
			}
			return found;
		}

		public List<ItemUIObject> GetAllInstancesOfItem(ItemUIObject root, Connectivity.Services.Item.ItemRevision itemRevision)
		{
			List<ItemUIObject> allInstances = new List<ItemUIObject>();
			FindItemInstancesRecursive(root, itemRevision, ref allInstances);
			return allInstances;
		}

		/// <summary>
		/// Collects every descendant, but not root itself, whose item revision has the same
		/// EntityMasterId; it descends only through item-revision children.
		/// </summary>
		private void FindItemInstancesRecursive(ItemUIObject root, Connectivity.Services.Item.ItemRevision itemRevision, ref List<ItemUIObject> allInstances)
		{
			if (root.ItemRevision == null || itemRevision == null)
				return;

			foreach (ItemUIObject child in root.m_childItemUIObjects)
			{
				if (child.ItemRevision != null)
				{
					if (itemRevision.EntityMasterId == child.ItemRevision.ItemRevision.EntityMasterId)
						allInstances.Add(child);

					FindItemInstancesRecursive(child, itemRevision, ref allInstances);
				}
			}
		}

		public List<ItemUIObject> GetAllInstancesOfParentChild(ItemUIObject root, ItemUIObject parent, ItemUIObject child)
		{
			List<ItemUIObject> duplicates = new List<ItemUIObject>();
			FindParentChildInstancesRecursive(root, parent, child, ref duplicates);
			return duplicates;
		}

		/// <summary>
		/// Finds every occurrence of one parent-child link: the children of any node whose
		/// MasterKey equals parent's, when the child's MasterKey equals child's. Only item-revision
		/// nodes are matched and descended into.
		/// </summary>
		private void FindParentChildInstancesRecursive(ItemUIObject root, ItemUIObject parent, ItemUIObject child, ref List<ItemUIObject> duplicates)
		{
			if (root.ItemRevision == null)
				return;

			foreach (ItemUIObject current in root.m_childItemUIObjects)
			{
				if (current.ItemRevision != null)
				{
					if (root.MasterKey.Equals(parent.MasterKey))
					{
						if (current.MasterKey.Equals(child.MasterKey))
							duplicates.Add(current);
					}
					FindParentChildInstancesRecursive(current, parent, child, ref duplicates);
				}
			}
		}

		public List<ItemUIObject> GetAllInstancesOfParentChild(ItemUIObject root, ItemUIObject oldSelectedItemUIObj)
		{
			List<ItemUIObject> duplicates = new List<ItemUIObject>();
			FindParentChildInstancesRecursive(root, oldSelectedItemUIObj.ItemBOMLinkMasterId, ref duplicates);
			return duplicates;
		}

		/// <summary>
		/// Matches on link master id alone across all descendants, components included.
		/// </summary>
		private void FindParentChildInstancesRecursive(ItemUIObject root, long itemBOMLinkMasterId, ref List<ItemUIObject> duplicates)
		{
			foreach (ItemUIObject child in root.m_childItemUIObjects)
			{
				if (itemBOMLinkMasterId == child.ItemBOMLinkMasterId)
					duplicates.Add(child);

				FindParentChildInstancesRecursive(child, itemBOMLinkMasterId, ref duplicates);
			}
		}

		/// <summary>
		/// Checks direct children only and compares the item revision's MasterId, not its
		/// EntityMasterId; an empty list is returned when there are no children.
		/// </summary>
		public IEnumerable<ItemUIObject> GetChildrenForMasterID(long MasterID)
		{
			List<ItemUIObject> children = new List<ItemUIObject>();
			if (m_childItemUIObjects == null)
				return children;

			foreach (ItemUIObject child in m_childItemUIObjects)
			{
				if (child.ItemRevision != null && child.ItemRevision.ItemRevision.MasterId == MasterID)
					children.Add(child);
			}
			return children;
		}

		public void AppendChild(ItemUIObject child)
		{
			if (m_childItemUIObjects == null)
				m_childItemUIObjects = new List<ItemUIObject>();

			m_childItemUIObjects.Add(child);
			child.Parent = this;
		}

		/// <summary>
		/// List.Insert throws when index is outside 0 to Count.
		/// </summary>
		public void AddChildAt(ItemUIObject child, int index)
		{
			if (m_childItemUIObjects == null)
				m_childItemUIObjects = new List<ItemUIObject>();

			m_childItemUIObjects.Insert(index, child);
			child.Parent = this;
		}

		/// <summary>
		/// Removes the first matching entry from the list; the child's Parent link is not changed
		/// here.
		/// </summary>
		public void RemoveChild(ItemUIObject child)
		{
			if (m_childItemUIObjects == null)
				return;

			m_childItemUIObjects.Remove(child);
		}

		/// <summary>
		/// The row name is URL-encoded and combined with the current connection's vault and server
		/// into a URL that selects an item revision.
		/// </summary>
		public Uri GenerateUrl(object tagData)
		{
			string name = HttpUtility.UrlEncode(IsItemRevision ? ItemRevision.Name : BOMComponent.Name);
			string url = FoundationRequestWrapper.GenerateUrl(name, ConnectionManager.Instance.Connection.Vault, ConnectionManager.Instance.Connection.Server, "&ObjectType=ItemRevision&Command=Select");
			return new Uri(url);
		}

		public bool IsUrlAvailable(object tagData)
		{
			return true;
		}

		public bool AddFromCOMode
		{
			get { return m_addFromCoMode; }
		}

		/// <summary>
		/// Combines the link master id and link id with the usual multiply-and-add hashing.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 23;
			hash = hash * 37 + ItemBOMLinkMasterId.GetHashCode();
			hash = hash * 37 + ItemBOMLinkId.GetHashCode();
			if (Parent != null)
				hash = hash * 37 + ItemBOMLinkId.GetHashCode();
			return hash;
		}

		/// <summary>
		/// When the other row is a root, this row must also be a root holding the same kind of
		/// object, and the two contained objects must be equal. Otherwise MasterKey, Key and the
		/// occurrence path key must all match, so the same link at two places in the tree counts as
		/// two different rows.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ItemUIObject)
			{
				ItemUIObject other = (ItemUIObject)obj;
				if (other.IsRootObject)
				{
					if (!IsRootObject)
						return false;

					if (other.IsItemRevision)
					{
						if (!IsItemRevision)
							return false;

						return other.ItemRevision.Equals(ItemRevision);
					}

					if (IsItemRevision)
						return false;

					return other.BOMComponent.Equals(BOMComponent);
				}

				if (other.MasterKey != MasterKey)
					return false;

				if (other.Key != Key)
					return false;

				string otherPathKey = other.GenerateOccurrencePathKey();
				string pathKey = GenerateOccurrencePathKey();
				if (otherPathKey != pathKey)
					return false;
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Depth-first search that stops at the first component found. A flag that is already true
		/// returns at once, so callers start with false.
		/// </summary>
		public void HasChildBOMComponents(ref bool bHasBOMComponents)
		{
			if (bHasBOMComponents)
				return;

			List<ItemUIObject> children = GetChildren();
			foreach (ItemUIObject child in children)
			{
				if (child.IsBOMComponent)
				{
					bHasBOMComponents = true;
					return;
				}
				child.HasChildBOMComponents(ref bHasBOMComponents);
			}
		}

		public List<Connectivity.Services.Document.FileVersion> GetTargetFileVersions(TargetObjectSettings settings)
		{
			// The plot members return null for component rows and for rows excluded in the stored
			// BomRow, ignoring pending inclusion edits.
			if (!IsItemRevision || !m_bomRow.Included)
				return null;

			return ItemRevision.GetTargetFileVersions(settings);
		}

		public string GetRevisions(PlotableObjectSettings settings)
		{
			if (!IsItemRevision || !m_bomRow.Included)
				return null;

			return ItemRevision.GetRevisions(settings);
		}

		public PlotableObjectIdentity PlotIdentity
		{
			get
			{
				if (!IsItemRevision || !m_bomRow.Included)
					return null;

				return ItemRevision.PlotIdentity;
			}
		}

		public Type FactoryType
		{
			get
			{
				if (!IsItemRevision || !m_bomRow.Included)
					return null;

				return ItemRevision.FactoryType;
			}
		}

		public PlotableObjectSettings GetPlotableObjectSettings(bool latestStatus, bool releasedBiased)
		{
			return new PlotableObjectSettings() { Latest = latestStatus, ReleasedBiased = false };
		}

		public TargetObjectSettings GetTargetObjectSettings(PlotableObjectSettings plotableObjectSettings, bool related)
		{
			return new TargetObjectSettings() { SourceSettings = plotableObjectSettings, Related = related };
		}

		public bool IsItemAssociation
		{
			get { return true; }
		}

		public string TypeName
		{
			get { return "BOM"; }
		}

		public string SubTypeName
		{
			get { return null; }
		}

		public string Label
		{
			get { return Name; }
		}

		/// <summary>
		/// Returns the root item iteration id, so rows built with the same rootIID report the same
		/// Id.
		/// </summary>
		public long Id
		{
			get { return RootIID; }
		}

		/// <summary>
		/// The values are powers of two, but GetImageInfo only compares them one at a time for
		/// equality.
		/// </summary>
		public enum ItemUIDiffStates
		{
			NORMAL = 1,
			ADDED = 2,
			DELETED = 4,
			PROPCHANGED = 8,
		}
	}
}
