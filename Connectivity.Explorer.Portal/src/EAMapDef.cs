/*
 * Turns a MappingDefinition into string properties plus a search-condition array so that a
 * serializer can send it between client and server. The parameterless constructor lets a
 * serializer create an empty instance and fill it. The mapping constructor converts each value
 * with ToString: booleans become "True" or "False", and enums become their member names, such as
 * "Push".
 */
using System;
using System.Linq;

namespace Connectivity.Explorer.Portal
{
    /// <summary>
    /// Export object for client/server serialization.
    /// </summary>
    public class EAMapDef
    {
        public string Description { get; set; }
        public string ApplySubfolders { get; set; }
        public string SyncHiddenFiles { get; set; }
        public string Action { get; set; }
        public string SyncMode { get; set; }
        public string DailyTime { get; set; }
        public string PeriodLength { get; set; }
        public Connectivity.Request.Foundation.Currency.SearchCondition[] SearchCriteria { get; set; }
        public string JobId { get; set; }

        /// <summary>
        /// Uses a 24-hour clock with seconds, so 2:05 PM is written as "14:05:00".
        /// </summary>
        public const string TimeStringFormat = "HH:mm:ss";

        /// <summary>
        /// Constructor.
        /// </summary>
        public EAMapDef() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EAMapDef(MappingDefinition mapping)
        {
            this.ApplySubfolders = mapping.ApplySubfolders.ToString();
            this.SyncHiddenFiles = mapping.SyncHiddenFiles.ToString();
            this.Action = mapping.Action.ToString();
            this.SyncMode = mapping.SyncMode.ToString();
            // The invariant culture keeps the colon separators whatever the user's regional
            // settings are.
            this.DailyTime = mapping.DailyTime.ToString(TimeStringFormat, System.Globalization.CultureInfo.InvariantCulture);
            this.PeriodLength = mapping.PeriodLength.ToString();
            // A null criteria list becomes an empty array, so readers never receive a null array.
            this.SearchCriteria = mapping.SearchCriteria?.ToArray() ?? new Request.Foundation.Currency.SearchCondition[0];
            // When no job is scheduled, JobId holds NoScheduledJob and is written as "-1".
            this.JobId = mapping.JobId.ToString();
        }
    }
}
