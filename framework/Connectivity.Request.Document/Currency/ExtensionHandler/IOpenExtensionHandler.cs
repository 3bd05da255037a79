using System.Collections.Generic;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Opens the files of an extension in their application. </summary>
    public interface IOpenExtensionHandler
    {
        /// <summary> The project files the file can be opened with. </summary>
        List<PluginOperationNode> GetProjectFiles(RequestContext rContext, FileVersion fv, Folder selectedFileFolder);

        OpenResultData Open(RequestContext rContext, EditAbility editAbility, string fileOpenBehaviorDefinitionKey, PluginOperationNode opNode, PluginOperationNode projNode);
    }
}
