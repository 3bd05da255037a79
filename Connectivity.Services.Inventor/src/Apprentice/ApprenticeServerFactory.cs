/*
 * Creates Apprentice servers for callers that only see IInventorApplication. Any exception during
 * construction is logged as a warning and becomes a null return, so callers must null-check the
 * result.
 */
namespace Connectivity.Services.Inventor.Apprentice
{
    using System;
    using System.Reflection;

    using DataManagement.Common.Logging.Manager;

    public class ApprenticeServerFactory : IApprenticeServerFactory
    {
        private readonly ILogger _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IInventorApplication Create()
        {
            IInventorApplication apprenticeServer = null;
            try
            {
                apprenticeServer = new ApprenticeServer();

            }
            catch (Exception e)
            {
               _log.Warn("Failed to create ApprenticeServer instance! Perhaps inventor is not installed on this machine", e);
            }

            return apprenticeServer;
        }
    }
}
