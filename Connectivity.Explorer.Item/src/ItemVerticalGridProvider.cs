/*
 * Two providers let the docked properties grid show item revisions and the files linked to items.
 * Each registers itself in the application services under the explorer object type it handles, and
 * the grid then asks it to wrap a selected object in a bound object and whether editing is
 * possible. The item provider hands editing of a single item to the edit-item command; the file
 * provider wraps file associations in the base bound object and allows no editing. Neither offers
 * wildcards or fetches values in bulk.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item
{
    /// <summary> A row of the docked properties grid for an item revision. </summary>
    public class ItemVerticalGridBoundObject : VerticalGridBoundObject
    {
        public ItemVerticalGridBoundObject(ItemRevisionExplorerObject itemRevisionExplorerObject)
            : base(itemRevisionExplorerObject)
        {
        }

        public ItemRevisionExplorerObject ItemRevisionExplorerObject
        {
            // The constructor only passes an item revision explorer object to the base, so this
            // cast is expected to succeed.
            get { return BoundObject as ItemRevisionExplorerObject; }
        }

        public override string ToString()
        {
            return ItemRevisionExplorerObject.Name;
        }
    }

    /// <summary>
    /// Grid provider for item revisions. The item property provider reads the values the grid
    /// shows, so nothing is loaded ahead; an item's properties are edited in its edit form, one
    /// item at a time.
    /// </summary>
    public class ItemVerticalGridProvider : IVerticalGridProvider
    {
        public static void Register()
        {
            // Keyed by the item revision explorer object type, so the grid uses this provider for
            // item revision rows.
            CommonApp.Instance.Services.Add<IVerticalGridProvider, Type>(new ItemVerticalGridProvider(), typeof(ItemRevisionExplorerObject));
        }

        public virtual VerticalGridBoundObject GetBoundObject(object explorerObject)
        {
            ItemRevisionExplorerObject itemRevision = explorerObject as ItemRevisionExplorerObject;
            // Any other object gives null, so the grid gets no bound object for it.
            return itemRevision == null ? null : new ItemVerticalGridBoundObject(itemRevision);
        }

        public IList<WildcardListItem> GetWildcards(IList<VerticalGridBoundObject> typeConverters)
        {
            return new List<WildcardListItem>();
        }

        public bool CanEditProperties(IList<VerticalGridBoundObject> boundObjects)
        {
            // True only for exactly one item row; a null or empty list, a multiple selection, or a
            // single row of another bound type gives false.
            return boundObjects != null && boundObjects.Count == 1 && boundObjects[0] is ItemVerticalGridBoundObject;
        }

        public bool SupportsSelectedPropertyEditing
        {
            get { return false; }
        }

        public bool SupportsHeterogeneousEdits
        {
            get { return false; }
        }

        public void EditProperties(IList<VerticalGridBoundObject> boundObjects, List<PropertyDefinition> specificProperties)
        {
            // The same check guards the cast below; with no rows or several rows nothing opens.
            if (!CanEditProperties(boundObjects))
                return;
            // specificProperties is not read: the item's whole edit form opens.
            new EditItemCommand(((ItemVerticalGridBoundObject)boundObjects[0]).ItemRevisionExplorerObject).Execute();
        }

        public void BulkLoadPropertyValues(IList<VerticalGridBoundObject> boundObjects, List<string> propertiesToIgnore, int maxObjectsPerRequest)
        {
        }
    }

    /// <summary>
    /// Grid provider for the files linked to an item (the item's file tab): the linked file
    /// version's properties, shown read-only.
    /// </summary>
    public class ItemAssociatedFileVerticalGridProvider : IVerticalGridProvider
    {
        public static void Register()
        {
            // Keyed by the file association type, so rows on an item's file tab come to this
            // provider.
            CommonApp.Instance.Services.Add<IVerticalGridProvider, Type>(new ItemAssociatedFileVerticalGridProvider(), typeof(FileAssociationExplorerObject));
        }

        public VerticalGridBoundObject GetBoundObject(object explorerObject)
        {
            // The base bound object is used as is, with no item-specific wrapper.
            return explorerObject is FileAssociationExplorerObject ? new VerticalGridBoundObject(explorerObject) : null;
        }

        public IList<WildcardListItem> GetWildcards(IList<VerticalGridBoundObject> typeConverters)
        {
            return new List<WildcardListItem>();
        }

        public bool CanEditProperties(IList<VerticalGridBoundObject> boundObjects)
        {
            // Always false, so the grid offers no editing for linked files.
            return false;
        }

        public bool SupportsSelectedPropertyEditing
        {
            get { return false; }
        }

        public bool SupportsHeterogeneousEdits
        {
            get { return false; }
        }

        public void EditProperties(IList<VerticalGridBoundObject> boundObjects, List<PropertyDefinition> specificProperties)
        {
        }

        public void BulkLoadPropertyValues(IList<VerticalGridBoundObject> boundObjects, List<string> propertiesToIgnore, int maxObjectsPerRequest)
        {
        }
    }
}
