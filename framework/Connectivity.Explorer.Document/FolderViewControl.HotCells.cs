using System.Collections.Generic;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    public partial class FolderViewControl
    {
        private static readonly Dictionary<string, Dictionary<string, IHotCellHandler>> s_hotCellHandlers = new Dictionary<string, Dictionary<string, IHotCellHandler>>();

        /// <summary> Registers a plug-in's handler of the hot cells of a property, in the folder views of an entity class ("FILE", "ITEM", ...). </summary>
        public static void RegisterHotCellHandler(string entityClassId, string propertyName, IHotCellHandler handler)
        {
            Dictionary<string, IHotCellHandler> handlers;
            if (!s_hotCellHandlers.TryGetValue(entityClassId, out handlers))
            {
                handlers = new Dictionary<string, IHotCellHandler>();
                s_hotCellHandlers[entityClassId] = handlers;
            }
            handlers[propertyName] = handler;
        }

        /// <summary> The handlers registered for the entity class's folder views, by property name (a copy; empty when none). </summary>
        public static Dictionary<string, IHotCellHandler> GetHotCellHandlers(string entityClassId)
        {
            Dictionary<string, IHotCellHandler> handlers;
            return s_hotCellHandlers.TryGetValue(entityClassId, out handlers)
                ? new Dictionary<string, IHotCellHandler>(handlers) : new Dictionary<string, IHotCellHandler>();
        }
    }
}
