using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary> Reads the lifecycle definitions, with their states and transitions, from the server. </summary>
    public class LifecycleServices
    {
        private static readonly LifecycleServices s_instance = new LifecycleServices();

        public static LifecycleServices Instance
        {
            get { return s_instance; }
        }

        public List<LifecycleDefinition> GetAllLifecycleDefinitions(Connection connection)
        {
            LfCycDef[] defs = connection.WebServiceManager.LifeCycleService.GetAllLifeCycleDefinitions();
            return defs.Select(d => new LifecycleDefinition(d.Id, d.Name, d.DispName, d.Descr,
                (d.StateArray ?? new LfCycState[0]).Select(s => new LifecycleState
                {
                    Id = s.Id,
                    Name = s.Name,
                    DisplayName = s.DispName,
                    Description = s.Descr,
                    Color = Color.Empty,
                    IsDefault = s.IsDflt,
                    DefinitionId = d.Id,
                    ReleasedState = s.IsReleasedState,
                    ObsoleteState = s.IsObsoleteState,
                    DisplayOrder = s.DispOrder,
                    RestrictPurgeOption = s.RestrictPurgeOption == null ? default(RestrictPurgeOption) : (RestrictPurgeOption)System.Enum.Parse(typeof(RestrictPurgeOption), s.RestrictPurgeOption),
                    UseStateBasedSecurity = s.ACEArray != null && s.ACEArray.Length > 0
                }).ToList(),
                (d.TransArray ?? new LfCycTrans[0]).Select(t => new LifecycleTransition(t.Id, t.FromId, t.ToId, BumpRevisionEnum.NoChange, t.SyncPropOption, false, false, false,
                    false, false, false, false, false, 1, false, false, (int)TransitionPermissionType.All, false,
                    new RuleSet(null, string.Empty, string.Empty), new List<RuleSet>())).ToList(), SysAclBeh.NONE)).ToList();
        }

        /// <summary> The custom job types queued by each transition, one list per id in the order given. </summary>
        public List<List<string>> GetJobTypesByLifeCycleStateTransitionIds(Connection connection, List<long> transitionIds)
        {
            LfCycTransJobTypes[] jobTypes = connection.WebServiceManager.LifeCycleService.GetJobTypesByLifeCycleStateTransitionIds(transitionIds.ToArray());
            return jobTypes.Select(t => new List<string>(t.JobTypes ?? new string[0])).ToList();
        }

        public void UpdateLifeCycleStateTransitionJobTypes(Connection connection, long transitionId, List<string> jobTypes)
        {
            connection.WebServiceManager.LifeCycleService.UpdateLifeCycleStateTransitionJobTypes(transitionId,
                jobTypes != null ? jobTypes.ToArray() : new string[0]);
        }
    }
}
