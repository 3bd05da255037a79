using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary> Reads the lifecycle definitions, with their states, from the server. </summary>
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
                    DisplayOrder = s.DispOrder
                }).ToList(), null, SysAclBeh.NONE)).ToList();
        }
    }
}
