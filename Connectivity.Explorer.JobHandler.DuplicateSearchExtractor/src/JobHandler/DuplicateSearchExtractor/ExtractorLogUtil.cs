/*
 * Static helpers that write informational entries to the job processor log for each stage of the
 * extractor: start and end banners with elapsed time, each downloaded file, the extracted
 * features, and a read-back of what the server stored. Every message goes through LogInformation,
 * so all entries share one message type. The handler calls these helpers only when its logging
 * flag is on.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Path = Connectivity.Services.Document.FileVersion.Path;
using Connectivity.Explorer.JobHandler.DuplicateSearchExtractor.FeatureExtractor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.JobHandler.DuplicateSearchExtractor
{
    public class ExtractorLogUtil
    {
        /// <summary>
        /// Attribute namespaces and names read back in LogDuplicateMetaDataInformation: the
        /// raw-data namespace is queried by version id and the data namespace by master id.
        /// </summary>
        private const string DUP_SEARCH_RAWDATA_NAMESPACE = "Autodesk.DuplicateSearch.RawData";
        private const string DUP_SEARCH_DATA_NAMESPACE = "Autodesk.DuplicateSearch.Data";
        private const string DUP_SEARCH_RAWDATA_EntityMETADATA_ATTRIBUTE = "EntityMetadata";
        private const string DUP_SEARCH_RAWDATA_HASH_ATTRIBUTE = "Hash";

        public static void LogInformation(IJobProcessorServices context, string message)
        {
            MessageType type = MessageType.Informational;
            context.Log(message, type);
        }

        public static void ExtractorLogStart(IJobProcessorServices context, DateTime jobStartTime)
        {
            LogInformation(context, "-----------------------Duplicate Search Extractor Job Start-------------------------");
            LogInformation(context, "Job start time: " + jobStartTime.ToString("M/d/yyyy hh:mm:ss tt"));
            LogInformation(context, "Prepare download files to local");
        }

        public static void ExtractorLogEnd(IJobProcessorServices context, DateTime jobStartTime)
        {
            DateTime currentTime = DateTime.Now;
            LogInformation(context, "Job end time: " + currentTime.ToString("M/d/yyyy hh:mm:ss tt"));
            // Elapsed time is logged in seconds with a fractional part; a start at 10:00:00 and an
            // end at 10:01:30.5 logs 90.5.
            LogInformation(context, string.Format("Job total time: {0}", currentTime.Subtract(jobStartTime).TotalSeconds));
            LogInformation(context, "----------------------Duplicate Search Extractor Job End------------------------");
        }

        /// <summary>
        /// Logs only the first path, which the handler treats as the main file of the group.
        /// </summary>
        public static void LogDownloadFileInformation(IJobProcessorServices context, List<Path> paths)
        {
            LogInformation(context, string.Format("  File VersionId: {0}", paths[0].FileVersion.VersionId));
            LogInformation(context, "    File Path: " + paths[0].VirtualPath);
            LogInformation(context, "    File download end time: " + DateTime.Now.ToString("M/d/yyyy hh:mm:ss tt"));
        }

        /// <summary>
        /// Prints each version id followed by its indented features from EntityData, which carries
        /// the same names and values that are sent to the server.
        /// </summary>
        public static void LogDuplicateFeatures(IJobProcessorServices context, Dictionary<long, DuplicateFeatures> filesDuplicateFeatures)
        {
            LogInformation(context, "Duplicate search features: ");
            foreach (KeyValuePair<long, DuplicateFeatures> duplicateFeaturesData in filesDuplicateFeatures)
            {
                LogInformation(context, "  File version id: " + duplicateFeaturesData.Key);
                foreach (KeyValuePair<string, string> duplicateFeature in duplicateFeaturesData.Value.EntityData)
                {
                    LogInformation(context, "    " + duplicateFeature.Key + ": " + duplicateFeature.Value);
                }
            }
        }

        /// <summary>
        /// For each stored version, reads back the raw entity metadata and hash on the version id,
        /// then the hash in the data namespace on the file's master id. Each version costs three
        /// attribute queries and one file lookup. A missing attribute yields null, which
        /// string.Format prints as empty text.
        /// </summary>
        public static void LogDuplicateMetaDataInformation(IJobProcessorServices context, Connection connection, long [] versionIds)
        {
            foreach(long versionId in versionIds)
            {
                EntAttr metaDataFromDB = connection.WebServiceManager.PropertyService.GetEntityAttributes(versionId, DUP_SEARCH_RAWDATA_NAMESPACE).FirstOrDefault(x => x.Attr == DUP_SEARCH_RAWDATA_EntityMETADATA_ATTRIBUTE);
                string entityMetaDataVal = metaDataFromDB?.Val;
                LogInformation(context, string.Format("Duplicate search meta data in DB version ID {0}: {1}", versionId, entityMetaDataVal));

                EntAttr hashDataFromDB = connection.WebServiceManager.PropertyService.GetEntityAttributes(versionId, DUP_SEARCH_RAWDATA_NAMESPACE).FirstOrDefault(x => x.Attr == DUP_SEARCH_RAWDATA_HASH_ATTRIBUTE);
                string hashVal = hashDataFromDB?.Val;
                LogInformation(context, string.Format("Duplicate search hash data in DB version ID {0}: {1}", versionId, hashVal));

                // This file lookup supplies the master id needed for the data-namespace query
                // below.
                File file = connection.WebServiceManager.DocumentService.GetFileById(versionId);
                EntAttr hashDataFromDB2 = connection.WebServiceManager.PropertyService.GetEntityAttributes(file.MasterId, DUP_SEARCH_DATA_NAMESPACE).FirstOrDefault(x => x.Attr == DUP_SEARCH_RAWDATA_HASH_ATTRIBUTE);
                string hashVal2 = hashDataFromDB2?.Val;
                LogInformation(context, string.Format("Duplicate search hash data in DB master ID {0}: {1}", file.MasterId, hashVal2));
            }
        }
    }
}
