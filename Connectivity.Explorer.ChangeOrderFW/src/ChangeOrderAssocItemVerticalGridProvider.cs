/*
 * Lets the vertical property grid show an associated item record by binding it as its current item
 * revision through the standard item binding. Register adds one instance to the shared services,
 * keyed by the COAssociatedRecordItem type.
 */
using System;


using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class ChangeOrderAssocItemVerticalGridProvider : ItemVerticalGridProvider
    {
        public static void Register()
        {
            ChangeOrderAssocItemVerticalGridProvider provider = new ChangeOrderAssocItemVerticalGridProvider();
            CommonApp.Instance.Services.Add<IVerticalGridProvider, Type>(provider, typeof(COAssociatedRecordItem));
        }

        /// <summary>
        /// Any object that is not an associated item record gives null.
        /// </summary>
        public override VerticalGridBoundObject GetBoundObject(object explorerObject)
        {
            if (explorerObject is COAssociatedRecordItem)
            {
                COAssociatedRecordItem assocItem = explorerObject as COAssociatedRecordItem;
                return new ItemVerticalGridBoundObject(new ItemRevisionExplorerObject(assocItem.CurrentItemRev));
            }
            return null;
        }
    }
}
