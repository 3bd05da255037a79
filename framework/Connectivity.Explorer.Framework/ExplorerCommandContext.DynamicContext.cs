using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerCommandContext
    {
        private readonly Dictionary<string, object> m_dynamicContext = new Dictionary<string, object>();

        /// <summary> Values the window that runs the command hands to it by name (such as the edit dialog the command works on). </summary>
        public Dictionary<string, object> DynamicContext
        {
            get { return m_dynamicContext; }
        }
    }
}
