/*
 * Holds add and delete events for one custom entity type named at construction. Each Supports flag
 * is true when at least one handler is attached to its event. Each Raise method passes the command
 * context to the subscribers in a CommandItemEventArgs and does nothing when there are none.
 */
using System;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>Lets an extension take over adding and deleting the custom entities of one type.</summary>
    public class CustomEntityHandler
    {
        public CustomEntityHandler(string entityTypeName)
        {
            EntityTypeName = entityTypeName;
        }

        public string EntityTypeName { get; private set; }
        public bool HideDefaultTabViews { get; set; }

        public event EventHandler<CommandItemEventArgs> AddCustomEntity;
        public event EventHandler<CommandItemEventArgs> DeleteCustomEntity;

        /// <summary>
        /// Detaching the last handler makes this false again.
        /// </summary>
        public bool SupportsAdd
        {
            get { return AddCustomEntity != null; }
        }

        public bool SupportsDelete
        {
            get { return DeleteCustomEntity != null; }
        }

        public void RaiseAddCustomEntity(ICommandContext context)
        {
            if (AddCustomEntity != null)
                AddCustomEntity(this, new CommandItemEventArgs(context));
        }

        public void RaiseDeleteCustomEntity(ICommandContext context)
        {
            if (DeleteCustomEntity != null)
                DeleteCustomEntity(this, new CommandItemEventArgs(context));
        }
    }
}
