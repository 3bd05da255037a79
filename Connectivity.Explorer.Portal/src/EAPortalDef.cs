/*
 * Copies a PortalDefinition's shared-path id and its flags into string properties for
 * client/server serialization. Each flag is written as "True" or "False".
 */
namespace Connectivity.Explorer.Portal
{
    /// <summary>
    /// Export object for client/server serialization.
    /// </summary>
    public class EAPortalDef
    {
        public string SharedPermanentId { get; set; }

        public string Enabled { get; set; }

        public string ManualOpsEnabled { get; set; }

        public string IncludeDesignDocs { get; set; }

        public string ReleaseBiased { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EAPortalDef() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EAPortalDef(PortalDefinition portal)
        {
            // This is the only value copied without ToString, so a null id stays null.
            this.SharedPermanentId = portal.SharedPathPermanentId;
            this.Enabled = portal.Enabled.ToString();
            this.ManualOpsEnabled = portal.ManualOpsEnabled.ToString();
            this.IncludeDesignDocs = portal.IncludeDesignDocs.ToString();
            this.ReleaseBiased = portal.ReleaseBiased.ToString();
        }
    }
}
