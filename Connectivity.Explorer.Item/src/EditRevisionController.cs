/*
 * Adapts an IRevisionControlled object to IEditRevisionController. It remembers the selected
 * revision type and caches each revision string it hands out, keyed by type, so
 * GetSelectedRevision can return the string for the current type.
 */
using System;
using System.Collections;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Item
{
    public class EditRevisionController : IEditRevisionController
    {
        IRevisionControlled m_revisionControlled = null;
        RevisionType m_revType = RevisionType.UserSpecified;
        string m_userSpecifiedRevisionOption = string.Empty;
        Hashtable m_revisionOptions = new Hashtable();

        public EditRevisionController(IRevisionControlled revisionControlled)
        {
            m_revisionControlled = revisionControlled;
        }

        #region IEditRevisionController Members

        string IEditRevisionController.GetName()
        {
            return m_revisionControlled.Name;
        }
        RevisionType IEditRevisionController.GetSelectedRevisionType()
        {
            return m_revType;
        }
        void IEditRevisionController.SetSelectedRevisionType(RevisionType revType)
        {
            m_revType = revType;
        }
        /// <summary>
        /// Asks the controlled object for the next revision string and caches it under this type
        /// for later GetSelectedRevision calls.
        /// </summary>
        string IEditRevisionController.GetNextRevisionOption(RevisionType revType)
        {
            String nextRevOption = m_revisionControlled.GetNextRevisionOption(revType);
            m_revisionOptions[revType] = nextRevOption;
            return nextRevOption;
        }
        string IEditRevisionController.GetUserSpecifiedRevisionOption()
        {
            return m_userSpecifiedRevisionOption;
        }
        /// <summary>
        /// Storing a user-specified revision also makes UserSpecified the selected type, so
        /// GetSelectedRevision returns this string.
        /// </summary>
        void IEditRevisionController.SetUserSpecifiedRevisionOption(string userSpecifiedRevision)
        {
            m_userSpecifiedRevisionOption = userSpecifiedRevision;
            m_revType = RevisionType.UserSpecified;
            m_revisionOptions[m_revType] = m_userSpecifiedRevisionOption;
        }
        string IEditRevisionController.GetSelectedRevision()
        {
            // Precondition: a string must be cached for the selected type, or the Hashtable
            // indexer yields null and ToString throws. This happens if it is called first, since
            // the default type, UserSpecified, has no entry.
            return m_revisionOptions[m_revType].ToString();
        }
        #endregion
    }
}
