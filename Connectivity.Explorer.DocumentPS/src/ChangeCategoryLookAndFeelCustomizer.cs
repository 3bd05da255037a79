/*
 * Sets the check-box behaviour and view options of a file relationship grid used for changing
 * categories. Cloaked or locked entities, and design documents when running as Vault Office, are
 * locked and unchecked. Every other entity defers to the view model for both its lock and its
 * initial check state. Supported relationship features and view options are read from the view
 * model once, at construction, and the getters return those cached values.
 */
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;

namespace Connectivity.Explorer.DocumentPS
{
    public sealed class ChangeCategoryLookAndFeelCustomizer : SimpleFileLookAndFeelCustomizer
    {
        private EntityChangeCategory        m_viewModel                     = null;
        private RelationshipFeatures        m_supportedRelationshipFeatures;
        private EViewOptions                m_eSupportedViewOptions;

        /// <summary>
        /// m_viewModel must be assigned before the two Initialize calls, since both read from it.
        /// </summary>
        public ChangeCategoryLookAndFeelCustomizer(EntityChangeCategory viewModel, EntityRestrictionManager manager) : base(manager)
        {
            m_viewModel = viewModel;

            InitializeSupportedRelationshipFeatures();
            InitializeSupportedViewOptions();
        }

        public override bool IsCheckStateLocked(IEntity entity)
        {
            if (entity.IsCloaked || entity.Locked)
            {
                return true;
            }

            if (ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(entity.EntityName))
            {
                return true;
            }

            return m_viewModel.IsCheckStateLocked(entity);
        }

        /// <summary>
        /// Returns false in exactly the cases IsCheckStateLocked locks, so such rows start
        /// unchecked and stay that way.
        /// </summary>
        public override bool GetInitialCheckState(IEntity entity)
        {
            if (entity.IsCloaked || entity.Locked)
            {
                return false;
            }

            if (ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(entity.EntityName))
            {
                return false;
            }

            return m_viewModel.GetInitialCheckState(entity);
        }

        /// <summary>
        /// Returns the value cached at construction; later changes in the view model do not reach
        /// it.
        /// </summary>
        public override EViewOptions GetSupportedViewOptions()
        {
            return m_eSupportedViewOptions;
        }

        public override RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            return m_supportedRelationshipFeatures;
        }

        private void InitializeSupportedRelationshipFeatures()
        {
            m_supportedRelationshipFeatures = m_viewModel.GetSupportedRelationshipFeatures();
        }

        private void InitializeSupportedViewOptions()
        {
            m_eSupportedViewOptions = m_viewModel.GetSupportedViewOptions();
        }
    }
}
