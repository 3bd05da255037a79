using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;
namespace Connectivity.Explorer.DocumentPS.Admin
{
    using System;

    /// <summary>
    /// Encapsulate the New State Ace List during remove process.
    /// </summary>
    public class StateACERemoveEventArgs : EventArgs
    {
        /// <summary>
        /// The initializer is discarded whenever the constructor runs, since the constructor always
        /// overwrites the field, so a null argument yields a null list rather than an empty one.
        /// </summary>
        private List<Ace> m_removeStateAceList = new List<Ace>();
        /// <summary>
        /// Construct the list of new ACE Update
        /// </summary>
        ///<param name="list">New State Ace list</param>
        public StateACERemoveEventArgs(List<Ace> list)
        {
            // The caller's list is stored by reference, so later changes made by the sender or by
            // any handler are seen by everyone holding these event args.
            m_removeStateAceList = list;
        }
        /// <summary>
        /// The list after add the new State Ace.
        /// </summary>
        public List<Ace> NewStateACEs
        {
            get { return m_removeStateAceList; }
        }
    }

    /// <summary>
    /// Encapsulate the New State Ace List after add process.
    /// </summary>
    public class StateACEAddEventArgs : EventArgs
    {
        private List<Ace> m_addList = new List<Ace>();
        private List<Ace> m_removeList = new List<Ace>();

        /// <summary>
        /// Construct the list of new ACE Update and the list of ACEs which are overwritten by the new ones
        /// </summary>
        /// <param name="addList">New State Ace list</param>
        /// <param name="removeList">The list of State Ace list which are overwritten by the new ones</param>
        public StateACEAddEventArgs(List<Ace> addList, List<Ace> removeList)
        {
            // Both lists are kept as given, not copied; the empty initial lists are replaced, so
            // null arguments reach handlers as null.
            m_addList = addList;
            m_removeList = removeList;
        }

        /// <summary>
        /// The list after add the new State Ace.
        /// </summary>
        public List<Ace> AddedStateACEs
        {
            get { return m_addList; }
        }

        /// <summary>
        /// The list of State Ace list which are replaced by new ACE
        /// </summary>
        public List<Ace> RemovedStateACEs
        {
            // Holds the entries that the added ones overwrite, so a handler can drop these before
            // applying AddedStateACEs.
            get { return m_removeList; }
        }
    }

    /// <summary>
    /// Encapsulate the State Ace List which is currently edited.
    /// </summary>
    public class StateACEEditedEventArgs : EventArgs
    {
        private List<Ace> m_currentStateACE = new List<Ace>();

        /// <summary>
        /// Construct the list of new ACE Update
        /// </summary>
        /// <param name="stateACE">Current State Ace list</param>
        public StateACEEditedEventArgs(List<Ace> stateACE)
        {
            // Stored by reference, so edits a handler makes to the entries reach the sender's
            // list.
            m_currentStateACE = stateACE;
        }

        /// <summary>
        /// The list after add the new State Ace.
        /// </summary>
        public List<Ace> CurrentStateACE
        {
            get { return m_currentStateACE; }
        }
    }

    /// <summary>
    /// Selected Lifecycle Defnition changed event hanlder.
    /// </summary>
    public class SelectedDefinitionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// SelectedDefinitionChangedEventArgs constructor.
        /// </summary>
        /// <param name="def">Lifecycle Defnition</param>
        public SelectedDefinitionChangedEventArgs(LifecycleDefinition def)
        {
            // May be null; the setter stays public, so handlers can replace the definition after
            // the event is raised.
            this.Definition = def;
        }

        /// <summary>
        /// Lifecycle Defnition
        /// </summary>
        public LifecycleDefinition Definition { get; set; }
    }

}
