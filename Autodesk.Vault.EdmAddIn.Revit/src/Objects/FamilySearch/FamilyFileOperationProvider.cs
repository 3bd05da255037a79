/*
 * Lets a browse tree expand .rfa file entities into family-type children. CanBrowseChildren
 * accepts names ending in .rfa in any letter case. GetBrowseChildren wraps the file iteration id
 * in a FamilySearchResult, passes it to the callback registered through SetAction, then returns
 * that object's SearchFamilyTypeEntities result. SetAction must therefore be called before any
 * browse, because the callback is invoked without a null check. ConvertLinksToEntities resolves
 * links to cloned file iterations through one batch lookup.
 */
using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PersistentId;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;

namespace Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch
{
    class FamilyFileOperationProvider : IEntityOperationProvider
    {
        private Action<FamilySearchResult> _setFamilySearchResultAction;

        public void SetAction(Action<FamilySearchResult> setFamilySearchResultAction)
        {
            _setFamilySearchResultAction = setFamilySearchResultAction;
        }
        public string[] SupportedEntityClasses => new string[] { "FILE" };

        public IEnumerable<IEntity> GetBrowseChildren(Connection vltConn, IEntity entity)
        {
            return GetBrowseChildren(vltConn, entity, false);
        }

        public IEnumerable<IEntity> GetBrowseChildren(Connection vltConn, IEntity entity, bool showHidden = false)
        {
            // Entities that are not file iterations yield null rather than an empty sequence.
            var fileItr = entity as FileIteration;

            if (fileItr == null)
                return null;
            FamilySearchResult parameter = new FamilySearchResult(null, fileItr.EntityIterationId, null);
            // The callback runs before the search, so anything it sets on this object is in place
            // when SearchFamilyTypeEntities is called on the same instance.
            _setFamilySearchResultAction(parameter);
            return parameter.SearchFamilyTypeEntities();
        }

        public bool CanBrowseChildren(Connection vltConn, IEntity entity)
        {
            if (entity.EntityName.EndsWith(".rfa", StringComparison.CurrentCultureIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Converts the Links to Entities.
        /// Please note the implementation does not retrieve Version Child Entities.
        /// </summary>
        /// <param name="vltConn">The Vault connection</param>
        /// <param name="links">The Links to convert.</param>
        /// <returns>Dictionary with  Link as keys and the FileIteration as the values.</returns>
        public IDictionary<Link, IEntity> ConvertLinksToEntities(Connection vltConn, IEnumerable<Link> links)
        {
            // Duplicate target ids collapse into one set, so each iteration is requested once even
            // when several links point at it.
            var ids = links.GetUniqueTargetIds("FILE");
            var fileItrsByFileItrId = vltConn.FileManager.GetFilesByIterationIds(ids);
            var dictLinkTofileItr = new Dictionary<Link, IEntity>();
            foreach (var link in links)
            {
                // Links whose target the lookup did not return are left out of the result rather
                // than mapped to null.
                if (fileItrsByFileItrId.ContainsKey(link.TargetId))
                {
                    // LinkInfo is set on the object returned by Clone, not on the lookup entry,
                    // which may serve several links with the same target id.
                    var fileItr = (FileIteration)fileItrsByFileItrId[link.TargetId].Clone();
                    fileItr.LinkInfo = link;
                    dictLinkTofileItr[link] = fileItr;
                }
            }
            return dictLinkTofileItr;
        }

        public IEntity GetParent(Connection vltConn, IEntity entity)
        {
            // No parent is reported for any entity.
            return null;
        }

        public IEnumerable<EntityRevision> GetSelectableRevisions(Connection vltConn, IEntity entity)
        {
            return null;
        }

        public IDictionary<PersistableIdEntInfo, IEntity> ConvertEntInfosToEntities(Connection vltConn, IEnumerable<PersistableIdEntInfo> ents)
        {
            return null;
        }

        public bool CanDownloadOrCheckoutEntities(Connection vltConn, IEnumerable<IEntity> entities)
        {
            return true;
        }

        public ICopyDesignEntityOperationProvider CopyDesign => null;
    }
}
