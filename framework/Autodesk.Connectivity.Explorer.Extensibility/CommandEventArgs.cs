using System;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>A command of the explorer is starting.</summary>
    public class CommandBeginEventArgs : EventArgs
    {
        public CommandBeginEventArgs(string commandId)
        {
            CommandId = commandId;
        }

        public string CommandId { get; private set; }
    }

    /// <summary>A command of the explorer has finished.</summary>
    public class CommandEndEventArgs : EventArgs
    {
        public CommandEndEventArgs(string commandId)
        {
            CommandId = commandId;
        }

        public string CommandId { get; private set; }
    }

    /// <summary>Passed to a command item's Execute handlers.</summary>
    public class CommandItemEventArgs : EventArgs
    {
        public CommandItemEventArgs(ICommandContext context)
        {
            Context = context;
        }

        public ICommandContext Context { get; private set; }
    }

    /// <summary>Passed to a detail tab's SelectionChanged handlers.</summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IDetailTabContext context)
        {
            Context = context;
        }

        public IDetailTabContext Context { get; private set; }
    }
}
