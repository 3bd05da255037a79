/*
 * Declares the hooks the change-category command calls for one kind of entity: whether the command
 * applies, which relationships and view options the dialog offers, how rows start checked or
 * locked, how restrictions are worded, and the call that writes the chosen categories over a Vault
 * connection. It holds signatures only, so the calling order belongs to the caller.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Shared;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;

namespace Connectivity.Explorer.Foundation.Services
{
    /// <summary> What the change-category command needs from one kind of entity. </summary>
    public interface IChangeCategoryService
    {
        bool OnUpdateCommand(ExplorerCommandContext context);
        bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities);
        RelationshipFeatures GetSupportedRelationshipFeatures();
        EViewOptions GetSupportedViewOptions();
        string RelationshipPreferencesCategoryName();
        bool SupportsCategoryRules();
        IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entities);
        /// <summary>
        /// The list is passed by ref, so an implementation may hand back a different list rather
        /// than only remove items from it.
        /// </summary>
        void RemoveRestrictedEntities(IEnumerable<long> restrictedIDs, ref List<IEntity> entities);
        IList<IEntity> SubmitChanges(Connection vdfConn, IEnumerable<IEntity> entities, List<EntityCategory> categories, string comments);
        bool IsColumnEditable(IEntity entity);
        bool SupportsComments();
        bool SupportsLinks();
        long CategoryId(IEntity entity);
        bool IsCheckStateLocked(IEntity entity);
        bool GetInitialCheckState(IEntity entity);
        /// <summary>
        /// Both texts are out parameters, so an implementation must assign each before returning.
        /// </summary>
        void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason);
        void ShowingUI();
        void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities);
        DialogResult ClosingUI(List<IEntity> entities);
        string MultipleObjectsTitle(IEntity entity);
    }
}
