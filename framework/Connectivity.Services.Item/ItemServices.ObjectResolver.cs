using Connectivity.Request.Foundation.Request.ObjectResolver;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> Item revisions' object URIs (by iteration id) resolve through the item service. </summary>
        static ItemServices()
        {
            ResolveObject.RegisterResolver(typeof(ItemRevision).Name, (connection, id) => s_instance.GetItemRevisionByItemIterationId(connection, id));
        }
    }
}
