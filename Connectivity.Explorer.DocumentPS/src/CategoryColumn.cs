/*
 * A relationship-grid column that shows each entity's target category, as supplied by the
 * change-category view model. Editing is refused for locked entities and, in Vault Office, for
 * design documents; otherwise the view model decides.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;

namespace Connectivity.Explorer.DocumentPS
{
    public sealed class CategoryColumn : RelationshipGridColumn
    {
        private EntityChangeCategory m_viewModel = null;

        public CategoryColumn(EntityChangeCategory viewModel) : base("CategoryColumn")
        {
            m_viewModel = viewModel;
            m_caption   = Resource.ChangeCategory_NextCategoryColumnText;
            m_width     = 130;
            m_minWidth  = 50;
            // Cells hold EntityCategory values, which match what GetColumnValue returns.
            m_dataType = typeof(EntityCategory);
        }

        public override object GetColumnValue(IEntity entity)
        {
            return m_viewModel.GetEntityTargetCategory(entity);
        }

        /// <summary>
        /// The local checks run first, so the view model is consulted only for unlocked entities
        /// that are not Vault Office design documents.
        /// </summary>
        public override bool IsColumnEditable(IEntity entity)
        {
            if (entity.Locked)
            {
                return false;
            }

            if (ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(entity.EntityName))
            {
                return false;
            }

            return m_viewModel.IsColumnEditable(entity);
        }

        /// <summary>
        /// currentUiValue is ignored; only the view model's record of the entity's category decides
        /// whether it counts as changed.
        /// </summary>
        public override bool IsColumnValueChanged(IEntity entity, object currentUiValue)
        {
            return m_viewModel.IsEntityCategoryChanged(entity);
        }
    }
}
