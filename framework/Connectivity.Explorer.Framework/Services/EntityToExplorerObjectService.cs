using System;
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework.Services
{
    /// <summary>
    /// Turns the entities that requests hand back into the explorer objects the main window
    /// shows. Each plug-in registers a converter for its entity class; a converter returns null
    /// for entities that are not its own.
    /// </summary>
    public class EntityToExplorerObjectService
    {
        private readonly Dictionary<string, Func<IEntity, IExplorerObject>> m_converters = new Dictionary<string, Func<IEntity, IExplorerObject>>();

        /// <summary> Registers (or replaces) the converter of an entity class ("FILE", "ITEM", ...). </summary>
        public void RegisterConverter(string entityClassId, Func<IEntity, IExplorerObject> converter)
        {
            m_converters[entityClassId] = converter;
        }

        /// <summary> The explorer object of the entity from the first converter that takes it; null when none does. </summary>
        public IExplorerObject GetExplorerObject(IEntity entity)
        {
            if (entity == null)
                return null;
            foreach (Func<IEntity, IExplorerObject> converter in m_converters.Values)
            {
                IExplorerObject explorerObject = converter(entity);
                if (explorerObject != null)
                    return explorerObject;
            }
            return null;
        }
    }
}
