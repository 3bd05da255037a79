/*
 * Implements the move provider so that no application restriction ever blocks a move.
 */
using System.Collections;
using System.Collections.Generic;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.DocumentPS
{
    internal class MoveProvider : IMoveProvider
    {
        #region IMoveProvider Members

        /// <summary>
        /// Both overloads return true without adding anything to restrictions, so every checked
        /// move is allowed whatever the dependency map or operation nodes hold.
        /// </summary>
        public bool CheckApplicationRestrictions(Dictionary<File, List<Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode>> parentToDeps, ref ArrayList restrictions)
        {
            return true;
        }

        public bool CheckApplicationRestrictions(List<Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode> opNodes, Dictionary<MoveContext, Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode> extHandlerParentOpNodes, ref ArrayList restrictions)
        {
            return true;
        }
        #endregion
    }
}
