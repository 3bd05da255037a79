/*
 * Turns explorer objects into client-framework entities so the item screens can pass them to
 * framework calls. ConvertToVdfIEntity unwraps the contained object. Entities pass through
 * unchanged, and item revisions and files use their own conversions. File versions and folders are
 * fetched again by id through the connection's document service. ConvertToVdfIEntities maps a
 * sequence and drops every null result.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Internal;
using Vdf = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The explorer objects the item screens drag, drop and paste (items, files, file versions,
    /// folders) as the client framework's entities; null for any other object.
    /// </summary>
    public static class ExplorerObjectVdfConversions
    {
        public static Vdf.IEntity ConvertToVdfIEntity(this IExplorerObject explorerObject, Connection connection)
        {
            // A null explorer object gives a null contained object, which matches none of the
            // checks below and so ends in null.
            object contained = explorerObject == null ? null : explorerObject.ContainedObject;
            if (contained is Vdf.IEntity)
                return (Vdf.IEntity)contained;
            if (contained is Connectivity.Services.Item.ItemRevision)
                return ((Connectivity.Services.Item.ItemRevision)contained).ConvertToVdfIEntity(connection);
            if (contained is Connectivity.Services.Document.File)
                return ((Connectivity.Services.Document.File)contained).ConvertToVdfIEntity(connection);
            // File versions and folders are looked up by id on every call, one server lookup per
            // object converted.
            if (contained is Connectivity.Services.Document.FileVersion)
                return new Vdf.FileIteration(connection, connection.WebServiceManager.DocumentService.GetFileById(((Connectivity.Services.Document.FileVersion)contained).Id));
            if (contained is Connectivity.Services.Document.Folder)
                return new Vdf.Folder(connection, connection.WebServiceManager.DocumentService.GetFolderById(((Connectivity.Services.Document.Folder)contained).Id));
            return null;
        }

        public static List<Vdf.IEntity> ConvertToVdfIEntities(this IEnumerable<IExplorerObject> explorerObjects, Connection connection)
        {
            return explorerObjects.Select(o => o.ConvertToVdfIEntity(connection)).Where(e => e != null).ToList();
        }
    }
}
