using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PersistentId;

namespace Autodesk.DataManagement.Client.Framework.Vault.Interfaces
{
    /// <summary>
    /// The operations of the entity classes a program adds to the entity picker (registered with
    /// EntityOperationRegistration): browsing children, parents, revisions, links and downloads.
    /// </summary>
    public interface IEntityOperationProvider
    {
        string[] SupportedEntityClasses { get; }

        IEnumerable<IEntity> GetBrowseChildren(Connection vltConn, IEntity entity);

        IEnumerable<IEntity> GetBrowseChildren(Connection vltConn, IEntity entity, bool showHidden);

        bool CanBrowseChildren(Connection vltConn, IEntity entity);

        IDictionary<Link, IEntity> ConvertLinksToEntities(Connection vltConn, IEnumerable<Link> links);

        IEntity GetParent(Connection vltConn, IEntity entity);

        IEnumerable<EntityRevision> GetSelectableRevisions(Connection vltConn, IEntity entity);

        IDictionary<PersistableIdEntInfo, IEntity> ConvertEntInfosToEntities(Connection vltConn, IEnumerable<PersistableIdEntInfo> ents);

        bool CanDownloadOrCheckoutEntities(Connection vltConn, IEnumerable<IEntity> entities);

        /// <summary> The class's part in copy design, or null when it takes none. </summary>
        ICopyDesignEntityOperationProvider CopyDesign { get; }
    }

    /// <summary> The copy-design operations of an entity class. </summary>
    public interface ICopyDesignEntityOperationProvider
    {
    }
}
