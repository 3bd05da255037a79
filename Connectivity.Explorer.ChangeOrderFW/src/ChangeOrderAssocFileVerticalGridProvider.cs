/*
 * Lets the vertical property grid show an associated file record by binding it as its current file
 * version through the standard file binding. Register adds one instance to the shared services,
 * keyed by the COAssociatedRecordFile type.
 */
using System;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class ChangeOrderAssocFileVerticalGridProvider : FileVerticalGridProvider
    {
        public static void Register()
        {
            ChangeOrderAssocFileVerticalGridProvider provider = new ChangeOrderAssocFileVerticalGridProvider();
            CommonApp.Instance.Services.Add<IVerticalGridProvider, Type>(provider, typeof(COAssociatedRecordFile));
        }

        /// <summary>
        /// Any object that is not an associated file record gives null.
        /// </summary>
        public override VerticalGridBoundObject GetBoundObject(object explorerObject)
        {
            if (explorerObject is COAssociatedRecordFile)
            {
                COAssociatedRecordFile assocFile = explorerObject as COAssociatedRecordFile;
                return new FileVerticalGridBoundObject(new FileVersionExplorerObject(assocFile.CurrentFileVersion));
            }
            return null;
        }
    }
}
