using System;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The object type of the duplicate-search dashboard that the dashboard group shows. </summary>
    public class DupSearchDashboardType : IExplorerObjectType
    {
        public override Type Type
        {
            get { return typeof(IDupSearchDashboardProxy); }
        }
    }
}
