using System;

namespace DMProcessViewer
{
    /// <summary>
    /// Action to apply to a process entry
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// New marks a first sighting, Update a known process, Delete an exited one.
        /// </summary>
        New,
        Update,
        Delete,
    }
}
