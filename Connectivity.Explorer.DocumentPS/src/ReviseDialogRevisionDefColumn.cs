/*
 * Provides the revise dialog's Revision Scheme grid column. It shows the scheme name taken from
 * the entity's ChangeRevisionHelper in the shared view model. It also decides whether a row may be
 * edited and whether its value has changed. It defines no validation or write-back of its own.
 */
using System;

using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Explorer.DocumentPS.ViewModel;
namespace Connectivity.Explorer.DocumentPS
{
    public sealed class ReviseDialogRevisionDefColumn : RelationshipGridColumn
    {
        private ChangeRevision m_viewModel;
        public ReviseDialogRevisionDefColumn(ChangeRevision viewModel) : base("RevSchm")
        {
            this.m_viewModel = viewModel;
            this.m_caption = Resource.ChangeRevisionDialog_ColumnRevisionScheme;
            this.m_width = 150;
            this.m_minWidth = 50;
            this.m_dataType = typeof(string);
        }

        public override object GetColumnValue(IEntity entity)
        {
            if (entity.IsCloaked)
            {
                return Resource.ChangeRevisionDialog_InaccessInfo;
            }

            if (!this.m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                return string.Empty;

            ChangeRevisionHelper helper = this.m_viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId];

            // The name of the next scheme is shown when one is set; when it is null, the name of
            // the current scheme is used.
            return (helper.NextRevisionScheme ?? helper.CurrentRevisionScheme).Name;
        }

        /// <summary>
        /// Unlike the revision column, no helper has to exist for the row to be editable. Only the
        /// entity's revise permission and the Vault Office design-document rule apply.
        /// </summary>
        public override bool IsColumnEditable(IEntity entity)
        {
            if (ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(entity.EntityName))
                return false;

            return ReviseLookAndFeelCustomizer.IsReviseAllowed(entity);
        }

        public override bool IsColumnValueChanged(IEntity entity, object currentUIValue)
        {
            if (!this.m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                return false;

            // A value counts as unchanged when it equals the name of the current scheme. Rows
            // without a helper are never reported as changed.
            if (this.m_viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId].CurrentRevisionScheme.Name.Equals((string)currentUIValue))
                return false;

            return true;
        }
    }
}
