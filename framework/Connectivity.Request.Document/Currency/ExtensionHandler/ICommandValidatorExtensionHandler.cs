using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// Checks the add and check-in commands for the files of an extension and narrows the file
    /// providers offered for them.
    /// </summary>
    public interface ICommandValidatorExtensionHandler
    {
        bool ValidateAddFile(RequestContext rContext, FileClassification fileClass, string localFilePath, string virtualRoot, DesignFileListModel designFileListModel, out string longResultMessage, out string shortResultMessage, out bool isBlocked);

        bool ValidateCheckinFile(RequestContext rContext, File file, string localFilePath, DesignFileListModel designFileListModel, out string longResultMessage, out string shortResultMessage, out bool isBlocked);

        IList<ICommonProvider> GetProviders(RequestContext rContext, FileClassification fileClass, DesignFileListModel designFileListModel);
    }
}
