/*
 * Provides the editable Revision column of the revise dialog grid. Every method finds the row's
 * ChangeRevisionHelper in the view model's CollectedChangeRevisionHelpers, keyed by entity
 * iteration ID. Rows without a helper show empty text and are read-only. An edited value first
 * goes through ValidateNewValue, which calls the two ChangeRevisionUtils checks. Only when both
 * pass is the value stored through the view model and the ColumnValueChangedCallback raised.
 */
using System;

using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;

using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Common;
using Connectivity.Explorer.DocumentPS.ViewModel;
namespace Connectivity.Explorer.DocumentPS
{
    public sealed class ReviseDialogRevisionColumn : RelationshipGridColumn
    {
        private ChangeRevision m_viewModel;
        /// <summary>
        /// Set by the owner of the column; raised with the entity iteration ID after a new revision
        /// number has been accepted and stored.
        /// </summary>
        public ColumnValueChangedDelegate ColumnValueChangedCallback;
        public ReviseDialogRevisionColumn(ChangeRevision viewModel) : base("RevNum")
        {
            this.m_viewModel = viewModel;
            this.m_caption = Resource.ChangeRevisionDialog_ColumnRevision;
            this.m_width = 130;
            this.m_minWidth = 50;
            this.m_dataType = typeof(string);
        }

        public override object GetColumnValue(IEntity entity)
        {
            if (entity.IsCloaked)
                return Resource.ChangeRevisionDialog_InaccessInfo;

            if (!this.m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                return string.Empty;

            ChangeRevisionHelper helper = this.m_viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId];

            // When the next scheme is NullRevisionScheme, the next number is shown as it stands,
            // even if it is empty. Otherwise the current number fills in until a next number
            // exists.
            if (helper.NextRevisionScheme == RevisionScheme.NullRevisionScheme)
                return helper.NextRevisionNumber;

            return !StringUtils.IsNullOrEmpty(helper.NextRevisionNumber) ? helper.NextRevisionNumber : helper.CurrentRevisionNumber;
        }

        /// <summary>
        /// Editing needs an entity that is not cloaked or locked and has a helper with a usable
        /// scheme. The scheme rules match those under which IsRevNumberOutOfSchemeFormat returns
        /// true. Design documents under Vault Office are also read-only.
        /// </summary>
        public override bool IsColumnEditable(IEntity entity)
        {
            if (!ReviseLookAndFeelCustomizer.IsReviseAllowed(entity) || !this.m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                return false;

            ChangeRevisionHelper helper = this.m_viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId];
            if (helper.NextRevisionScheme == RevisionScheme.NullRevisionScheme)
                return false;

            if (helper.NextRevisionScheme == null && helper.CurrentRevisionScheme == RevisionScheme.NullRevisionScheme)
                return false;

            if (ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(entity.EntityName))
                return false;

            return true;
        }

        /// <summary>
        /// The comparison is against the current revision number, not the next one. A value that
        /// matches it counts as unchanged.
        /// </summary>
        public override bool IsColumnValueChanged(IEntity entity, object currentUIValue)
        {
            if (!this.m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                return false;

            if (this.m_viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId].CurrentRevisionNumber.Equals((string)currentUIValue))
                return false;

            return true;
        }

        public override bool ValidateNewValue(IEntity entity, object newValue, out object proposedValue, out string errorMessage)
        {
            proposedValue = null;
            errorMessage = null;

            string strNewValue = (newValue != null) ? newValue.ToString() : null;

            // A blank entry, or a row without a helper, is rejected. Instead the view model's
            // proposed revision is handed back through proposedValue, with no error message.
            if (StringUtils.IsNullOrEmpty(strNewValue) || !this.m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
            {
                proposedValue = this.m_viewModel.ProposeRevision(entity);
                return false;
            }

            // The variable holds true when the format is correct. Both checks run before either
            // result is looked at. A format error is reported ahead of an out-of-scheme error.
            bool isRevOutOfScheme = ChangeRevisionUtils.IsRevNumberFormatCorrect(this.m_viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId], strNewValue);
            bool isRevOutOfSchemaFormat = ChangeRevisionUtils.IsRevNumberOutOfSchemeFormat(this.m_viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId], strNewValue, this.m_viewModel.SchemeFormats);

            if (!isRevOutOfScheme)
            {
                errorMessage = Resource.ChangeRevisionDialog_RevNumberFormatError;
                return false;
            }
            if (isRevOutOfSchemaFormat)
            {
                errorMessage = Resource.ChangeRevisionDialog_RevNumberOutOfScheme;
                return false;
            }

            // Stored before the callback fires, so that handlers see the new number in the view
            // model.
            this.m_viewModel.ChangeRevisionNumber(entity.EntityIterationId, strNewValue);
            if (this.ColumnValueChangedCallback != null)
            {
                this.ColumnValueChangedCallback(entity.EntityIterationId);
            }

            return true;
        }
    }
}
