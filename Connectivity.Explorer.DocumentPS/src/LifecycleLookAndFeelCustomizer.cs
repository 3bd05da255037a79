using System;
using System.Drawing;

using DevExpress.Utils;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Ths class customizes the look&feel of the relationship view
    /// for a lifecycle definition extension.
    /// </summary>
    public sealed class LifecycleLookAndFeelCustomizer : SimpleFileLookAndFeelCustomizer
    {
        #region private fields

        private ViewModel.ChangeLifecycleState m_viewModel;

        private Connectivity.Request.Foundation.Shared.RelationshipFeatures m_supportedRelationshipFeatures = null;
        private Connectivity.Request.Foundation.Shared.EViewOptions m_eSupportedViewOptions;

        // Indicates the user id
        private long UserID = ConnectionManager.Instance.Connection.UserID;
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleLookAndFeelCustomizer"/> class.
        /// </summary>
        public LifecycleLookAndFeelCustomizer(ViewModel.ChangeLifecycleState viewModel,
            EntityRestrictionManager manager)
            : base(manager)
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");

            m_viewModel = viewModel;

            // Features and view options are read from the view model once, here, so later changes
            // in the view model are not picked up by the getters.
            InitializeSupportedRelationshipFeatures();
            InitializeSupportedViewOptions();
        }
        #endregion

        /// <summary>
        /// Check if the check state is 'locked'
        /// </summary>
        public override bool IsCheckStateLocked(IEntity entity)
        {
            return m_viewModel.IsCheckStateLocked(entity);
        }

        /// <summary>
        /// Check the initial checkbox state for an entity
        /// </summary>
        public override bool GetInitialCheckState(IEntity entity)
        {
            return m_viewModel.GetInitialCheckState(entity);
        }

        /// <summary>
        /// Customize the look%feel for the specified entity and column
        /// </summary>
        public override void CustomizeAppearance(IEntity entity, bool isEntityFocused,
            AppearanceObject appearance, RelationshipGridColumn column)
        {
            FileVersion file_version = entity as FileVersion;
            // Checked-out files take the bold style and return early, so they never get the italic
            // released-state style or the base styling.
            if (file_version != null && file_version.File.CheckedOut)
            {
                appearance.Font = FontUtils.CreateDerivativeFont(appearance.Font, FontStyle.Bold);
                // The focused row keeps the grid's own focus colors; only unfocused rows get the
                // blue or gray text.
                if (!isEntityFocused)
                {
                    // If the file is checked-out to current user, the color is Blue
                    //  else the color is Gray
                    appearance.ForeColor =
                        file_version.File.CheckedOutUserId == UserID ? Color.Blue : Color.Gray;
                }
                return;
            }
            else if (entity.IsCloaked)
                base.CustomizeAppearance(entity, isEntityFocused, appearance, column);

            // The state column is found by its caption, so this only works while both places use
            // the same resource string.
            if (column != null && column.Caption == Resource.LifecycleRelationshipUtil_StateColumnName)
            {
                IEntityChangeStateInfo_Const changeStateInfo = m_viewModel.GetChangeStateInfo(entity);
                // Both the state info and the target state are null-checked here, since either can
                // be missing.
                if (changeStateInfo != null && changeStateInfo.ToState != null
                    && changeStateInfo.ToState.ReleasedState)
                {
                    // Italic marks a released target state, and it is applied on top of any base
                    // styling given to a cloaked entity.
                    appearance.Font = FontUtils.CreateDerivativeFont(appearance.Font, FontStyle.Italic);
                }
            }
        }

        /// <summary>
        /// Get the toolTip string
        /// </summary>
        public override string GetToolTip(IEntity entity)
        {
            // The explicit comparison with true also covers a nullable flag, where null falls
            // through to the base tooltip.
            IEntityChangeStateInfo_Const changeStateInfo = m_viewModel.GetChangeStateInfo(entity);
            if (changeStateInfo != null && changeStateInfo.IsDesignVisualizationFile == true)
                return Resource.DesignVisualizationRestriction;

            return base.GetToolTip(entity);
        }

        /// <summary>
        /// Get the supported view options
        /// </summary>
        public override EViewOptions GetSupportedViewOptions()
        {
            return m_eSupportedViewOptions;
        }

        /// <summary>
        /// Get the supported relationship features
        /// </summary>
        public override RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            return m_supportedRelationshipFeatures;
        }

        #region private methods

        private void InitializeSupportedRelationshipFeatures()
        {
            m_supportedRelationshipFeatures = m_viewModel.GetSupportedRelationshipFeatures();
        }

        private void InitializeSupportedViewOptions()
        {
            m_eSupportedViewOptions = m_viewModel.GetSupportedViewOptions();
        }
        #endregion
    }
}
