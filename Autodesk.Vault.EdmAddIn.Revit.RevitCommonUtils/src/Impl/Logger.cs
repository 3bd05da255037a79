/*
 * Implements ILogger by forwarding error and information messages unchanged to the static
 * DataManagement.Common.Logging.Logger methods.
 */
using DataManagement.Common.Logging;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(ILogger))]
    public class Logger : ILogger
    {
        public void Error(string message)
        {
            global::DataManagement.Common.Logging.Logger.LogError(message);
        }

        public void Information(string message)
        {
            global::DataManagement.Common.Logging.Logger.LogInformation(message);
        }
    }
}
