using System;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Handlers that plug-ins register for a shared command (such as "Delete") and a kind of
    /// explorer object: the shared command hands a selection of that kind to its handler.
    /// </summary>
    public partial class CommandConfiguration
    {
        private readonly Dictionary<string, Dictionary<Type, ExplorerCommand>> m_multiCommandHandlers =
            new Dictionary<string, Dictionary<Type, ExplorerCommand>>(StringComparer.OrdinalIgnoreCase);

        public void RegisterMultiCommandHandler(string commandId, Type objectType, ExplorerCommand handler)
        {
            Dictionary<Type, ExplorerCommand> handlers;
            if (!m_multiCommandHandlers.TryGetValue(commandId, out handlers))
                m_multiCommandHandlers[commandId] = handlers = new Dictionary<Type, ExplorerCommand>();
            handlers[objectType] = handler;
        }

        /// <summary> The handler registered for the command and the kind of every object (one kind); null when none is. </summary>
        public ExplorerCommand FindMultiCommandHandler(string commandId, IEnumerable<IExplorerObject> objects)
        {
            Dictionary<Type, ExplorerCommand> handlers;
            List<Type> types = objects.Select(o => o.GetType()).Distinct().ToList();
            if (types.Count != 1 || !m_multiCommandHandlers.TryGetValue(commandId, out handlers))
                return null;
            ExplorerCommand handler;
            for (Type type = types[0]; type != null; type = type.BaseType)
            {
                if (handlers.TryGetValue(type, out handler))
                    return handler;
            }
            return null;
        }
    }
}
