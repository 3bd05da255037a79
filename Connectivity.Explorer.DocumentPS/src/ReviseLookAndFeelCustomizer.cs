/*
 * Adapts the ChangeRevision view model to the grid's look-and-feel interface. Appearance and
 * tooltip calls are forwarded together with the entity's restriction, read from the
 * EntityRestrictionManager on each call. Check-box state is settled locally for entities that
 * can't be revised, and for design documents under Vault Office. Every other entity is passed to
 * the view model along with its OriginalSelectedEntities. The static IsReviseAllowed is also used
 * by both revise grid columns.
 */
using DevExpress.Utils;

using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Explorer.DocumentPS.ViewModel;
namespace Connectivity.Explorer.DocumentPS
{
    #region ReviseLookAndFeelCustomizer

    public class ReviseLookAndFeelCustomizer : IEntityLookAndFeelCustomizer
    {
        private ChangeRevision m_viewModel;
        private EntityRestrictionManager m_restrictionManager;

        public bool IsThemed { get; set; }

        public ReviseLookAndFeelCustomizer(ChangeRevision viewModel, EntityRestrictionManager restrictionMgr)
        {
            this.m_viewModel = viewModel;
            this.m_restrictionManager = restrictionMgr;
        }

        /// <summary>
        /// Looked up on every call rather than cached, so each appearance or tooltip request sees
        /// the manager's restriction at that moment.
        /// </summary>
        private EntityRestrictionManager.EntityRestriction Restriction(IEntity entity) { return this.m_restrictionManager.GetRestriction(entity); }

        public void CustomizeAppearance(IEntity entity, bool bIsFocused, AppearanceObject appearance, RelationshipGridColumn column)
        {
            this.m_viewModel.CustomizeAppearance(entity, bIsFocused, appearance, Restriction(entity));   
        }
        public string GetToolTip(IEntity entity) { return m_viewModel.GetToolTip(entity, Restriction(entity)); }

        /// <summary>
        /// Entities that can't be revised, and Vault Office design documents, have their check box
        /// locked. The view model decides for all others.
        /// </summary>
        public bool IsCheckStateLocked(IEntity entity)
        {
            if (!IsReviseAllowed(entity))
                return true;

            if (ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(entity.EntityName))
                return true;

            return this.m_viewModel.IsCheckStateLocked(entity, m_viewModel.OriginalSelectedEntities);
        }
        /// <summary>
        /// The same entities that IsCheckStateLocked locks always start unchecked here. A locked
        /// box therefore never begins checked.
        /// </summary>
        public bool GetInitialCheckState(IEntity entity)
        {
            if (!IsReviseAllowed(entity))
                return false;

            if (ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(entity.EntityName))
                return false;

            return this.m_viewModel.GetInitialCheckState(entity, m_viewModel.OriginalSelectedEntities);
        }

        /// <summary>
        /// An entity may be revised only when it is neither cloaked nor locked.
        /// </summary>
        internal static bool IsReviseAllowed(IEntity entity)
        {
            return !entity.IsCloaked && !entity.Locked;
        }

        public bool IsDesignVisualization(IEntity entity) { return m_viewModel.IsDesignVisualization(entity); }
        public string GetImageCode(IEntity entity) { return m_viewModel.GetImageCode(entity); }
        public virtual EViewOptions GetSupportedViewOptions() { return m_viewModel.GetSupportedViewOptions(); }
        public virtual RelationshipFeatures GetSupportedRelationshipFeatures() { return m_viewModel.GetSupportedRelationshipFeatures(); }
    }

    #endregion ReviseLookAndFeelCustomizer
}
