/*
 * Declares the hooks the change-revision command calls for one kind of entity: reading its
 * revision, scheme, version, category and check-out state, writing new revision numbers with or
 * without new schemes, and styling the dialog's rows. Signatures only; the order of calls belongs
 * to the caller.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using DevExpress.Utils;

namespace Connectivity.Explorer.Foundation.Services
{
    /// <summary> What the change-revision command needs from one kind of entity. </summary>
    public interface IChangeRevisionService
    {
        bool OnUpdateCommand(ExplorerCommandContext context);
        bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities);
        bool IsConsumable(IEntity entity);
        bool IsTipVersionOfCurrentRevision(IEntity entity);
        /// <summary>
        /// Also takes new revision schemes, which SetEntityRevisionNumbers below does not; both
        /// carry a single comment for the whole change.
        /// </summary>
        List<IEntity> SetEntityRevisionDefinitionAndNumbers(List<IEntity> changedEntities, List<RevisionScheme> changedRevSchms,
            List<string> changedEntityRevisionNumbers, string comment);
        List<IEntity> SetEntityRevisionNumbers(List<IEntity> changedEntities, List<string> changedEntityRevisionNumbers, string comment);
        string Revision(IEntity entity);
        long RevisionSchemeId(IEntity entity);
        long VersionNumber(IEntity entity);
        long CategoryId(IEntity entity);
        bool IsHistorySelection(ExplorerCommandContext context);
        IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entities);
        bool CheckedOut(IEntity entity);
        void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities);
        void ShowingUI();
        DialogResult ClosingUI(List<IEntity> entities);
        /// <summary>
        /// Returns nothing, so styling is done by changing the passed AppearanceObject; the
        /// restriction object is typed object and must be cast to be used.
        /// </summary>
        void CustomizeAppearance(IEntity entity, bool bIsFocused, AppearanceObject appearance, object restrictionObj);
        string GetToolTip(IEntity entity, object restrictionObj);
        /// <summary>
        /// Unlike the category and state services, these take the original selection as well as the
        /// entity.
        /// </summary>
        bool IsCheckStateLocked(IEntity entity, List<IEntity> originalSelectedEntities);
        bool GetInitialCheckState(IEntity entity, List<IEntity> originalSelectedEntities);
        bool IsDesignVisualization(IEntity entity);
        string GetImageCode(IEntity entity);
        EViewOptions GetSupportedViewOptions();
        RelationshipFeatures GetSupportedRelationshipFeatures();
        string MultipleObjectsTitle(IEntity entity);
    }
}
