using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation
{
    /// <summary>
    /// Registers the server's content sources (the file formats whose properties the server reads)
    /// with the request runtime, for the requests that map file properties.
    /// </summary>
    public class RegisterContentSourceProviders : RequestBase
    {
        private static readonly List<CtntSrc> s_registered = new List<CtntSrc>();
        private readonly IEnumerable<CtntSrc> m_providers;

        public RegisterContentSourceProviders(IEnumerable<CtntSrc> providers)
        {
            m_providers = providers;
        }

        /// <summary> The content sources registered last. </summary>
        public static IList<CtntSrc> Registered
        {
            get { return s_registered.AsReadOnly(); }
        }

        public override void Execute(RequestContext context)
        {
            s_registered.Clear();
            if (m_providers != null)
                s_registered.AddRange(m_providers);
        }
    }
}
