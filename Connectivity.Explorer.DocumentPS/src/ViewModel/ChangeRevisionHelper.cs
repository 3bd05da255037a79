/*
 * Holds the revision state of one entity for a change-revision view: its current scheme and
 * number, up to three candidate next numbers, and the one finally chosen. ChangeRevisionUtil
 * creates instances with the three-argument constructor, stores them by iteration ID, and later
 * fills NextRevisionNumbers, while the copy constructor duplicates an instance field by field.
 */
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    /// <summary>
    /// Helper class wraps information and status
    /// </summary>
    public class ChangeRevisionHelper
    {
        public IEntity Entity { get; set; }
        /// <summary>
        /// Next revision scheme
        /// </summary>
        public RevisionScheme NextRevisionScheme
        {
            get { return m_nextRevSchm; }
            set { m_nextRevSchm = value; }
        }

        /// <summary>
        /// Current revision scheme
        /// </summary>
        public RevisionScheme CurrentRevisionScheme
        {
            get { return m_currentRevSchm; }
            set { m_currentRevSchm = value; }
        }

        /// <summary>
        /// Current revision number
        /// </summary>
        public string CurrentRevisionNumber
        {
            get { return m_currentRevNumber; }
            set { m_currentRevNumber = value; }
        }

        /// <summary>
        /// Next revision numbers 
        /// </summary>
        public string[] NextRevisionNumbers
        {
            get { return m_nextRevNumbers; }
            set { m_nextRevNumbers = value; }
        }

        /// <summary>
        /// Final selected revision number
        /// </summary>
        public string NextRevisionNumber
        {
            get { return m_nextRevNumber; }
            set { m_nextRevNumber = value; }
        }

        private string m_currentRevNumber = string.Empty;
        /// <summary>
        /// Sized for three candidates, matching the three entries ChangeRevisionUtil writes from
        /// each next-revision list; each element is null until filled.
        /// </summary>
        private string[] m_nextRevNumbers = new string[3];
        private string m_nextRevNumber = string.Empty;
        private RevisionScheme m_currentRevSchm;
        private RevisionScheme m_nextRevSchm;

        public ChangeRevisionHelper() { }

        /// <summary>
        /// Leaves the next scheme unset, the chosen next number empty and the candidate array at
        /// its defaults; these are filled in afterwards.
        /// </summary>
        public ChangeRevisionHelper(IEntity entity,
                                    RevisionScheme currentRevSchm,
                                    string currentRevNumber)
        {
            Entity = entity;
            m_currentRevSchm = currentRevSchm;
            m_currentRevNumber = currentRevNumber;
        }

        public ChangeRevisionHelper(ChangeRevisionHelper helper)
        {
            Entity = helper.Entity;
            m_currentRevSchm = helper.m_currentRevSchm;
            m_nextRevSchm = helper.m_nextRevSchm;
            // Arrays are reference types, so the copy and the source share one candidate array:
            // changing an element through either is seen by both, while assigning a new array to
            // one is not.
            m_nextRevNumbers = helper.m_nextRevNumbers;
            m_nextRevNumber = helper.m_nextRevNumber;
            m_currentRevNumber = helper.m_currentRevNumber;
        }
    }
}
