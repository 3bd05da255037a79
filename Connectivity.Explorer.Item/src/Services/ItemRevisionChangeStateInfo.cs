/*
 * Provides lifecycle change-state information for item revisions, answering CategoryInfo and
 * LifecycleInfo from the entity cast to an item revision.
 */
using Connectivity.Request.Foundation.Currency;

using ItemRev = Connectivity.Services.Item.ItemRevision;

namespace Connectivity.Explorer.Item.Services
{
    public class ItemRevisionChangeStateInfo : EntityChangeStateInfo
    {
        #region private member data

        ItemRev m_item;

        #endregion private member data


        public ItemRevisionChangeStateInfo(LifecycleDefinition definition, LifecycleState state, IEntity entity)
            : base(definition, state, entity)
        {
            // Both overridden properties dereference m_item, so they need the entity to be an item
            // revision.
            m_item = entity as ItemRev;
        }

        #region properties

        public override ICategoryInfo CategoryInfo { get { return m_item.CategoryInfo; } }

        public override ILifecycleInfo LifecycleInfo { get { return m_item.LifecycleInfo; } }
        #endregion
    }
}
