// Stand-in for the document server's setting that restricts file lifecycle state changes to change
// orders (Autodesk.Connectivity.WebServices.DocumentServiceExtensions): kept as the vault option
// "RestrictFileLifeCycleStateChangeToChangeOrder" (the enum's name); not set means no restriction.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public enum RestrictLifecycleChange
    {
        Allow_None = 0,
        Allow_LinkedToChangeOrderOnly = 1,
        /// <summary> Restricted for everyone but administrators. </summary>
        Allow_AdministratorOverride = 2,
        NONE = Allow_None,
        ALWAYS_RESTRICT = Allow_LinkedToChangeOrderOnly,
        ADMIN_RESTRICT_ACK = Allow_AdministratorOverride
    }

    public partial class DocumentServiceExtensions
    {
        public const string RestrictFileLifecycleOption = "RestrictFileLifeCycleStateChangeToChangeOrder";

        public RestrictLifecycleChange GetRestrictFileLifeCycleStateChangeToChangeOrder()
        {
            return Read((d, u) =>
            {
                string value;
                RestrictLifecycleChange setting;
                return KnowledgeVaultService.LoadOptions().TryGetValue(RestrictFileLifecycleOption, out value) && Enum.TryParse(value, out setting)
                    ? setting
                    : RestrictLifecycleChange.Allow_None;
            });
        }

        public void SetRestrictFileLifeCycleStateChangeToChangeOrder(RestrictLifecycleChange setting)
        {
            new KnowledgeVaultService { SecurityHeaderValue = SecurityHeaderValue, Url = Url }.SetVaultOption(RestrictFileLifecycleOption, ((int)setting).ToString());
        }
    }
}
