/*
 * Builds the rows and extra columns of a duplicate-shapes report from grouped search hits.
 * GetDataRows runs the grouped search and numbers the groups from 1. It fills two maps that
 * GetReportPropertyValues later reads: entity master id to group id, and group id to that group's
 * accessible and cloaked hits. So the rows must be fetched before their values are requested.
 * GetReportPropertyDefinitions adds six synthetic t_* columns, which GetReportPropertyValues fills
 * from those maps while handing all other columns to the base provider. A five-second timer turns
 * the base class's cancellation flag into a token for the search.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Application.VaultBase;
using Connectivity.ClientShared.Doc.API.Model;
using Connectivity.ClientShared.Doc.API.Services;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Xml;
using Timer = System.Timers.Timer;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;

namespace Connectivity.Explorer.Analytics
{
    public class DSReportDataProvider : ReportDataTableProvider
    {
        /// <summary>
        /// One duplicate group's hits keyed by entity master id; GetGroupedEntities puts cloaked
        /// entities only in InAccessibleEnts and the rest only in AccessibleEnts.
        /// </summary>
        class GrpSrchHits
        {
            public Dictionary<long, DSSearchHit> AccessibleEnts { get; } = new Dictionary<long, DSSearchHit>();
            public Dictionary<long, DSSearchHit> InAccessibleEnts { get; } = new Dictionary<long, DSSearchHit>();

            /// <summary>
            /// Checks the accessible map first, then the cloaked one, and returns 0 when the id is
            /// in neither or its entity is cloaked. An accessible hit with UsedCount 4 gives 4,
            /// while any hit stored in InAccessibleEnts gives 0.
            /// </summary>
            public long GetUsedCountForEnt(long masterId)
            {
                DSSearchHit hit = null;

                if (AccessibleEnts.ContainsKey(masterId))
                {
                    hit = AccessibleEnts[masterId];
                }
                else if (InAccessibleEnts.ContainsKey(masterId))
                {
                    hit = InAccessibleEnts[masterId];
                }

                if (hit == null || hit.Entity.IsCloaked)
                    return 0;

                return hit.UsedCount;
            }

            /// <summary>
            /// Union drops repeats, so an id present in both maps is listed once.
            /// </summary>
            public IEnumerable<long> GetMasterIds()
            {
                return AccessibleEnts.Keys.Union(InAccessibleEnts.Keys);
            }
        }

        //Report Property Definitions

        //t_usedCount prop definition
        private PropertyDefinition usedCountDef = new PropertyDefinition(-999, null,
                                     "t_usedCount", "t_usedCount", PropertyDefinition.EDataType.Number);

        //t_isCloaked prop definition
        private PropertyDefinition isCloakedDef = new PropertyDefinition(-998, null,
                                     "t_isCloaked", "t_isCloaked", PropertyDefinition.EDataType.Boolean);

        //t_groupLabel prop definition
        private PropertyDefinition groupLabelDef = new PropertyDefinition(-990, null
                                         , "t_groupLabel", "t_groupLabel", PropertyDefinition.EDataType.Text);

        //t_groupId prop definition
        private PropertyDefinition groupIdDef = new PropertyDefinition(-989, null
                                             , "t_groupId", "t_groupId", PropertyDefinition.EDataType.Number);

        //t_inaccessibleCount
        private PropertyDefinition groupInaccessibleDupCountDef = new PropertyDefinition(-988, null
                                             , "t_inaccessibleCount", "t_inaccessibleCount", PropertyDefinition.EDataType.Number);

        //t_totalCount
        private PropertyDefinition groupTotalDupCountDef = new PropertyDefinition(-987, null
                                             , "t_totalCount", "t_totalCount", PropertyDefinition.EDataType.Number);

        /// <summary>
        /// Created in GetDataRows and stopped and disposed in its finally block.
        /// </summary>
        private Timer m_timer;
        /// <summary>
        /// Its token is passed to the grouped search; OnTimedEvent cancels it once the base class
        /// reports a pending cancellation.
        /// </summary>
        private CancellationTokenSource m_source;
          
        /// <summary>
        /// If one master id shows up in several groups, the last group processed wins.
        /// </summary>
        private Dictionary<long, long> EntityIdGroupingMap = new Dictionary<long, long>();
        /// <summary>
        /// Group ids start at 1 and follow the order of the search results.
        /// </summary>
        private Dictionary<long, GrpSrchHits> GrpIdGrpSrchHitsMap = new Dictionary<long, GrpSrchHits>();  // grp id -> Grp search hits 
        public DSReportDataProvider(XmlDocument rdlTemplate)
            : base(rdlTemplate)
        {
        }

        /// <summary>
        /// Every count starts at "0" and is replaced only when the dashboard state carries
        /// DSDashboardData. Error or non-healthy states hold other data types, so they leave the
        /// defaults, while the label texts are always filled from resources.
        /// </summary>
        public Dictionary<string, string> GetReportParams()
        {
            var reportParams = new Dictionary<string, string>
            {
                //First we set defaults, then we try to fill out their initial values with real data later if we can
                { "Vault_UserName", ConnectionManager.Instance.Connection.UserName },
                { "Vault_VaultName", ConnectionManager.Instance.Connection.Vault },
                { "DuplicateRatio", "0" },
                { "DuplicateGroupCount", "0" },
                { "DuplicateCount", "0" },
                { "IndexedIPTCount", "0" },
                { "CandidateIPTCount", "0" },
                { "VaultedIPTCount", "0" },
            };

            var dashboardService = new Services.DashboardService();
            var dashboardState = dashboardService.GetDashboardState();
            if(dashboardState?.SupportingData is Models.Dashboard.DSDashboardData dashboardData)
            { 
                //we got real data, override the defaults
                reportParams["DuplicateGroupCount"] = dashboardData.UniqueShapesCount.ToString();
                // The group count above comes from UniqueShapesCount, which MapFrom takes from the
                // snapshot's duplicate file group count.
                reportParams["DuplicateCount"] = dashboardData.DuplicateCount.ToString();
                reportParams["IndexedIPTCount"] = dashboardData.IndexedIptCount.ToString();
                reportParams["CandidateIPTCount"] = dashboardData.CandidateIptCount.ToString();
                reportParams["VaultedIPTCount"] = dashboardData.VaultedIptCount.ToString();
                // N1 formats with one decimal in the current culture, so a ratio of 12.345 becomes
                // "12.3".
                reportParams["DuplicateRatio"] = dashboardData.DuplicateRatio.ToString("N1");
            }

            reportParams["DuplicateRatioLabel"] = Resource.DuplicatesReport_DuplicateRatioLabel;
            reportParams["TotalIndexedPartsText"] = Resource.DuplicatesReport_TotalIndexedPartsText;
            reportParams["PartFilesNotIndexedText"] = Resource.DuplicatesReport_PartFilesNotIndexedText;
            reportParams["GroupHeaderText"] = Resource.DuplicatesReport_GroupHeaderText;
            reportParams["InaccessibleDuplicatesText"] = Resource.DuplicatesReport_InaccessibleDuplicatesText;
            reportParams["EmptyRowsLabel"] = Resource.DuplicatesReport_EmptyRowsLabel;
            return reportParams;
        }

        /// <summary>
        /// Stopping first keeps a slow check from overlapping the next tick. The timer restarts
        /// only while no cancellation is pending, so once the token is cancelled it stays stopped.
        /// </summary>
        private void OnTimedEvent(Object sender, ElapsedEventArgs e)
        {
            m_timer?.Stop();
            if (CancellationPending)
            {
                m_source?.Cancel();
            }
            else
            {
                m_timer?.Start();
            }      
        }

        /// <summary>
        /// Every accessible hit becomes a row, but each group contributes only one of its cloaked
        /// hits. A group with 3 accessible and 2 cloaked hits therefore yields 4 rows. Hits the
        /// conversion service maps to null are dropped, and with no service registered the list is
        /// empty.
        /// </summary>
        protected override List<IExplorerObject> GetDataRows()
        {
            try
            {
                // A new token per run, so a cancellation from an earlier run does not carry over.
                m_source = new CancellationTokenSource();
                // Ticks every 5000 ms while the search runs.
                m_timer = new Timer(5000);
                m_timer.Elapsed += OnTimedEvent;
                m_timer.AutoReset = true;
                m_timer.Enabled = true;
                m_timer.Start();

                // Cleared so groups from an earlier run do not leak into this report's values.
                EntityIdGroupingMap.Clear();
                GrpIdGrpSrchHitsMap.Clear();
                List<IExplorerObject> allFileVers = new List<IExplorerObject>();

                ReportProgress(Steps.FilesEnumerated, 0);
                GrpSrchHits[] grps = GetGroupedEntities();

                //Combine search hits -- Accessible and inaccessible
                var grpAccessibleFileVers = grps.Select(x => x.AccessibleEnts.Values.Select(h => new FileVersion(h.Entity))).SelectMany(x => x); //accessible file versions
                // The group's full cloaked count still reaches its rows through
                // t_inaccessibleCount.
                var grpInAccessibleFileVers = grps.Where(x => x.InAccessibleEnts.Any()).Select(x => x.InAccessibleEnts.First().Value).Select(h => new FileVersion(h.Entity)); //get only inaccessible file version groupwise
                List<FileVersion> fileVers = new List<FileVersion>();
                fileVers.AddRange(grpAccessibleFileVers);
                fileVers.AddRange(grpInAccessibleFileVers);

                EntityToExplorerObjectService explorerObjectService = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
                if (explorerObjectService != null)
                {
                    // Convert entities to the right format
                    foreach (var fileVer in fileVers)
                    {
                        var explorerObject = explorerObjectService.GetExplorerObject(fileVer);
                        if (explorerObject != null)
                        {
                            allFileVers.Add(explorerObject);
                        }
                    }
                }

                ReportProgress(Steps.FilesEnumerated, 100);

                return allFileVers;
            }
            finally
            {
                // Runs even when the search throws, so the timer does not keep firing after the
                // method ends.
                m_timer?.Stop();
                m_timer?.Dispose();
            }
        }

        /// <summary>
        /// The custom definitions use negative ids from -999 to -987, and GetReportPropertyValues
        /// matches on those ids to keep them out of the base lookup.
        /// </summary>
        protected override List<PropertyDefinition> GetReportPropertyDefinitions(List<string> propertyKeys)
        {
            //call the default impl to load regular props first
            List<PropertyDefinition> propertyDefs = base.GetReportPropertyDefinitions(propertyKeys); 

            //load the custom t_* properties
            propertyDefs.AddRange(new PropertyDefinition[]
            {
                    groupLabelDef,
                    groupIdDef,
                    usedCountDef,
                    groupInaccessibleDupCountDef,
                    groupTotalDupCountDef,
                    isCloakedDef,
            });
            return propertyDefs;
        }

        /// <summary>
        /// Rows are matched through the master id of their contained entity. Objects whose
        /// contained object isn't an IEntity get no t_* values, and neither do rows whose master id
        /// is missing from EntityIdGroupingMap.
        /// </summary>
        protected override PropertyRetrievalValues GetReportPropertyValues(List<PropertyDefinition> propDefs, List<IExplorerObject> objects)
        {
            //call the default impl to load regular props later
            PropertyRetrievalValues propRetVals = base.GetReportPropertyValues(
                propDefs.Where(prop => (prop.Id != groupLabelDef.Id) && (prop.Id != groupIdDef.Id) && (prop.Id != usedCountDef.Id) && (prop.Id != isCloakedDef.Id)
                && (prop.Id != groupInaccessibleDupCountDef.Id) && (prop.Id != groupTotalDupCountDef.Id)).ToList(), objects); 

            //load the custom t_* properties 
            // Create a map of entity id to report object
            Dictionary<long, IExplorerObject> reportObjMap = new Dictionary<long, IExplorerObject>();
            List<IEntity> entities = new List<IEntity>();
            foreach (var exObj in objects)
            {
                if ((null != exObj.ContainedObject) && (exObj.ContainedObject is IEntity))
                {
                    IEntity entity = (exObj.ContainedObject as IEntity);
                    entities.Add(entity);
                    reportObjMap[entity.EntityMasterId] = exObj;
                }
            }

            //load group related info
            foreach (var kvp in EntityIdGroupingMap)
            {
                long entMstrId = kvp.Key;
                if (reportObjMap.ContainsKey(entMstrId))
                {
                    long grpId = kvp.Value;
                    // For a row in group 3 holding 2 accessible and 1 cloaked hit, this sets group
                    // id 3, a label formatted from 3, an inaccessible count of 1 and a total count
                    // of 3.
                    propRetVals.SetValue(reportObjMap[entMstrId], groupIdDef.SystemName, grpId);
                    propRetVals.SetValue(reportObjMap[entMstrId], groupLabelDef.SystemName, String.Format(Resource.DuplicatesReport_GroupLabel, grpId));
                    propRetVals.SetValue(reportObjMap[entMstrId], groupInaccessibleDupCountDef.SystemName,
                                    GrpIdGrpSrchHitsMap[grpId].InAccessibleEnts.Count);
                    propRetVals.SetValue(reportObjMap[entMstrId], groupTotalDupCountDef.SystemName,
                                    (GrpIdGrpSrchHitsMap[grpId].InAccessibleEnts.Count + GrpIdGrpSrchHitsMap[grpId].AccessibleEnts.Count));
                    //load used count now
                    var usedCount = GrpIdGrpSrchHitsMap[grpId].GetUsedCountForEnt(entMstrId);
                    // Cloaked hits report 0 here through GetUsedCountForEnt.
                    propRetVals.SetValue(reportObjMap[entMstrId], usedCountDef.SystemName, usedCount);

                    // True only for a group's cloaked representative row, since InAccessibleEnts
                    // holds only cloaked hits.
                    var isCloaked = GrpIdGrpSrchHitsMap[grpId].InAccessibleEnts.ContainsKey(entMstrId);
                    propRetVals.SetValue(reportObjMap[entMstrId], isCloakedDef.SystemName, isCloaked);
                }
            }

            return propRetVals;
        }

        /// <summary>
        /// Throws the first exception the search reports, if any. Each group gets the next id and
        /// its own GrpSrchHits, even a null group, which becomes an empty entry. Within a group, a
        /// repeated master id keeps its last hit. The returned array is built from the map's values
        /// at this point.
        /// </summary>
        private GrpSrchHits[] GetGroupedEntities()
        {
            var connection = ConnectionManager.Instance.Connection;
            // m_source must already exist; GetDataRows creates it before calling here.
            var dupSearchResults = DSSearchService.GetGroupedEntities(connection, m_source.Token, out DSApiStatus status);
            if (status?.Exceptions != null && status.Exceptions.Any())
            {
                throw status.Exceptions.First();
            }

            var gpIdx = 0;
            dupSearchResults?.ToList().ForEach(grp => {
                GrpSrchHits grpHits = new GrpSrchHits();
                if(grp != null)
                {
                    grp.ToList().ForEach(srchHit => {
                        var masterId = srchHit.Entity.EntityMasterId;
                        if (srchHit.Entity.IsCloaked)
                        {
                            grpHits.InAccessibleEnts[masterId] = srchHit;
                        }
                        else
                        {
                            grpHits.AccessibleEnts[masterId] = srchHit;
                        }
                    });
                }
                
                GrpIdGrpSrchHitsMap[++gpIdx] = grpHits;
                foreach(var masterId in grpHits.GetMasterIds())
                {
                    EntityIdGroupingMap[masterId] = gpIdx;
                }
            });

            return GrpIdGrpSrchHitsMap.Values.ToArray(); //return snapshot
        }
    }

}
