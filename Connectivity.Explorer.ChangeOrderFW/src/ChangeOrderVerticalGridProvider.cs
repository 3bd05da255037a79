/*
 * Provides the vertical property grid for change orders. Register adds one instance under two
 * types, ChangeOrderExplorerObject and FileLinkedChangeOrder, but a bound object is built only for
 * ChangeOrderExplorerObject instances. Editing passes the bound change order explorer objects to
 * the document EditPropertiesCommand. Bulk loading passes "CO" and GetEntityFromObject to the
 * shared loading utility, which receives each bound object's ChangeOrder as its entity.
 */
using System;
using System.Collections.Generic;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Services.Document;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Currency;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;


namespace Connectivity.Explorer.ChangeOrderFW
{
    public class ChangeOrderVerticalGridProvider : IVerticalGridProvider
    {
        public static void Register()
        {
            ChangeOrderVerticalGridProvider provider = new ChangeOrderVerticalGridProvider();
            CommonApp.Instance.Services.Add<IVerticalGridProvider, Type>(provider, typeof(ChangeOrderObjects.ChangeOrderExplorerObject));
            CommonApp.Instance.Services.Add<IVerticalGridProvider, Type>(provider, typeof(FileLinkedChangeOrder));
        }

        #region IVerticalGridProvider Members

        /// <summary>
        /// Any object that is not a ChangeOrderExplorerObject gives null.
        /// </summary>
        public VerticalGridBoundObject GetBoundObject(object explorerObject)
        {
            if (explorerObject is ChangeOrderObjects.ChangeOrderExplorerObject)
            {
                ChangeOrderObjects.ChangeOrderExplorerObject changeOrderExpObj = explorerObject as ChangeOrderObjects.ChangeOrderExplorerObject;
                return new ChangeOrderVerticalGridBoundObject(changeOrderExpObj);
            }
            return null;
        }

        /// <summary>
        /// No wildcards are offered; the result is always a new empty list.
        /// </summary>
        public IList<WildcardListItem> GetWildcards(IList<VerticalGridBoundObject> typeConverters)
        {
            List<WildcardListItem> wildcards = new List<WildcardListItem>();
            return wildcards;
        }

        /// <summary>
        /// Editable whenever at least one bound object is given; the objects themselves are not
        /// checked.
        /// </summary>
        public bool CanEditProperties(IList<VerticalGridBoundObject> boundObjects)
        {
            bool bCanEdit = boundObjects != null && boundObjects.Count > 0;
            
            return bCanEdit;
        }

        public bool SupportsSelectedPropertyEditing
        {
            get { return true; }
        }

        public bool SupportsHeterogeneousEdits
        {
            get { return false; }
        }

        /// <summary>
        /// Bound objects whose BoundObject is not a change order explorer object are dropped. The
        /// command still runs when all of them are dropped, with an empty list.
        /// </summary>
        public void EditProperties(IList<VerticalGridBoundObject> boundObjects, List<PropertyDefinition> specificProperties)
        {
            IList<IExplorerObject> realObjects = new List<IExplorerObject>();
            foreach (var boundObject in boundObjects)
            {
                if (boundObject.BoundObject is ChangeOrderObjects.ChangeOrderExplorerObject)
                {
                    realObjects.Add(boundObject.BoundObject as ChangeOrderObjects.ChangeOrderExplorerObject);
                }
            }

            Document.EditPropertiesCommand cmd = new Document.EditPropertiesCommand(realObjects, specificProperties);
            cmd.Execute();
        }

        public void BulkLoadPropertyValues(IList<VerticalGridBoundObject> boundObjects, List<string> propertiesToIgnore, int maxObjectsPerRequest)
        {
            Document.VerticalGridLoadingUtilities.BulkLoadPropertyValues("CO", GetEntityFromObject, boundObjects, propertiesToIgnore, maxObjectsPerRequest);
        }

        /// <summary>
        /// A bound object of any other type maps to null.
        /// </summary>
        private IEntity GetEntityFromObject(VerticalGridBoundObject boundObject)
        {
            ChangeOrderVerticalGridBoundObject coObject = boundObject as ChangeOrderVerticalGridBoundObject;
            if (coObject != null)
            {
                return coObject.ChangeOrder;
            }
            return null;
        }

        #endregion
    }
}
