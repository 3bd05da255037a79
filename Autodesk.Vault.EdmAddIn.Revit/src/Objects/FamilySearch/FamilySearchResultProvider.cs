/*
 * Lets Vault browse a family search result entity as a parent of family type entities. The
 * framework consults this provider for the supported entity class, and expanding a result node
 * asks the result itself to run its family type search. The other operations report no parent,
 * revisions, link or id conversions, and allow browsing and download for any entity.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;

namespace Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch
{
    internal class FamilySearchResultProvider : IEntityOperationProvider
    {
        /// <summary>
        /// Builds a new one-element array on each read, naming the family search result class as
        /// the only class this provider serves.
        /// </summary>
        public string[] SupportedEntityClasses => new string[] { FamilySearchResult.FAMILYFILESECLASSID };
        public IEnumerable<IEntity> GetBrowseChildren(Connection vltConn, IEntity entity)
        {
            // Forwards with showHidden false; the overload never reads the flag, so both calls
            // give the same children.
            return GetBrowseChildren(vltConn, entity, false);
        }

        public IEnumerable<IEntity> GetBrowseChildren(Connection vltConn, IEntity entity, bool showHidden=false)
        {
            FamilySearchResult fsResult = entity as FamilySearchResult;
            // Any entity that is not a FamilySearchResult gets null rather than an empty list.
            if (fsResult == null)
                return null;

            return fsResult.SearchFamilyTypeEntities();
        }

        public bool CanBrowseChildren(Connection vltConn, IEntity entity)
        {
            return true;
        }

        public IDictionary<Link, IEntity> ConvertLinksToEntities(Connection vltConn, IEnumerable<Link> links)
        {
            return null;
        }

        public IEntity GetParent(Connection vltConn, IEntity entity)
        {
            return null;
        }

        public IEnumerable<EntityRevision> GetSelectableRevisions(Connection vltConn, IEntity entity)
        {
            return null;
        }

        public IDictionary<Autodesk.DataManagement.Client.Framework.Vault.Currency.PersistentId.PersistableIdEntInfo, IEntity> ConvertEntInfosToEntities(Connection vltConn, IEnumerable<Autodesk.DataManagement.Client.Framework.Vault.Currency.PersistentId.PersistableIdEntInfo> ents)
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
