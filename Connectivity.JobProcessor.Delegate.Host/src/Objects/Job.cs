/*
 * Holds one job's id, type, vault, description, priority and parameters as read-only IJob
 * properties; every value is fixed at construction, and afterwards only the contents of the
 * parameter dictionary can change.
 */
using Autodesk.Connectivity.JobProcessor.Extensibility;
using System.Collections.Generic;

namespace Connectivity.JobHandlers.Services.Objects
{
    public class Job : IJob
    {
        private long mId;

        private string mVaultName;

        private string mDescription;

        private string mJobType;

        private int mPriority;

        private Dictionary<string, string> mParams;

        public Job()
        {
            // A default job has id -1, type "Unknown", empty parameters and priority 10, and its
            // vault name and description stay null.
            mId = -1;
            mJobType = "Unknown";
            mParams = new Dictionary<string, string>();
            mPriority = 10;
        }

        public Job(string jobType, long id, string vaultName, Dictionary<string, string> parms, string description, int priority)
        {
            mId = id;
            mVaultName = vaultName;
            mJobType = jobType;
            // The dictionary is stored as passed and is not copied, so later edits by the caller
            // show through Params, and a null argument gives a null Params.
            mParams = parms;
            mDescription = description;
            mPriority = priority;
        }
        public long Id
        {
            get
            {
                return mId;
            }
        }

        public string JobType
        {
            get
            {
                return mJobType;
            }
        }

        public string Description
        {
            get
            {
                return mDescription;
            }
        }

        public string VaultName
        {
            get
            {
                return mVaultName;
            }
        }

        public int Priority
        {
            get
            {
                return mPriority;
            }
        }

        public Dictionary<string, string> Params
        {
            get
            {
                return mParams;
            }
        }
    }
}
