/*
 * Wraps a job record read from the web service so callers get read-only properties and a list of
 * name/value parameter pairs. Job keeps the server record and a Vault connection; every property
 * except VaultName reads straight from the record. VaultName also uses the connection: it looks up
 * all knowledge vaults, builds an id-to-name map, and caches it in a field.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using AWS = Autodesk.Connectivity.WebServices;
using ACWS = Autodesk.Connectivity.WebServices;
using System.Collections.Generic;

namespace Connectivity.Services.Job
{
    /// <summary>
    /// Immutable name/value pair: both values are set once in the constructor and there are no
    /// setters.
    /// </summary>
    public class JobParamInfo
    {
        private string m_name;
        private string m_value;

        public JobParamInfo(string name, string value)
        {
            m_name = name;
            m_value = value;
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public string Value
        {
            get
            {
                return m_value;
            }
        }
    }

    /// <summary>
    /// Thin Wrapper class for WS.Job and WS.JobParam
    /// <br /> Goal:
    /// <br/> Provide some convenience by returning the JobParams as a list of name/value pairs.
    /// <br/> Divide responsibility so that Job itself always represents only the server data for the job.
    /// </summary>
    public partial class Job
    {
        private System.Collections.Generic.Dictionary<long, string> mVaultIdToNameMap;
        private Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection m_vdfConn;
        private Autodesk.Connectivity.WebServices.Job m_serverState;

        public Job(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn, Autodesk.Connectivity.WebServices.Job queuedJob)
        {
            // Every property reads this record, and no member of Job writes to it, so Job only
            // mirrors what the server returned.
            m_serverState = queuedJob; //reference to the server; don't modify.
            m_vdfConn = vdfConn;
        }

        /// <summary>
        /// Returns all of the job parameters in this job.
        /// </summary>
        public List<JobParamInfo> JobParams
        {
            get
            {
                // Each read builds a new list in ParamArray order. Adding to or removing from the
                // returned list never touches the server record.
                List<JobParamInfo> retVal = new List<JobParamInfo>();
                foreach (JobParam param in m_serverState.ParamArray)
                {
                    retVal.Add(new JobParamInfo(param.Name, param.Val));
                }
                return retVal;
            }
        }

        public long VaultId
        {
            get
            {
                return m_serverState.VaultId;
            }
        }

        public string VaultName
        {
            get
            {
                try
                {
                    // The map is rebuilt only when it has not been built yet or lacks the current
                    // VaultId. For example, if the cache holds ids 1 and 2 and VaultId is 5, one
                    // server query runs and later reads use the new map. If 5 is still absent
                    // after the rebuild, the indexer below throws KeyNotFoundException.
                    if (mVaultIdToNameMap == null ||
                        !mVaultIdToNameMap.ContainsKey(VaultId))
                    {
                        mVaultIdToNameMap = GenerateVaultIdToNameMap();
                    }

                    return mVaultIdToNameMap[VaultId];
                }
                catch
                {
                    // Any failure in the lookup, including a missing id or a failed server call,
                    // yields an empty name instead of an exception.
                    return string.Empty;
                }
            }
        }

        private Dictionary<long, string> GenerateVaultIdToNameMap()
        {
            Dictionary<long, string> retVal = new Dictionary<long, string>();
            foreach(AWS.KnowledgeVault vault in Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods.KnowledgeVaultServiceMethods.GetAllKnowledgeVaults(m_vdfConn))
            {
                // Dictionary.Add throws if two vaults share an Id. Inside VaultName, that
                // exception is caught and an empty name is returned.
                retVal.Add(vault.Id, vault.Name);
            }
            return retVal;
        }

        public long Id
        {
            get
            {
                return m_serverState.Id;
            }
        }

        public string Type
        {
            get
            {
                return m_serverState.Typ;
            }
        }

        public string Description
        {
            get
            {
                return m_serverState.Descr;
            }
        }

        public JobStatus StatusCode
        {
            get
            {
                // The cast is not checked. A server code outside 0–3 becomes an unnamed JobStatus
                // value instead of raising an error.
                return (JobStatus)m_serverState.StatusCode;
            }
        }

        public string CreatedBy
        {
            get
            {
                return m_serverState.CreateUserName;
            }
        }

        public System.DateTime ReserveDate
        {
            get
            {
                return m_serverState.ReserveDate;
            }
        }

        public System.DateTime CreateDate
        {
            get
            {
                return m_serverState.CreateDate;
            }

        }

        public string ClientName
        {
            get
            {
                return m_serverState.ClientName;
            }
        }

        public string StatusMessage
        {
            get
            {
                return m_serverState.StatusMsg;
            }
        }

        public int Priority
        {
            get
            {
                return m_serverState.Priority;
            }
        }

        /// <summary>
        /// These numeric values are what the StatusCode cast relies on, so they must match the
        /// server's integer status codes.
        /// </summary>
        public enum JobStatus : int
        {
            Ready = 0,
            Running = 1,
            Success = 2,
            Failure = 3,
        }
    }
}
