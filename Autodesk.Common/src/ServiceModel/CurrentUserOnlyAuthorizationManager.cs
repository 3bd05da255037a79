/*
 * A WCF authorization manager that admits a call only when the caller's Windows SID equals the SID
 * of the current Windows identity on the service side. WcfServiceHost installs it when a host is
 * created as current-user-only. Metadata exchange Get requests are admitted without this check,
 * and every denial is logged as a warning with its reason.
 */
namespace Autodesk.Common.ServiceModel
{
    using Autodesk.Common.Logging;
    using System;
    using System.Globalization;
    using System.Security.Principal;
    using System.ServiceModel;

    public class CurrentUserOnlyAuthorizationManager : ServiceAuthorizationManager
    {
        private readonly LogWrapper _logger;

        public CurrentUserOnlyAuthorizationManager(ILogger logger)
        {
            _logger = LogWrapper.FromLogger(logger);
        }

        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            if (operationContext == null)
            {
                throw new ArgumentNullException("operationContext");
            }

            // A request counts as metadata exchange only when the contract name, its namespace and
            // the WS-Transfer Get action all match, so any other message on the mex endpoint still
            // goes through the identity check.
            if (operationContext.EndpointDispatcher.ContractName == "IMetadataExchange" &&
                operationContext.EndpointDispatcher.ContractNamespace == "http://schemas.microsoft.com/2006/04/mex" &&
                operationContext.IncomingMessageHeaders.Action == "http://schemas.xmlsoap.org/ws/2004/09/transfer/Get")
            {
                _logger.LogInfo("Bypassing service authorization for mex request.");
                return true;
            }

            var process_identity = WindowsIdentity.GetCurrent();
            if (process_identity == null || process_identity.User == null)
            {
                _logger.LogWarning("Denying access because current process identity is null or user is null.");
                return false;
            }

            var securityContext = operationContext.ServiceSecurityContext;
            if (securityContext == null)
            {
                _logger.LogWarning("Denying access because operationContext.ServiceSecurityContext is null.");
                return false;
            }

            var caller = securityContext.WindowsIdentity.User;
            // SecurityIdentifier equality compares SID values rather than identity objects, so the
            // same account matches even through separate WindowsIdentity instances.
            var result = process_identity.User.Equals(caller);
            if (result == false)
            {
                _logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "Denying access because currentProcessUser ({0}, {1}) does not equal security context user ({2}, {3})", 
                    process_identity.Name, 
                    process_identity.User, 
                    securityContext.WindowsIdentity.Name, 
                    caller));
            }

            return result;
        }
    }
}
