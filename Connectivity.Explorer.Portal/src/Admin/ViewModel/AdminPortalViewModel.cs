/*
 * Sits between the portal admin screens and AdminPortalDataManager. It reads portal definitions
 * from the manager's Portals dictionary and passes portal create, update and delete calls through
 * to it. Mapping edits are staged in the manager's cache until SubmitMappingChanges applies them
 * or CancelMapppingChanges drops them. UpdateScheduledJob turns each mapping whose sync settings
 * changed into a Vault scheduled job, or removes that mapping's job when its sync mode is None.
 * The name helpers check candidate names against the portals already loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Connectivity.WebServices;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Services.Job.Objects;

namespace Connectivity.Explorer.Portal.Admin.ViewModel {
    public class AdminPortalViewModel {
        #region Members

        private Connection conn = null;
        /// <summary>
        /// Holds the portal dictionary, keyed by portal Id, and the mapping cache. Every public
        /// method below works through it.
        /// </summary>
        private AdminPortalDataManager m_dataManager = null;
        #endregion

        #region Initialization

        /// <summary>
        /// Portals is not filled here. GetDataSource tolerates a null Portals, but CreatePortal and
        /// ExistsPortalWithName read it directly, so PopulateDataSource has to run first.
        /// </summary>
        public AdminPortalViewModel() {
            this.conn = ConnectionManager.Instance.Connection;

            m_dataManager = new AdminPortalDataManager();
        }

        #endregion



        #region Public Methods

        public void PopulateDataSource() {
            m_dataManager.Populate();
        }

        /// <summary>
        /// Returns a new list of the dictionary values, or an empty list when nothing is loaded, so
        /// callers never receive null.
        /// </summary>
        public List<PortalDefinition> GetDataSource() {
            if (m_dataManager.Portals == null) {
                return new List<PortalDefinition>();
            }

            return m_dataManager.Portals.Values.ToList();
        }

        /// <summary>
        /// True when at least one portal, or at least one mapping of any portal, is cloaked. With
        /// no portals loaded the result is false.
        /// </summary>
        public bool IsDataCloaked() {
            List<PortalDefinition> immutablePortals = this.GetDataSource();
            if (immutablePortals == null) {
                return false;
            }

            return immutablePortals.Any(p => p.Cloaked || p.Mappings.Any(m => m.Cloaked));
        }

        /// <summary>
        /// Rewrites the portal's derived fields in place from VaultPath and SharedPathItem.
        /// ConnectorName set here later appears in the scheduled job descriptions built by
        /// AddScheduledJob.
        /// </summary>
        public void RefreshPortalState(PortalDefinition portal) {
            portal.VaultFolderId = ServerDataManipulationUtils.GetFolderIdByVaultPath(portal.VaultPath);
            portal.SharedPathPermanentId = AutodeskDriveUtils.GetItemPermanentId(portal.SharedPathItem);
            portal.ConnectorName = AutodeskDriveUtils.GetDriveName(portal.SharedPathItem);
        }

        /// <summary>
        /// Acts as an upsert on portal.Id and returns the same instance it was given.
        /// </summary>
        public PortalDefinition CreatePortal(PortalDefinition portal) {
            if (m_dataManager.Portals.ContainsKey(portal.Id)) {
                m_dataManager.UpdatePortal(portal);

            } else {
                m_dataManager.AddPortal(portal);
            }

            return portal;
        }

        public PortalDefinition UpdatePortal(PortalDefinition portal) {
            m_dataManager.UpdatePortal(portal);
            return portal;
        }

        public void DeletePortal(PortalDefinition portal) {
            m_dataManager.DeletePortal(portal);
        }

        /// <summary>
        /// Names are compared with == (exact and case-sensitive), and blank names never clash.
        /// Passing the edited portal's Id as ignoredPortal lets that portal keep its own name
        /// without counting as a duplicate.
        /// </summary>
        public bool ExistsPortalWithName(string name, Guid? ignoredPortal) {
            if (String.IsNullOrWhiteSpace(name)) {
                return false;
            }

            if (ignoredPortal.HasValue) {
                return m_dataManager.Portals.Any(p => p.Value.Name == name
                                                && p.Key != ignoredPortal);

            }

            return m_dataManager.Portals.Any(p => p.Value.Name == name);
        }

        /// <summary>
        /// Stamps the mapping with its parent portal's name before it is staged in the cache. A
        /// null mapping is ignored, but parentPortal must not be null.
        /// </summary>
        public void AddMapping(MappingDefinition mapping, PortalDefinition parentPortal) {
            if (mapping == null) {
                return;
            }

            mapping.PortalName = parentPortal.Name;
            m_dataManager.AddMappingToCache(mapping);
        }

        public void UpdateMapping(MappingDefinition mapping, PortalDefinition parentPortal) {
            if (mapping == null) {
                return;
            }

            mapping.PortalName = parentPortal.Name;
            m_dataManager.UpdateMappingInCache(mapping);
        }

        public void DeleteMapping(MappingDefinition mapping) {
            m_dataManager.DeleteMappingFromCache(mapping);
        }

        /// <summary>
        /// Keeps PortalName on existing mappings in step with a renamed portal, mirroring what
        /// AddMapping and UpdateMapping stamp.
        /// </summary>
        public void UpdatePortalNameInMappings(List<MappingDefinition> mappings, string portalName) {
            for (int i = 0; i < mappings.Count; ++i) {
                mappings[i].PortalName = portalName;
            }
        }

        public void SubmitMappingChanges() {
            m_dataManager.SubmitMappingChanges();
        }

        public void CancelMapppingChanges() {
            m_dataManager.CancelMappingChanges();
        }

        /// <summary>
        /// Returns the last job that was added successfully, or null when none was added. The
        /// queries are deferred, so they are re-evaluated against the current IsSyncSettingsChanged
        /// flags each time they are enumerated.
        /// </summary>
        public SchedJob UpdateScheduledJob(PortalDefinition portal) {
            SchedJob job = null;
            IEnumerable<MappingDefinition> syncChangedMappings = new List<MappingDefinition>();
            IEnumerable<MappingDefinition> addedJobs = new List<MappingDefinition>();
            IEnumerable<MappingDefinition> deletedJobs = new List<MappingDefinition>();

            syncChangedMappings = portal.Mappings.Where(m => m.IsSyncSettingsChanged);
            addedJobs = syncChangedMappings.Where(m => m.SyncMode != MappingDefinition.SyncType.None);
            // Removal targets are the changed mappings whose mode is None; Except compares by
            // reference here unless MappingDefinition overrides equality.
            deletedJobs = syncChangedMappings.Except(addedJobs);

            // Clearing the flag in this loop drops each processed mapping out of
            // syncChangedMappings, so the later deletedJobs pass yields only changed mappings
            // whose mode is None.
            foreach (var mapping in addedJobs) {
                SchedJob addedJob = null;
                try {
                    addedJob = AddScheduledJob(mapping, portal);
                    job = addedJob;
                } catch {
                    Library.ShowError(
                        String.Format(Explorer.Portal.Resource.peScheduledJobAddErrorMessage, mapping.VaultPath),
                        Explorer.Portal.Resource.peScheduledJobAddErrorTitle);
                }

                if (addedJob != null) {
                    mapping.JobId = addedJob.Id;
                }

                mapping.IsSyncSettingsChanged = false;
            }

            // Exceptions from deletion are not caught here and propagate to the caller.
            foreach (var mapping in deletedJobs) {
                ServerDataManipulationUtils.DeleteScheduledJob(mapping);
                mapping.IsSyncSettingsChanged = false;
            }

            return job;
        }

        /// <summary>
        /// Example: if the default name and the name formatted with index 2 are both taken, the
        /// loop stops at index 3. GetDataSource never returns null, so the loop always runs the
        /// check.
        /// </summary>
        public string GenerateDefaultPortalName() {
            string defaultPortalName = Resource.pePortalNameDefaultName;

            List<PortalDefinition> immutablePortals = this.GetDataSource();
            if (immutablePortals == null) {
                return defaultPortalName;
            }

            int index = 2;
            string portalName = defaultPortalName;

            while (PortalNameExists(portalName, immutablePortals)) {
                portalName = String.Format(Resource.pePortalsNameFormat, defaultPortalName, index);
                ++index;
            }

            return portalName;
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// The job carries the mapping's folder Id and portal name as parameters. The mapping's
        /// existing job is deleted first, so rescheduling replaces it rather than adding a second
        /// one.
        /// </summary>
        private SchedJob AddScheduledJob(MappingDefinition mapping, PortalDefinition portal) {
            JobParam[] parameters = new List<JobParam> {
                CreateParam("EntityId", mapping.FolderId.ToString()),
                CreateParam("PortalName", mapping.PortalName)
            }.ToArray();

            //Clean 
            ServerDataManipulationUtils.DeleteScheduledJob(mapping);

            int period;
            DateTime date = this.GetDate(mapping, out period);

            return ServerDataManipulationUtils.AddScheduledJob(this.GetJobType(mapping.Action),
                                                               this.GetJobDescription(mapping.Action, this.GetVaultFolderName(mapping.VaultPath), portal.ConnectorName),
                                                               parameters, 1, date, period);
        }

        /// <summary>
        /// Daily starts today at DailyTime's time of day with the fixed period 1440. For example,
        /// at 15:00 with a DailyTime of 09:30 the start is today 09:30, which has already passed.
        /// Continually starts now with the mapping's PeriodLength. Any other mode leaves DateTime's
        /// default value and a period of 0.
        /// </summary>
        private DateTime GetDate(MappingDefinition mapping, out int period) {
            DateTime date = new DateTime();
            period = 0;

            switch (mapping.SyncMode) {
            case MappingDefinition.SyncType.Daily:
                date = DateTime.Now.Date + mapping.DailyTime.TimeOfDay;
                period = 1440;
                break;
            case MappingDefinition.SyncType.Continually:
                date = DateTime.Now;
                period = mapping.PeriodLength;
                break;
            }

            return date;
        }

        /// <summary>
        /// Builds the job type from the fixed prefix plus the matching PortalJob.JobTypes name. An
        /// unmatched action gives an empty string.
        /// </summary>
        private string GetJobType(MappingDefinition.ActionType type) {
            string jobType = string.Empty;

            switch (type) {
            case MappingDefinition.ActionType.Pull:
                jobType = "Autodesk.Vault.Sync." + PortalJob.JobTypes.Pull.ToString();
                break;
            case MappingDefinition.ActionType.Push:
                jobType = "Autodesk.Vault.Sync." + PortalJob.JobTypes.Push.ToString();
                break;
            case MappingDefinition.ActionType.Sync:
                jobType = "Autodesk.Vault.Sync." + PortalJob.JobTypes.Sync.ToString();
                break;
            }

            return jobType;
        }

        /// <summary>
        /// Each action has its own resource format, filled with the folder name and the connector
        /// name. An unmatched action gives an empty description.
        /// </summary>
        private string GetJobDescription(MappingDefinition.ActionType type, string folderPath, string connectorName) {
            string description = string.Empty;

            switch (type) {
            case MappingDefinition.ActionType.Pull:
                description = String.Format(Resource.peScheduledPullDescription, folderPath, connectorName);
                break;
            case MappingDefinition.ActionType.Push:
                description = String.Format(Resource.peScheduledPushDescription, folderPath, connectorName);
                break;
            case MappingDefinition.ActionType.Sync:
                description = String.Format(Resource.peScheduledSyncDescription, folderPath, connectorName);
                break;
            }

            return description;
        }

        /// <summary>
        /// Returns the text after the last '/': "$/Designs/Parts" gives "Parts", and a trailing
        /// slash gives "". A path with no slash, or a blank or null path, comes back unchanged.
        /// </summary>
        private string GetVaultFolderName(string folderPath) {
            if (String.IsNullOrWhiteSpace(folderPath)) {
                return folderPath;
            }

            int index = folderPath.LastIndexOf('/');

            if (index == -1) {
                return folderPath;
            }
            
            return folderPath.Substring(index + 1);
        }

        private JobParam CreateParam(string name, string value) {
            return new JobParam { Name = name, Val = value.ToString() };
        }

        /// <summary>
        /// Uses an exact, case-sensitive comparison, the same as ExistsPortalWithName, but it does
        /// not exclude any portal.
        /// </summary>
        private bool PortalNameExists(string name, List<PortalDefinition> allPortals) {
            return allPortals.Exists(def => def.Name == name);
        }

        #endregion


    }
}
