/*
 * Reports to the explorer that the update-view feature supports revisions; the property is
 * implemented explicitly, so it is reachable only through the IUpdateViewProvider interface.
 */
using Connectivity.Services.Document;

using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Common.Currency;

namespace Connectivity.Explorer.DocumentPS
{
    public class UpdateViewProvider : IUpdateViewProvider
    {
        #region IUpdateViewProvider Members

        bool IUpdateViewProvider.SupportsRevision
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
