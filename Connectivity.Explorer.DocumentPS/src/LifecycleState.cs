using System;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// The 'LifecycleState' column in the relationship view.
    /// </summary>
    public sealed class LifecycleStateColumn : RelationshipGridColumn
    {
        #region private fields

        private ViewModel.ChangeLifecycleState m_viewModel;
        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleStateColumn"/> class.
        /// </summary>
        /// <param name="viewModel"></param>
        /// <exception cref="ArgumentNullException"><paramref name="viewModel"/> is null.</exception>
        public LifecycleStateColumn(ViewModel.ChangeLifecycleState viewModel)
            : base("LifecycleState")
        {
            // Every member reads the view model without a null check, so it is rejected here.
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");

            m_viewModel = viewModel;

            m_caption = Resource.LifecycleRelationshipUtil_StateColumnName;
            m_width = 130;
            m_minWidth = 50;
            m_dataType = typeof(string);
        }

        #endregion

        #region RelationshipGridColumn overrides

        /// <summary>
        /// Handle the tree node display
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public override object GetColumnValue(IEntity entity)
        {
            var changeStateInfo = m_viewModel.GetChangeStateInfo(entity);

            // Cloaked entities show the inaccessible-information text instead of a state, so a
            // hidden target state is never displayed.
            if (changeStateInfo.IsCloaked)
                return Resource.ChangeRevisionDialog_InaccessInfo;

            // A missing target state yields null, which leaves the cell empty.
            return changeStateInfo.ToState?.ToString();
        }

        /// <summary>
        /// The file should be editable when
        /// it is not locked and it has lifecycle definition.
        /// </summary>
        public override bool IsColumnEditable(IEntity entity)
        {
            var changeStateInfo = m_viewModel.GetChangeStateInfo(entity);

            // The order of checks matters little for the result, but an invalid change-state info
            // rules the cell out before the view model's lock check is asked.
            if (!changeStateInfo.IsValid())
                return false;
            if (m_viewModel.IsCheckStateLocked(entity))
                return false;
            // Without a target lifecycle definition there are no states to choose from, so the
            // state cell stays read-only until a definition is picked.
            if (changeStateInfo.IsToDefinitionNone())
                return false;

            return true;
        }

        /// <summary>
        /// Check if the cell value has been changed
        /// </summary>
        /// <returns>True if the cell value has been changed.</returns>
        public override bool IsColumnValueChanged(IEntity entity, object currentUiValue)
        {
            // Change is judged from the view model's state info, not from currentUiValue, so the
            // view model must already hold the edited value.
            return m_viewModel.GetChangeStateInfo(entity).IsStateChanged();
        }

        #endregion
    }


    /// <summary>
    /// The 'LifecycleDefinition' column in the relationship view.
    /// </summary>
    public sealed class LifecycleDefinitionColumn: RelationshipGridColumn
    {
        #region private fields

        private ViewModel.ChangeLifecycleState m_viewModel;
        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleDefinitionColumn"/> class.
        /// </summary>
        /// <param name="viewModel"></param>
        /// <exception cref="ArgumentNullException"><paramref name="viewModel"/> is null.</exception>
        public LifecycleDefinitionColumn(ViewModel.ChangeLifecycleState viewModel)
            : base("LifecycleDefinition")
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");

            m_viewModel = viewModel;

            m_caption = Resource.LifecycleRelationshipUtil_DefColumnName;
            m_width = 150;
            m_minWidth = 50;
            m_dataType = typeof(string);
        }

        #endregion

        #region RelationshipGridColumn overrides

        /// <summary>
        /// Handle the tree node display
        /// </summary>
        public override object GetColumnValue(IEntity entity)
        {
            var changeStateInfo = m_viewModel.GetChangeStateInfo(entity);

            if (changeStateInfo.IsCloaked)
                return Resource.ChangeRevisionDialog_InaccessInfo;

            // A missing target definition yields null, which leaves the cell empty.
            return changeStateInfo.ToDefinition?.ToString();
        }

        /// <summary>
        /// The file should be editable when
        /// it is not locked and it has lifecycle definitions
        /// </summary>
        public override bool IsColumnEditable(IEntity entity)
        {
            // Unlike the state column, this checks the entity's own Locked flag first; the state
            // column relies only on IsValid and the view model's lock check.
            if (entity.Locked)
                return false;
            if (m_viewModel.IsCheckStateLocked(entity))
                return false;

            // An invalid change-state info makes the definition read-only even when the entity is
            // unlocked.
            return m_viewModel.GetChangeStateInfo(entity).IsValid();
        }

        /// <summary>
        /// Check if the column value has been changed
        /// </summary>
        /// <returns></returns>
        public override bool IsColumnValueChanged(IEntity entity, object currentUiValue)
        {
            var changeStateInfo = m_viewModel.GetChangeStateInfo(entity);

            return changeStateInfo.IsDefinitionChanged();
        }
        #endregion
    }
}
