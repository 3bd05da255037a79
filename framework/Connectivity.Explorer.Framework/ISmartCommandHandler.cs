using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The typed part of a smart command: the object open in the main view (TNav) and the
    /// selected objects of one type (TSel).
    /// </summary>
    public interface ISmartCommandHandler<TNav, TSel>
    {
        void OnExecute(TNav navSelection, IList<TSel> selections, SmartCommandContext context);

        void OnUpdate(TNav navSelection, IList<TSel> selections, ref ExplorerCommand.CommandState commandState);
    }
}
