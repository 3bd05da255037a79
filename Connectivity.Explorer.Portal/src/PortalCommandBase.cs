/*
 * Abstract base class for the portal Explorer commands. It adds nothing to ExplorerCommand.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Portal
{
    public abstract class PortalCommandBase : ExplorerCommand
    {
        public PortalCommandBase()
        { }
    }
}
