/*
 * Both validation methods set the two messages to empty, clear isBlocked and return true, so a
 * derived handler only overrides the checks it makes. GetProviders returns a new list holding the
 * system-defined group's providers, so a caller or override can narrow that list without changing
 * the model's own list.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// Base of the command validators: lets every add and check-in pass and keeps all the
    /// providers of the model's system-defined group; a handler overrides what it narrows.
    /// </summary>
    public abstract class CommandValidatorExtensionHandler : ICommandValidatorExtensionHandler
    {
        public virtual bool ValidateAddFile(RequestContext rContext, FileClassification fileClass, string localFilePath, string virtualRoot, DesignFileListModel designFileListModel, out string longResultMessage, out string shortResultMessage, out bool isBlocked)
        {
            longResultMessage = string.Empty;
            shortResultMessage = string.Empty;
            // C# requires every out parameter to be assigned before returning, so an override must
            // set all three even when it lets the file pass.
            isBlocked = false;
            return true;
        }

        public virtual bool ValidateCheckinFile(RequestContext rContext, File file, string localFilePath, DesignFileListModel designFileListModel, out string longResultMessage, out string shortResultMessage, out bool isBlocked)
        {
            longResultMessage = string.Empty;
            shortResultMessage = string.Empty;
            isBlocked = false;
            return true;
        }

        public virtual IList<ICommonProvider> GetProviders(RequestContext rContext, FileClassification fileClass, DesignFileListModel designFileListModel)
        {
            // A null model, group or provider list gives null rather than an empty list, so
            // callers have to check for null.
            if (designFileListModel == null || designFileListModel.SystemDefinedGroup == null || designFileListModel.SystemDefinedGroup.Providers == null)
                return null;
            return new List<ICommonProvider>(designFileListModel.SystemDefinedGroup.Providers);
        }
    }
}
