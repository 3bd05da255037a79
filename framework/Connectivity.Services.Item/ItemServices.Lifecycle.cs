using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> Starts for each item the revision at the same position, in the revision scheme given with it; returns the new revisions. </summary>
        public List<ItemRevision> UpdateRevisionDefinitionsAndNumbers(Connection connection, List<IEntity> items, List<long> revisionSchemeIds,
            List<string> revisions, string comment)
        {
            List<ItemRevision> updated = UpdateItemRevisionNumbers(connection, items, revisions, comment);
            for (int i = 0; i < updated.Count && i < revisionSchemeIds.Count; i++)
                updated[i].RevisionSchemeId = revisionSchemeIds[i];
            return updated;
        }

        /// <summary> Starts for each item the revision at the same position; returns the new revisions. </summary>
        public List<ItemRevision> UpdateItemRevisionNumbers(Connection connection, List<IEntity> items, List<string> revisions, string comment)
        {
            return Wrap(connection, Service(connection).UpdateItemRevisionNumbers(MasterIds(items), revisions.ToArray(), comment));
        }

        internal static long[] MasterIds(IEnumerable<IEntity> items)
        {
            return items.Select(e => ((ItemRevision)e).MasterID).ToArray();
        }

        internal static List<ItemRevision> WrapItems(Connection connection, IEnumerable<Autodesk.Connectivity.WebServices.Item> items)
        {
            return Wrap(connection, items);
        }
    }

    /// <summary> Moves each item to the lifecycle state at the same position; the result is the items after the change. </summary>
    public class UpdateItemLifecycleStates : CommonRequest<IEnumerable<ItemRevision>>
    {
        private readonly Connection m_connection;
        private readonly List<ItemRevision> m_items;
        private readonly List<LifecycleState> m_states;
        private readonly string m_comment;

        public UpdateItemLifecycleStates(Connection connection, IEnumerable<ItemRevision> items, IEnumerable<LifecycleState> toStates,
            string comment, long? changeOrderId)
        {
            m_connection = connection;
            m_items = items.ToList();
            m_states = toStates.ToList();
            m_comment = comment;
            ChangeOrderId = changeOrderId;
        }

        /// <summary> The change order the change is made under, if any. </summary>
        public long? ChangeOrderId { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = ItemServices.WrapItems(m_connection, m_connection.WebServiceManager.ItemService.UpdateItemLifeCycleStates(
                ItemServices.MasterIds(m_items), m_states.Select(s => s.Id).ToArray(), m_comment));
        }
    }

    /// <summary> Puts each item into the lifecycle definition and state at the same position; the result is the items after the change. </summary>
    public class UpdateItemLifecycleDefinitions : CommonRequest<IEnumerable<ItemRevision>>
    {
        private readonly Connection m_connection;
        private readonly List<ItemRevision> m_items;
        private readonly List<LifecycleDefinition> m_definitions;
        private readonly List<LifecycleState> m_states;
        private readonly string m_comment;

        public UpdateItemLifecycleDefinitions(Connection connection, IEnumerable<ItemRevision> items, IEnumerable<LifecycleDefinition> toDefinitions,
            IEnumerable<LifecycleState> toStates, string comment, long? changeOrderId)
        {
            m_connection = connection;
            m_items = items.ToList();
            m_definitions = toDefinitions.ToList();
            m_states = toStates.ToList();
            m_comment = comment;
            ChangeOrderId = changeOrderId;
        }

        /// <summary> The change order the change is made under, if any. </summary>
        public long? ChangeOrderId { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = ItemServices.WrapItems(m_connection, m_connection.WebServiceManager.ItemService.UpdateItemLifeCycleDefinitions(
                ItemServices.MasterIds(m_items), m_definitions.Select(d => d.Id).ToArray(), m_states.Select(s => s.Id).ToArray(), m_comment));
        }
    }

    /// <summary> Gives each item the category at the same position; the result is the items after the change. </summary>
    public class UpdateItemCategories : CommonRequest<List<ItemRevision>>
    {
        private readonly Connection m_connection;
        private readonly List<ItemRevision> m_items;
        private readonly List<EntityCategory> m_categories;
        private readonly string m_comment;

        public UpdateItemCategories(Connection connection, List<ItemRevision> items, List<EntityCategory> categories, string comment)
        {
            m_connection = connection;
            m_items = items;
            m_categories = categories;
            m_comment = comment;
        }

        public override void Execute(RequestContext context)
        {
            Result = ItemServices.WrapItems(m_connection, m_connection.WebServiceManager.ItemService.UpdateItemCategories(
                ItemServices.MasterIds(m_items), m_categories.Select(c => c.ID).ToArray(), m_comment));
        }
    }
}
