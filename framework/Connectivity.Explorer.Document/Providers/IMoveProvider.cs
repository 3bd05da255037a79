using System.Collections;
using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The application's say in a move: given the files moved with the nodes of their dependents,
    /// it adds its restrictions and answers whether the move may go on.
    /// </summary>
    public interface IMoveProvider
    {
        bool CheckApplicationRestrictions(Dictionary<File, List<Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode>> parentToDeps, ref ArrayList restrictions);

        bool CheckApplicationRestrictions(List<Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode> opNodes, Dictionary<MoveContext, Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode> extHandlerParentOpNodes, ref ArrayList restrictions);
    }

    /// <summary> One parent file an extension handler updates in a move: the file and the folder it is moved to. </summary>
    public class MoveContext
    {
        public MoveContext(File parentFile, Folder targetFolder)
        {
            ParentFile = parentFile;
            TargetFolder = targetFolder;
        }

        public File ParentFile { get; private set; }

        public Folder TargetFolder { get; private set; }
    }
}
