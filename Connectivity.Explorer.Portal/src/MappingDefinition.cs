using System;
using System.Collections.Generic;
using System.Configuration;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Portal

{
    /// <summary>
    /// Represents a mapping between a Vault folder and the network location on a file
    /// server connected to the associated Portal.  The mapping defines how contents of
    /// the Vault folder should be synchronized with the network location.
    /// </summary>
    public class MappingDefinition
    {
        /// <summary>
        /// Numbers are fixed only for None (0); Daily and Continually take the next values, so
        /// reordering them changes any stored numbers.
        /// </summary>
        public enum SyncType
        {
            None = 0,
            Daily,
            Continually
        }

        /// <summary>
        /// Represents the directionality of manual operations for the designated
        /// mapping.  Choosing PUSH will result in Vault data being used to update
        /// the source server, while choosing PULL will direct the Portal to copy
        /// data from the source server to Vault to update the contents of the Vault
        /// folder.
        /// </summary>
        public enum ActionType
        {
            /// <summary>
            /// Pull is 0 and Push 1, but a new mapping defaults to Push; see the default
            /// constructor.
            /// </summary>
            Pull = 0,
            Push,
            Sync
        }

        /*
         * Constants
         */

        /// <summary>
        /// Represents the number of minutes in the default window between synchronizations.
        /// </summary>
        public const int DefaultPeriod = 480;

        /// <summary>
        /// Represents a special value for the JobId that indicates that no job has been
        /// scheduled for the mapping.
        /// </summary>
        public const long NoScheduledJob = -1;

        /*
         * Fields
         */

        /// <summary>
        /// The identity of the mapping.
        /// </summary>
        private System.Guid m_id;

        /// <summary>
        /// The minimum allowed time period for periodic jobs.
        /// </summary>
        private static int m_minimumPeriod;

        /// <summary>
        /// The Vault folder designated to be part of the mapping.
        /// </summary>
        private string m_vaultPath;

        /// <summary>
        /// The Vault identity of the Vault folder.
        /// </summary>
        private long m_folderId;

        /// <summary>
        /// Flag indication whether the mapping is applied to sub folders in Vault.
        /// </summary>
        private bool m_applySubfolders;

        /// <summary>
        /// Flag indicating whether or not hidden files are synchronized during
        /// manual or automatic synchronizations.
        /// </summary>
        private bool m_syncHiddenFiles;

        /// <summary>
        /// The Portal name of the source end of the mapping.
        /// </summary>
        private string m_portalName;

        /// <summary>
        /// The action taken when synchronizing the relationship designated by the mapping.
        /// Valid values are PULL, PUSH, and SYNC (PUSH and PULL).
        /// </summary>
        private ActionType m_action;

        /// <summary>
        /// The automatic synchronization mode of the mapping.
        /// </summary>
        private SyncType m_syncMode;

        /// <summary>
        /// The time component of the automatic synchronization interval used when the
        /// synchronization mode is set to DAILY.
        /// </summary>
        private DateTime m_dailyTime;

        /// <summary>
        /// The time, in minutes, of the automatic synchronization interval.  The interval
        /// will recur indefinitely at this interval during periods where a value greater
        /// than 0 has been specified.
        /// </summary>
        private int m_periodLength;

        /// <summary>
        /// Additional property filters that define a more select subset of objects to be
        /// mapped from the specified folder.
        /// </summary>
        private List<SearchCondition> m_searchCriteria;

        /// <summary>
        /// Flag indicating whether any of the job synchronization settings have been
        /// changed since a Portal job has been scheduled to synchronize.
        /// </summary>
        private bool m_isSyncSettingsChanged;

        /// <summary>
        /// Identifier of the associated synchronization job.
        /// </summary>
        private long m_jobId;

        /*
         * Properties
         */

        /// <summary>
        /// Gets the minimum number of minutes that may separate automatic synchronizations.
        /// </summary>
        /// <remarks>
        /// This value is configured within the application configuration file
        /// within an appSetting element with a key named "ProjectSyncMinimumFrequency".  The
        /// value for the appSetting must be a valid parsable TimeSpan.  If it is omitted
        /// or parsing fails, the value will default to get a value that reflects the default
        /// period (8 hours).
        /// </remarks>
        public static int MinimumPeriod
        {
            get
            {
                // Zero means not yet read, so the setting is read once and cached. The cache is a
                // static field with no locking.
                if (m_minimumPeriod == 0)
                {
                    string value = ConfigurationManager.AppSettings.Get("ProjectSyncMinimumFrequency");
                    System.TimeSpan period = System.TimeSpan.Zero;
                    // A missing, unparsable, zero or negative setting falls back to DefaultPeriod;
                    // for example "04:00:00" gives 240 minutes, and a bad value gives 480.
                    if (!System.TimeSpan.TryParse(value, out period) || (period.TotalMinutes <= 0))
                    {
                        period = new System.TimeSpan(0, MappingDefinition.DefaultPeriod, 0);
                    }
                    // The cast truncates, so "00:00:30" gives 0 minutes, and the setting is read
                    // again on the next call.
                    m_minimumPeriod = (int)period.TotalMinutes;
                }
                return m_minimumPeriod;
            }

            private set
            {
                m_minimumPeriod = value;
            }
        }

        /// <summary>
        /// Gets the Id of the definition.
        /// </summary>
        public System.Guid Id
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// Gets or sets the Vault path of the mapping.
        /// </summary>
        public string VaultPath
        {
            get
            {
                return m_vaultPath;
            }
            set
            {
                m_vaultPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the Vault identity of the mapped folder.
        /// </summary>
        public long FolderId
        {
            get
            {
                return m_folderId;
            }
            set
            {
                m_folderId = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether or not subfolders within the
        /// designated folder are included in the mapping.
        /// </summary>
        public bool ApplySubfolders
        {
            get
            {
                return m_applySubfolders;
            }
            set
            {
                // The settings-changed flag is set only by a real change in value; assigning the
                // same value leaves it alone. Nothing here clears it except the
                // IsSyncSettingsChanged setter.
                if (m_applySubfolders != value)
                {
                    this.m_isSyncSettingsChanged = true;
                }
                m_applySubfolders = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether or not hidden files are included
        /// when synchronizing a Vault folder with a Portal (mapped drive).
        /// </summary>
        public bool SyncHiddenFiles
        {
            get
            {
                return m_syncHiddenFiles;
            }
            set
            {
                if (m_syncHiddenFiles != value)
                {
                    this.m_isSyncSettingsChanged = true;
                }
                m_syncHiddenFiles = value;
            }
        }

        /// <summary>
        /// Gets a string that represents the current schedule state of the mapping.
        /// </summary>
        public string ScheduledString
        {
            get
            {
                // Any mode except None counts as scheduled.
                return ((this.m_syncMode == SyncType.None) ? Resource.peNegativeString : Resource.peAffirmativeString);
            }
        }

        /// <summary>
        /// Gets or sets the Portal name of the mapping.
        /// </summary>
        public string PortalName
        {
            get
            {
                return m_portalName;
            }
            set
            {
                if (m_portalName != value)
                {
                    this.m_isSyncSettingsChanged = true;
                }
                m_portalName = value;
            }
        }

        /// <summary>
        /// Gets or sets the action of the mapping.
        /// </summary>
        /// <remarks>
        /// Valid values are PULL, PUSH, and SYNC (PUSH and PULL).
        /// </remarks>
        public ActionType Action
        {
            get
            {
                return m_action;
            }
            set
            {
                if (m_action != value)
                {
                    this.m_isSyncSettingsChanged = true;
                }
                m_action = value;
            }
        }

        /// <summary>
        /// Gets a string representing the current action as defined by the Action property.
        /// </summary>
        public string ActionString
        {
            get
            {
                // An action outside the three named values gives an empty string.
                String text = String.Empty;
                switch (this.m_action)
                {
                    case ActionType.Pull:
                        text = Resource.pePull;
                        break;
                    case ActionType.Push:
                        text = Resource.pePush;
                        break;
                    case ActionType.Sync:
                        text = Resource.pePushAndPull;
                        break;
                }
                return text;
            }
        }

        /// <summary>
        /// Gets or sets the synchronization mode of the mapping.
        /// </summary>
        public SyncType SyncMode
        {
            get
            {
                return m_syncMode;
            }
            // Changing the mode does not touch DailyTime or PeriodLength; both keep their values
            // whatever the mode.
            set
            {
                if (m_syncMode != value)
                {
                    this.m_isSyncSettingsChanged = true;
                }
                m_syncMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the time of day that the automatic synchronization occurs when
        /// the synchronization mode is set to DAILY.
        /// </summary>
        public DateTime DailyTime
        {
            get
            {
                return m_dailyTime;
            }
            set
            {
                if (m_dailyTime != value)
                {
                    this.m_isSyncSettingsChanged = true;
                }
                m_dailyTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the length of the time period, in minutes, that determines the
        /// interval between automatic synchronizations.
        /// </summary>
        public int PeriodLength
        {
            get
            {
                return m_periodLength;
            }
            set
            {
                if (m_periodLength != value)
                {
                    this.m_isSyncSettingsChanged = true;
                }
                m_periodLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of condition filters used to select a more refined
        /// subset of contents from the specified designated folder when synchronizing.
        /// </summary>
        public List<SearchCondition> SearchCriteria
        {
            get
            {
                return m_searchCriteria;
            }
            // Replacing or editing the filters does not mark the sync settings as changed, unlike
            // the schedule and action setters.
            set
            {
                m_searchCriteria = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating whether any of the job
        /// synchronization settings have been changed since a Portal job has been
        /// scheduled to synchronize.
        /// </summary>
        public bool IsSyncSettingsChanged
        {
            get
            {
                return m_isSyncSettingsChanged;
            }
            set
            {
                m_isSyncSettingsChanged = value;
            }
        }

        /// <summary>
        /// The Identifier of the scheduled job that synchronizes the mapping.
        /// </summary>
        public long JobId
        {
            get
            {
                return m_jobId;
            }
            // NoScheduledJob (-1) means no job; setting the id does not affect the
            // settings-changed flag.
            set
            {
                m_jobId = value;
            }
        }

        /// <summary>
        /// Gets a flag indicating whether the mapping definition is held in a cloaked state.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Cloaked { get; private set; }

        /// <summary>
        /// Builds a placeholder holding only the folder and portal name. All other fields take the
        /// defaults from the parameterless constructor.
        /// </summary>
        public static MappingDefinition GetCloakedDefinition(long folderId, string portalName)
        {
            return new MappingDefinition() { FolderId = folderId, PortalName = portalName, Cloaked = true };
        }

        /// <summary>
        /// Constructs an empty mapping definition.
        /// </summary>
        public MappingDefinition()
        {
            // A new identity is generated on every construction, including for cloaked
            // placeholders and deserialised objects.
            m_id = System.Guid.NewGuid();

            // Defaults: a 480-minute period, the Push action, no schedule (SyncMode None), no job
            // (-1), and null search criteria.
            m_periodLength = MappingDefinition.DefaultPeriod;
            m_action = MappingDefinition.ActionType.Push;
            m_applySubfolders = false;
            m_syncHiddenFiles = false;
            m_vaultPath = String.Empty;
            m_isSyncSettingsChanged = false;
            m_jobId = MappingDefinition.NoScheduledJob;
        }

        /// <summary>
        /// Constructs a definition from an existing mapping definition.
        /// </summary>
        public MappingDefinition(MappingDefinition mapping, bool generateNewId)
        {
            // Passing false keeps the source id, so both objects count as the same mapping.
            // Passing true makes an independent copy.
            m_id = (!generateNewId ? mapping.Id : System.Guid.NewGuid());

            m_vaultPath = mapping.VaultPath;
            m_folderId = mapping.FolderId;
            m_applySubfolders = mapping.ApplySubfolders;
            m_syncHiddenFiles = mapping.SyncHiddenFiles;
            m_portalName = mapping.PortalName;
            m_action = mapping.Action;
            m_syncMode = mapping.SyncMode;
            m_dailyTime = mapping.DailyTime;
            m_periodLength = mapping.PeriodLength;
            // The filter list is shared, not copied, so editing it through one mapping changes the
            // other. The cloaked and settings-changed flags are not copied and start as false.
            m_searchCriteria = mapping.SearchCriteria;
            m_jobId = mapping.JobId;
        }
    }
}
