using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.InventorProjectFile
{
    /// <summary>
    /// The project file the user made active in the Inventor host, or null. No Inventor host runs
    /// here, so no user has made one active and the vault's own project file is used.
    /// </summary>
    public class GetUserSpecifiedInventorProjectFile : RequestBase
    {
        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = null;
        }
    }
}
