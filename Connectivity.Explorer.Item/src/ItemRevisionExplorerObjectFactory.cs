using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Services.Item;

using Connectivity.Request.Foundation.Request.ObjectResolver;
namespace Connectivity.Explorer.Item
{
    //##ModelId=4AE32F2A0242
    public class ItemRevisionExplorerObjectFactory : IPlotableObjectFactory
    {
        //##ModelId=4AE32F2A0244
        public IPlotable Create(PlotableObjectIdentity identity, PlotableObjectSettings settings)
        {
            ItemRevisionExplorerObject item = null;

            try
            {
                ItemRevision itemrevision = null;
                // A stored object URI is preferred; the plot ID, an item iteration ID, is used
                // only when the URI is null or empty.
                if (!string.IsNullOrEmpty(identity.PlotObjectUri))
                {
                    ResolveObject itemRequest = new ResolveObject(ConnectionManager.Instance.Connection, identity.PlotObjectUri);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(itemRequest);
                    // A URI that resolves to something other than an ItemRevision gives null here,
                    // so no wrapper is made.
                    itemrevision = itemRequest.Result as ItemRevision;
                }
                else
                {
                    itemrevision = ItemServices.Instance.GetItemRevisionByItemIterationId(ConnectionManager.Instance.Connection, identity.PlotId);
                }
                if (itemrevision != null)
                {
                    item = new ItemRevisionExplorerObject(itemrevision);
                }
            }
            catch
            {
            }

            // Any failure during the lookup leaves item null, so callers must treat a null
            // IPlotable as "could not recreate".
            return item;
        }
    }

}
