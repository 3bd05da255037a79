/*
 * Stores portal and mapping definitions as serialized entity attributes on Vault folders, under
 * the attribute groups "Autodesk.Portal" and "Autodesk.Portal.Mapping", keyed by portal name, and
 * reads them back into PortalDefinition and MappingDefinition objects. Updates clear the attribute
 * named by the original definition and then write a new one, so a rename leaves no stale entry.
 * Manual push and pull jobs carry their file version ids or drive item permanent ids as serialized
 * job parameters. Paged file and link searches pass server bookmarks back and forth through
 * SearchResult until both searches run out.
 */
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.Links;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using Connectivity.Services.Job.Objects;
using DocumentManager = Connectivity.Request.Document.Request.File.FindFileVersions;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;
using Item = Connectivity.Explorer.ConnectedDrive.Item;
using IEntity = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity;
using Job = Autodesk.Connectivity.WebServices.Job;
using SearchCondition = Connectivity.Request.Foundation.Currency.SearchCondition;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Document;
using Connectivity.Request.Common;
using Connectivity.Request.Runtime;

namespace Connectivity.Explorer.Portal
{
    public class ServerDataManipulationUtils
    {
        #region Portal Definition

        /// <summary>
        /// A cloaked attribute is not deserialized; it gets a placeholder definition built from its
        /// folder id and name. Otherwise the flags are parsed with bool.Parse, so any value other
        /// than "True" or "False" (case ignored) throws FormatException. A missing
        /// IncludeDesignDocs counts as true. When the caller has no shared path item, it is fetched
        /// by the stored permanent id. Each call also makes one server call to resolve the folder
        /// path.
        /// </summary>
        public static PortalDefinition LoadPortalDefinition(EntAttr attribute, Item sharedPathItem = null)
        {
            if (attribute.Cloaked)
                return PortalDefinition.GetCloakedDefinition(attribute.EntityId, attribute.Attr);

            var definition = SerializationUtils.DeserializePortal(attribute.Val);
            var enabled = bool.Parse(definition.Enabled);
            var manualOpsEnabled = bool.Parse(definition.ManualOpsEnabled);
            // A null value here defaults to true, unlike SyncHiddenFiles in LoadMappingDefinition,
            // which defaults to false.
            var includeDesignDocs = (definition.IncludeDesignDocs == null) || bool.Parse(definition.IncludeDesignDocs);
            var releaseBiased = bool.Parse(definition.ReleaseBiased);
            var item = sharedPathItem == null
                ? AutodeskDriveUtils.GetItemByPermanentId(definition.SharedPermanentId)
                : sharedPathItem;
            var connectorName = AutodeskDriveUtils.GetDriveName(item);
            return new PortalDefinition()
                {
                    Name = attribute.Attr,
                    VaultFolderId = attribute.EntityId,
                    VaultPath = GetVaultPathByFolderId(attribute.EntityId),
                    SharedPathPermanentId = definition.SharedPermanentId,
                    SharedPathItem = item,
                    ConnectorName = connectorName,
                    Enabled = enabled,
                    ManualOpsEnabled = manualOpsEnabled,
                    IncludeDesignDocs = includeDesignDocs,
                    ReleaseBiased = releaseBiased
                };
        }

        /// <summary>
        /// Cloaked attributes give a placeholder definition. Otherwise every field is parsed
        /// strictly, so a bad flag, enum name, time, number or job id throws instead of falling
        /// back to a default.
        /// </summary>
        public static MappingDefinition LoadMappingDefinition(EntAttr attribute)
        {
            if (attribute.Cloaked)
            {
                return MappingDefinition.GetCloakedDefinition(attribute.EntityId, attribute.Attr);
            }
            var definition = SerializationUtils.DeserializeMapping(attribute.Val);
            var subFolders = bool.Parse(definition.ApplySubfolders);
            // A null value means hidden files are not synced.
            var hiddenFiles = (definition.SyncHiddenFiles != null) && bool.Parse(definition.SyncHiddenFiles);
            var action = (MappingDefinition.ActionType) Enum.Parse(typeof (MappingDefinition.ActionType),
                                                                   definition.Action);
            var syncMode = (MappingDefinition.SyncType) Enum.Parse(typeof (MappingDefinition.SyncType),
                                                                   definition.SyncMode);
            // The stored time has no date part, so ParseExact fills in the current date. For
            // example, "07:30:00" gives today at 07:30.
            var dailyTime = DateTime.ParseExact(definition.DailyTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            var period = int.Parse(definition.PeriodLength);
            var criteria = definition.SearchCriteria.ToList();
            // A JobId of -1 is how DeleteScheduledJob marks a mapping that has no scheduled job.
            var jobId = long.Parse(definition.JobId);

            return new MappingDefinition()
                {
                    PortalName = attribute.Attr,
                    FolderId = attribute.EntityId,
                    VaultPath = GetVaultPathByFolderId(attribute.EntityId),
                    ApplySubfolders = subFolders,
                    SyncHiddenFiles = hiddenFiles,
                    Action = action,
                    SyncMode = syncMode,
                    DailyTime = dailyTime,
                    PeriodLength = period,
                    SearchCriteria = criteria,
                    JobId = jobId
                };
        }

        /// <summary>
        /// Only non-cloaked portal attributes are returned. Their shared path items are fetched in
        /// one batch instead of one call per portal.
        /// </summary>
        public static List<PortalDefinition> GetPortalDefinitions()
        {
            var temp = new List<PortalDefinition>();
            var attributes = EntityUtils.FindAllEntityAttributes("Autodesk.Portal");
            if (attributes == null)
                return temp;

            // The keys are the attribute objects themselves, so two portals that point at the same
            // shared item stay separate entries.
            var nonCloakedPairs = attributes.Where(x => !x.Cloaked)
                                       .ToDictionary(a => a, a => SerializationUtils.DeserializePortal(a.Val).SharedPermanentId);
            // Distinct means a permanent id shared by two portals is looked up only once.
            var sharedPathsDictionary =
                AutodeskDriveUtils.GetItemsDictionaryByPermanentIds(nonCloakedPairs.Values.Distinct().ToArray());

            // This is an inner join. A portal whose permanent id is missing from the returned
            // dictionary is dropped from the result. A match passes its item to
            // LoadPortalDefinition, so no second lookup is made.
            temp = nonCloakedPairs.Join(sharedPathsDictionary, a => a.Value, i => i.Key,
                                        (a, i) => LoadPortalDefinition(a.Key, i.Value))
                                  .Where(p => p != null)
                                  .ToList();
            return temp;
        }

        /// <summary>
        /// Unlike GetPortalDefinitions, cloaked mapping attributes are kept here as placeholder
        /// definitions.
        /// </summary>
        public static List<MappingDefinition> GetMappingDefinitions()
        {
            var temp = new List<MappingDefinition>();
            var attributes = EntityUtils.FindAllEntityAttributes("Autodesk.Portal.Mapping");
            if (attributes == null)
                return temp;
            foreach (var entAttr in attributes)
            {
                var mapping = LoadMappingDefinition(entAttr);
                if (mapping != null)
                    temp.Add(mapping);
            }

            return temp;
        }

        #endregion  Portal Definition

        #region Get Entity Info by Id or Path

        /// <summary>
        /// Makes one document service call. The folder must exist, because Id is read from the
        /// result without a null check.
        /// </summary>
        public static long GetFolderIdByVaultPath(string path)
        {
            var folder = ConnectionManager.Instance.Connection.WebServiceManager.DocumentService.GetFolderByPath(path);
            return folder.Id;
        }

        public static string GetVaultPathByFolderId(long folderId)
        {
            var folder = ConnectionManager.Instance.Connection.WebServiceManager.DocumentService.GetFolderById(folderId);
            return folder.FullName;
        }

        #endregion  Get Entity Info by Id or Path

        #region Portal

        #region Create / Update / Delete Portal with all mappings

        /// <summary>
        /// The portal attribute goes on the portal's own folder. Each mapping is then written on
        /// its own folder under the portal's name, not under the mapping's PortalName, so every
        /// mapping is tied to this portal. Mappings must not be null, because the loop enumerates
        /// it directly.
        /// </summary>
        public static void CreatePortal(PortalDefinition portal)
        {
            if (portal == null)
                throw new ArgumentException();

            var portalDefinition = new EAPortalDef(portal);
            var def = SerializationUtils.SerializePortal(portalDefinition);
            EntityUtils.SetEntityAttribute(portal.VaultFolderId, "Autodesk.Portal", portal.Name, def);
            foreach (var portalMapping in portal.Mappings)
            {
                var eaMap = new EAMapDef(portalMapping);
                var mapDef = SerializationUtils.SerializeMapping(eaMap);
                EntityUtils.SetEntityAttribute(portalMapping.FolderId, "Autodesk.Portal.Mapping", portal.Name, mapDef);
            }
        }

        public static void UpdatePortal(PortalDefinition updPortal, PortalDefinition origPortal)
        {
            if (updPortal == null || origPortal == null)
                throw new ArgumentException();

            // The lookup runs across all folders by name only, but the clear runs on the original
            // folder. The clear must come before CreatePortal. If it came after, a portal that
            // keeps its name would have its new attribute erased.
            var oldExists = EntityUtils.FindEntityAttributes("Autodesk.Portal", origPortal.Name);
            if (oldExists != null && oldExists.Length > 0) // update new from old
                EntityUtils.SetEntityAttribute(origPortal.VaultFolderId, "Autodesk.Portal", origPortal.Name, null);

            CreatePortal(updPortal);
        }

        /// <summary>
        /// Only the portal attribute is cleared. Mapping attributes stored under the same name on
        /// other folders are not touched here.
        /// </summary>
        public static void DeletePortal(PortalDefinition portal)
        {
            if (portal == null)
                throw new ArgumentException();

            var oldExists = EntityUtils.FindEntityAttributes("Autodesk.Portal", portal.Name);
            if (oldExists != null && oldExists.Length > 0)
            {
                EntityUtils.SetEntityAttribute(portal.VaultFolderId, "Autodesk.Portal", portal.Name, null);
            }
        }
        #endregion Create / Update / Delete Portal with all mappings

        #endregion Portal

        #region Mapping

        #region Create / Update / Delete Mapping

        /// <summary>
        /// The attribute name is the mapping's PortalName, so each folder holds at most one mapping
        /// per portal.
        /// </summary>
        public static void CreateMapping(MappingDefinition mapping)
        {
            if (mapping == null)
                throw new ArgumentException();

            var eaMap = new EAMapDef(mapping);
            var mapDef = SerializationUtils.SerializeMapping(eaMap);
            EntityUtils.SetEntityAttribute(mapping.FolderId, "Autodesk.Portal.Mapping", mapping.PortalName, mapDef);
        }

        /// <summary>
        /// Clearing the original first lets the update move a mapping to another folder or portal
        /// name without leaving the old attribute behind.
        /// </summary>
        public static void UpdateMapping(MappingDefinition updMapping, MappingDefinition origMapping)
        {
            if (updMapping == null || origMapping == null)
                throw new ArgumentException();

            var oldExists = EntityUtils.FindEntityAttributes("Autodesk.Portal.Mapping", origMapping.PortalName);
            if (oldExists != null && oldExists.Length > 0) // update new from old
                EntityUtils.SetEntityAttribute(origMapping.FolderId, "Autodesk.Portal.Mapping", origMapping.PortalName, null);

            CreateMapping(updMapping);
        }

        /// <summary>
        /// Changes the PortalName of the passed object in place, so the caller's instance shows the
        /// new name afterwards. It is then written under the new name on the same folder.
        /// </summary>
        public static void UpdateMappingPortalName(MappingDefinition oldMapping, string newName)
        {
            var oldExists = EntityUtils.FindEntityAttributes("Autodesk.Portal.Mapping", oldMapping.PortalName);
            if (oldExists != null && oldExists.Length > 0) // update new from old
                EntityUtils.SetEntityAttribute(oldMapping.FolderId, "Autodesk.Portal.Mapping", oldMapping.PortalName, null);

            oldMapping.PortalName = newName;
            CreateMapping(oldMapping);
        }

        /// <summary>
        /// The scheduled job is removed first, which also resets mapping.JobId to -1. The attribute
        /// is then cleared with no check that it exists.
        /// </summary>
        public static void DeleteMapping(MappingDefinition mapping)
        {
            DeleteScheduledJob(mapping);
            EntityUtils.SetEntityAttribute(mapping.FolderId, "Autodesk.Portal.Mapping", mapping.PortalName, null);
        }
        #endregion Create / Update / Delete Mapping

        #region Get Mapping / Portal definition by Portal Name

        /// <summary>
        /// One portal name can carry mappings on several folders, so the name lookup is narrowed to
        /// the requested folder. Returns null when that folder has no mapping for the name.
        /// </summary>
        public static MappingDefinition GetMappingDefinitionbyPortalName(long folderId, string name)
        {
            var attrs = EntityUtils.FindEntityAttributes("Autodesk.Portal.Mapping", name);
            var attr = attrs?.FirstOrDefault(ea => ea.EntityId == folderId);
            if (attr == null)
                return null;
            return LoadMappingDefinition(attr);
        }

        /// <summary>
        /// Takes the first attribute with this name. No shared path item is passed, so
        /// LoadPortalDefinition fetches it by permanent id.
        /// </summary>
        public static PortalDefinition GetPortalDefinitionByPortalName(string name)
        {
            var attrs = EntityUtils.FindEntityAttributes("Autodesk.Portal", name);
            var attr = attrs?.FirstOrDefault();
            if (attr == null)
                return null;
            return LoadPortalDefinition(attr);
        }
        #endregion Get Mapping / Portal definition by Portal Name

        #endregion Mapping

        #region Serialization

        /// <summary>
        /// Stores only the version ids, as a long array. DeserializeFiles turns that array back
        /// into web-service files by id. CreateManualPushJob uses this for its EntityIds parameter.
        /// </summary>
        public static string SerializeFiles(List<File> files)
        {
            return SerializationUtils.SerializeToString(files.Select(f => f.FileVersion.VersionId).ToArray());
        }

        /// <summary>
        /// The string must hold a serialized long[], as written by SerializeFiles. Otherwise the
        /// cast throws.
        /// </summary>
        public static Autodesk.Connectivity.WebServices.File[] DeserializeFiles(string persistedEntityIds)
        {
            var ids = (long[])SerializationUtils.DeserializeFromString(persistedEntityIds, typeof(long[]));
            return ConnectionManager.Instance.Connection.WebServiceManager.DocumentService.FindFilesByIds(ids);
        }

        /// <summary>
        /// This pairs with DeserializeDriveItems. The string holds a string[] of permanent ids, and
        /// CreateManualPullJob uses it as its PermanentIds parameter.
        /// </summary>
        public static string SerializeDriveItems(IEnumerable<Item> items)
        {
            return SerializationUtils.SerializeToString(AutodeskDriveUtils.GetItemPermanentIds(items));
        }

        public static Item[] DeserializeDriveItems(string persistedPermanentIds)
        {
            return AutodeskDriveUtils.GetItemsByPermanentIds((string[])SerializationUtils.DeserializeFromString(persistedPermanentIds, typeof(string[])));
        }

        #endregion Serialization

        #region Jobs

        /// <summary>
        /// The job type is the prefix plus the enum name, for example
        /// "Autodesk.Vault.Sync.ManualPush". The job is queued with priority 1. Whatever consumes
        /// the job reads the PortalName and EntityIds parameters by these exact names.
        /// </summary>
        public static Job CreateManualPushJob(PortalDefinition portal, List<File> files)
        {
            if (portal == null || files == null)
                throw new ArgumentException();

            var parameters = new List<JobParam>();
            parameters.Add(new JobParam() {Name = "PortalName", Val = portal.Name});
            parameters.Add(new JobParam() {Name = "EntityIds", Val = SerializeFiles(files)});

            var jobType = "Autodesk.Vault.Sync." + PortalJob.JobTypes.ManualPush.ToString();
            var description = string.Format(Resource.peManualPushJobDescription, portal.ConnectorName);
            return ConnectionManager.Instance.Connection.WebServiceManager.JobService.AddJob(jobType, description, parameters.ToArray(), 1);
        }

        /// <summary>
        /// Built the same way as the push job, but it carries drive item permanent ids under
        /// "PermanentIds" and uses the ManualPull job type.
        /// </summary>
        public static Job CreateManualPullJob(PortalDefinition portal, IEnumerable<Item> items)
        {
            if (portal == null || items == null)
                throw new ArgumentException();

            var parameters = new List<JobParam>();
            parameters.Add(new JobParam() { Name = "PortalName", Val = portal.Name });
            parameters.Add(new JobParam() { Name = "PermanentIds", Val = SerializeDriveItems(items) });
            
            var jobType = "Autodesk.Vault.Sync." + PortalJob.JobTypes.ManualPull.ToString();
            var description = string.Format(Resource.peManualPullJobDescription, portal.ConnectorName);
            return ConnectionManager.Instance.Connection.WebServiceManager.JobService.AddJob(jobType, description, parameters.ToArray(), 1);
        }

        /// <summary>
        /// Passes the job straight to the job service. The returned SchedJob carries the id that a
        /// mapping keeps in JobId.
        /// </summary>
        public static SchedJob AddScheduledJob(string jobType, string description, JobParam[] parameters, int priority, DateTime date, int period)
        {
            return ConnectionManager.Instance.Connection.WebServiceManager.JobService.AddScheduledJob(jobType, description, parameters, priority, date, period);
        }

        /// <summary>
        /// Skips the service call when the id is -1. It also checks the current scheduled jobs
        /// first, so an id that is already gone is not sent for deletion. JobId is set to -1 in
        /// either case, but the change is not saved here; the caller must write the mapping back.
        /// </summary>
        public static void DeleteScheduledJob(MappingDefinition map)
        {
            if (map.JobId == -1)
                return;

            var jobs = ConnectionManager.Instance.Connection.WebServiceManager.JobService.GetScheduledJobs();
            if (jobs != null && jobs.Any(j => j.Id == map.JobId))
                ConnectionManager.Instance.Connection.WebServiceManager.JobService.DeleteScheduledJob(map.JobId);

            map.JobId = -1;
        }

        /// <summary>
        /// Clearing the cache first makes the flag come from a fresh read instead of an earlier
        /// cached value.
        /// </summary>
        public static bool JobProcessorEnabled()
        {
            JobQueueOptionsCache.ClearCache();
            return JobQueueOptionsCache.Instance.JobQueueEnabled;
        }

        /// <summary>
        /// Unlike DeleteScheduledJob, this sends the delete without first checking that the job
        /// still exists.
        /// </summary>
        public static void DeleteScheduledJobById(long jobId)
        {
            if (jobId == -1)
                return;
            ConnectionManager.Instance.Connection.WebServiceManager.JobService.DeleteScheduledJob(jobId);
        }
        #endregion Jobs

        #region Search Functions

        /// <summary>
        /// Holds one page of results and the bookmarks that carry the search forward. An empty
        /// bookmark means that kind of search has no more pages. TotalRowCount is set on the first
        /// page and carried unchanged by later pages.
        /// </summary>
        public class SearchResult
        {
            public IEnumerable<IEntity> FoundEntities { get; set; }
            public int CurrentRowCount { get; set; }
            public int TotalRowCount { get; set; }
            public string FilesBookmark { get; set; }
            public string LinksBookmark { get; set; }
        }


        /// <summary>
        /// When previousSearch is null or both of its bookmarks are empty, the search starts over
        /// and runs both the file and the link search. Otherwise only the searches whose bookmark
        /// is still set are run, so a finished file search is not repeated while link pages remain.
        /// So passing a finished result starts the search over from the first page.
        /// </summary>
        public static SearchResult SearchForFilesAndLinksWithBookmark(Connection conn,
                                                                      Folder folder,
                                                                      SearchCondition[] conditions,
                                                                      bool searchSubfolders,
                                                                      File.Attributes fileAttribs,
                                                                      SearchResult previousSearch = null)
        {
            // Conditions are expanded to their server forms once, so both searches use the same
            // list.
            conditions = GetServerSearchConditions(conditions);

            IEnumerable<IEntity> entities = new List<IEntity>();

            var totalFilesCount = 0;
            var totalLinksCount = 0;
            var totalRowCount = -1;
            if (previousSearch != null)
            {
                totalRowCount = previousSearch.TotalRowCount;
            }

            var filesBookmark = string.Empty;
            if (previousSearch != null && !string.IsNullOrEmpty(previousSearch.FilesBookmark))
                filesBookmark = previousSearch.FilesBookmark;

            var linksBookmark = string.Empty;
            if (previousSearch != null && !string.IsNullOrEmpty(previousSearch.LinksBookmark))
                linksBookmark = previousSearch.LinksBookmark;

            if (string.IsNullOrEmpty(filesBookmark) && string.IsNullOrEmpty(linksBookmark))
            {
                entities = SearchForFiles(conn, conditions, folder, searchSubfolders, fileAttribs, ref filesBookmark,
                                          ref totalFilesCount);
                // Union removes entities that are equal, so CurrentRowCount can be lower than the
                // number of rows the server returned.
                entities = entities.Union(SearchForLinks(conn, conditions, folder, searchSubfolders, ref linksBookmark, ref totalLinksCount));

                return new SearchResult()
                {
                    FoundEntities = entities,
                    FilesBookmark = filesBookmark,
                    LinksBookmark = linksBookmark,
                    CurrentRowCount = entities.Count(),
                    TotalRowCount = totalFilesCount + totalLinksCount
                };
            }

            // When only the link bookmark is left, entities stays the empty list, so this page
            // holds links only.
            if (!string.IsNullOrEmpty(filesBookmark))
                entities = SearchForFiles(conn, conditions, folder, searchSubfolders, fileAttribs, ref filesBookmark,
                                          ref totalFilesCount);

            if (!string.IsNullOrEmpty(linksBookmark))
                entities = entities.Union(SearchForLinks(conn, conditions, folder, searchSubfolders, ref linksBookmark,
                                                  ref totalLinksCount));

            return new SearchResult()
            {
                FoundEntities = entities,
                FilesBookmark = filesBookmark,
                LinksBookmark = linksBookmark,
                CurrentRowCount = entities.Count(),
                TotalRowCount = totalRowCount
            };
        }

        /// <summary>
        /// Calls the paged search until both bookmarks come back empty and joins every page with
        /// Union, so an entity repeated across pages appears once. The server searches run during
        /// the loop. The conversions run when the result is enumerated.
        /// </summary>
        public static IEnumerable<IEntity> SearchForFilesAndLinks(Connection conn,
                                                              Folder folder,
                                                              SearchCondition[] conditions,
                                                              bool searchSubfolders,
                                                              File.Attributes fileAttribs)
        {
            SearchResult searchResult = null;
            IEnumerable<IEntity> entities = new List<IEntity>();
            do
            {
                searchResult = SearchForFilesAndLinksWithBookmark(conn, folder, conditions, searchSubfolders, fileAttribs, searchResult);
                entities = entities.Union(searchResult.FoundEntities);
            }
            while (!string.IsNullOrEmpty(searchResult.FilesBookmark) || !string.IsNullOrEmpty(searchResult.LinksBookmark));

            return entities;
        }

        /// <summary>
        /// Asks for the latest revision of each match, with paths, in the one folder. Subfolders
        /// are included when requested. A failed request rethrows its exception. On success, the
        /// ref arguments receive the next bookmark and the server's total.
        /// </summary>
        private static IEnumerable<IEntity> SearchForFiles(Connection conn,
                                                           SearchCondition[] conditions,
                                                           Folder folder,
                                                           bool searchSubfolders, 
                                                           File.Attributes fileAttribs,
                                                           ref string bookmark,
                                                           ref int totalRowCount
                                                           )
        {
            var request = new DocumentManager(conn,
                                              new List<Folder>() { folder },
                                              searchSubfolders,
                                              bypassSecurity: false,
                                              conditions: conditions.ToList(),
                                              sortFields: null,
                                              getLatestRevision: true,
                                              getFileAttributes: fileAttribs,
                                              retrievePaths: true,
                                              bookmark: bookmark);
            // The request runs synchronously here. Result is read only after Execute returns.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            if (request.Result.Exception != null)
                throw request.Result.Exception;

            bookmark = request.Result.ResultBookmark;
            totalRowCount = request.Result.TotalRowCount;

            // Select is lazy, so each version is converted every time the sequence is enumerated.
            return request.Result.FileVersions.Select(f => f.ConvertToVdfIEntity(conn));
        }

        /// <summary>
        /// Searches links to objects of the FILE class in the folder. It follows the same bookmark
        /// and total protocol as SearchForFiles.
        /// </summary>
        private static IEnumerable<IEntity> SearchForLinks(Connection conn,
                                                           SearchCondition[] conditions,
                                                           Folder folder,
                                                           bool searchSubfolders, 
                                                           ref string bookmark,
                                                           ref int totalRowCount)
        {
            var entityClass = conn.ConfigurationManager.GetEntityClass("FILE"); //need this to get base classes (ASM/DRW/ETC...)
            var request = new FindLinksBySearchConditions(conn,
                                                          new List<EntityClass>() { entityClass },
                                                          new List<Folder>() { folder }, 
                                                          searchSubfolders,
                                                          bypassSecurity: false,
                                                          conditions: conditions.ToList(),
                                                          sortFields: null,
                                                          retrievePaths: true,
                                                          bookmark: bookmark);


            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            if (request.Result.Exception != null)
                throw request.Result.Exception;

            bookmark = request.Result.ResultBookmark;
            totalRowCount = request.Result.TotalRowCount;

            // LinkInfo is cleared on every result before the lazy Select below, so no converted
            // entity is built from a result that still has its link info.
            foreach (var entity in request.Result.Entities)
            {
                entity.LinkInfo = null;
            }

            return request.Result.Entities.Select(f => f.ConvertToVdfIEntity(conn));
        }

        private delegate IEnumerable<IEntity> SearchFunction(Connection conn, SearchCondition[] conditions, Folder folder,
                                                             bool searchSubfolders, ref string bookmark);

        /// <summary>
        /// A null array is treated as empty. A single condition can expand to several server
        /// conditions, and they are all flattened into one array in the same order.
        /// </summary>
        private static SearchCondition[] GetServerSearchConditions(SearchCondition[] conditions)
        {
            var resultContditions = new List<SearchCondition>();
            foreach (var c in conditions ?? new SearchCondition[0])
            {
                resultContditions.AddRange(c.GetServerSearchConditions());
            }

            return resultContditions.ToArray();
        }
        #endregion Search Functions
    }
}
