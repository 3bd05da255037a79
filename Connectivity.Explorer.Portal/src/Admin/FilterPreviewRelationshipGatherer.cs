/*
 * Collects files for a mapping's filter preview by searching the vault folder at the mapping's
 * path, using its search criteria, subfolder flag and hidden-file setting. Each found file version
 * is stored once, along with its first parent folder. GatherRelationships hands the previous
 * search result back to the search call and replaces it with the new one, whose bookmarks and row
 * count the properties expose. Parent and child relationship queries throw NotSupportedException.
 * Until the first gather, the bookmarks are null, the row count is zero and the gathered
 * dictionary is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.Connectivity.WebServices;
using Folder = Autodesk.Connectivity.WebServices.Folder;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime.SystemExtensions;
using Connectivity.Services.Document.File;
using Connectivity.Request.Document.Integration;
using Connectivity.Services.Document;
using Autodesk.Connectivity.WebService.Util;
using Attributes = Connectivity.Services.Document.File.Attributes;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;

namespace Connectivity.Explorer.Portal.Admin
{
    public class FilterPreviewRelationshipGatherer : IFileRelationshipGatherer, IEntityRelationshipGatherer
    {
        #region IFileRelationshipGatherer Members

        public event RelationshipsGatheredDelegate RelationshipsGathered;

        private MappingDefinition m_mapping;
        /// <summary>
        /// Kept across GatherRelationships calls and keyed by FileVersion, so a version found by a
        /// later search is not added twice.
        /// </summary>
        private Dictionary<FileVersion, EntityInstance> m_allGatheredFiles;
        /// <summary>
        /// Null before the first gather, and replaced on every gather by the result of the newest
        /// search.
        /// </summary>
        private ServerDataManipulationUtils.SearchResult m_currSearchResult;

        public string FilesBookmark => m_currSearchResult?.FilesBookmark;

        public string LinksBookmark => m_currSearchResult?.LinksBookmark;

        /// <summary>
        /// Before any search has run, this reports zero rows rather than throwing.
        /// </summary>
        public int TotalRowCount => m_currSearchResult == null ? 0 : m_currSearchResult.TotalRowCount;

        public IDictionary<FileVersion, Dictionary<string, EntityRelationship>> AllChildRelationships => throw new NotSupportedException();

        public IDictionary<FileVersion, EntityInstance> AllGatheredFiles => m_allGatheredFiles;

        public IDictionary<string, EntityRelationship> AllGatheredRelationships => throw new NotSupportedException();

        public IDictionary<FileVersion, Dictionary<string, EntityRelationship>> AllParentRelationships => throw new NotSupportedException();

        public bool GetLatest { get; set; }

        /// <summary>
        /// Reports no relationship info, which matches the relationship members above and below
        /// that throw.
        /// </summary>
        public bool HasRelationshipInfo => false;

        public IEnumerable<IEntity> InitialPregatheredEntities => null;

        public IEnumerable<IEntity> InitialSelectedEntities => null;

        /// <summary>
        /// The getter always returns null and the setter discards its value, so initial selections
        /// are never kept.
        /// </summary>
        public List<FileVersion> InitialSelectedFiles { get => null; set { } }

        public RelationshipOptions RelationshipOptions => RelationshipOptions.None;

        public bool ReleasedBiased { get; set; }

        IDictionary<IEntity, Dictionary<string, EntityRelationship>> IEntityRelationshipGatherer.AllChildRelationships => throw new NotSupportedException();

        /// <summary>
        /// Returns a new dictionary on every read, so changes to it don't reach m_allGatheredFiles.
        /// </summary>
        IDictionary<IEntity, EntityInstance> IEntityRelationshipGatherer.AllGatheredFiles
        {
            get
            {
                IDictionary<FileVersion, EntityInstance> gatheredFiles = AllGatheredFiles;
                Dictionary<IEntity, EntityInstance> entityFiles = new Dictionary<IEntity, EntityInstance>();
                foreach (KeyValuePair<FileVersion, EntityInstance> pair in gatheredFiles)
                {
                    // A FileVersion key is used directly as the IEntity key, and its instance is
                    // rebuilt through getEntityInstance.
                    entityFiles[pair.Key] = getEntityInstance(pair.Value);
                }
                return entityFiles;
            }
        }

        /// <summary>
        /// Builds a new EntityInstance for the same entity and copies the source instance's folder
        /// onto it through the current connection.
        /// </summary>
        private EntityInstance getEntityInstance(EntityInstance fileInstance)
        {
            EntityInstance data = new EntityInstance(fileInstance.Entity);
            data.Folder(ConnectionManager.Instance.Connection, fileInstance.Folder());
            return data;
        }

        IDictionary<IEntity, Dictionary<string, EntityRelationship>> IEntityRelationshipGatherer.AllParentRelationships => throw new NotSupportedException();

        public FilterPreviewRelationshipGatherer(MappingDefinition mapping)
        {
            m_mapping = mapping;
            m_currSearchResult = null;
            m_allGatheredFiles = new Dictionary<FileVersion, EntityInstance>();
        }

        public void GatherRelationships(RelationshipConfiguration relationshipConfiguration)
        {
            Connection connection = ConnectionManager.Instance.Connection;
            DocumentService docSvc = connection.WebServiceManager.DocumentService;

            // Resolves the mapping's vault path to a server folder, which becomes the root of the
            // search.
            Folder vaultFolder = docSvc.GetFolderByPath(m_mapping.VaultPath);

            // When SyncHiddenFiles is true the Hidden attribute is passed to the search; otherwise
            // no attribute flags (0) are passed.
            Attributes keepHidden = m_mapping.SyncHiddenFiles ? Attributes.Hidden : 0;
            // Passing the previous result lets the search carry its state forward. A null criteria
            // list stays null rather than becoming an empty array.
            m_currSearchResult = ServerDataManipulationUtils.SearchForFilesAndLinksWithBookmark(connection, new Connectivity.Services.Document.Folder(vaultFolder),
                m_mapping.SearchCriteria?.ToArray(), m_mapping.ApplySubfolders, keepHidden, m_currSearchResult);
            
            foreach (Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity entity in m_currSearchResult.FoundEntities)
            {
                // Each found entity is cast to a FileIteration and wrapped as a FileVersion, which
                // then serves as the dictionary key.
                FileVersion file = new FileVersion(entity as FileIteration);
                EntityInstance instance = new EntityInstance(file);

                // The first entry of the file's parent folders becomes the instance's folder.
                instance.Folder(connection, file.File.ParentFolders(connection)[0]);

                // only add it when not already added
                if (!m_allGatheredFiles.ContainsKey(file))
                {
                    m_allGatheredFiles.Add(file, instance);
                }
            }

            // Raised after every search, even when the search added no new files.
            RelationshipsGathered?.Invoke(this, new EventArgs());
        }

        public IDictionary<string, EntityRelationship> GetChildRelationships(IEntity entity)
        {
            throw new NotSupportedException();
        }

        public IDictionary<string, EntityRelationship> GetChildRelationships(FileVersion fileVersion)
        {
            throw new NotSupportedException();
        }

        public IDictionary<string, EntityRelationship> GetParentRelationships(IEntity entity)
        {
            throw new NotSupportedException();
        }

        public IDictionary<string, EntityRelationship> GetParentRelationships(FileVersion fileVersion)
        {
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Handler signature for RelationshipsGathered. The sender is this gatherer, and the event
        /// args carry no data.
        /// </summary>
        public delegate void RelationshipsGatheredDelegate(object sender, EventArgs e);
    }
}
