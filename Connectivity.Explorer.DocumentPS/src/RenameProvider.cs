/*
 * Checks during a rename that a parent's dependency on the target file points to the target's own
 * revision. PrepareToProcessParent must run first to store the target node and its revision label;
 * until then ProcessParentChildren passes every parent.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    internal class RenameProvider : IRenameProvider
    {
        private string m_revNumber;
        private PluginOperationNode m_targetNode = null;

        #region IRenameProvider Members

        public void PrepareToProcessParent(PluginOperationNode targetNode)
        {
            m_targetNode = targetNode;
            m_revNumber = targetNode.FileVersion.RevisionInfo.RevisionLabel;
        }

        public bool ProcessParentChildren(PluginOperationNode parentNode, List<Connectivity.Services.Document.FileVersion.Dependency> allChildren)
        {
            bool retVal = true;
            if (m_targetNode == null)
            {
                return retVal;
            }

            foreach (Connectivity.Services.Document.FileVersion.Dependency dep in allChildren)
            {
                // Only the first child with the target's master id is judged: a matching revision
                // label returns true, a different label returns false, and no match at all returns
                // true.
                if (dep.Child.File.MasterId == m_targetNode.FileVersion.File.MasterId)
                {
                    string n = dep.Child.File.FileVersion.RevisionInfo.RevisionLabel;

                    // same revision is ok.  
                    if (String.Compare(m_revNumber, n) == 0)
                    {
                        break;
                    }
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }

        #endregion
    }
}
