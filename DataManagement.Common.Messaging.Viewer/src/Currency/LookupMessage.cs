using System;

namespace DataManagement.Common.Messaging.Viewer.Currency
{
    /// <summary>
    /// A lookup message.  A lookup message only carries a message id.
    /// </summary>
    internal class LookUpMessage : Message
    {
        /// <summary>
        /// Only the id is meaningful; both sequence numbers are zero, so this entry is suited for
        /// lookups by id rather than for display.
        /// </summary>
        internal LookUpMessage(Guid id)
            : base(id, 0, 0)
        {
        }
    }
}
