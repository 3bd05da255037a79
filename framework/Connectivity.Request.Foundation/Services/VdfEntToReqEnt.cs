using System;
using System.Collections.Generic;
using Vdf = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Request.Foundation.Services
{
    /// <summary>
    /// Turns the client framework's entities into the entities of the requests. Each plug-in
    /// registers a converter for its entity class; a converter returns null for entities that are
    /// not its own.
    /// </summary>
    public class VdfEntToReqEnt
    {
        private static readonly VdfEntToReqEnt s_instance = new VdfEntToReqEnt();
        private readonly Dictionary<string, Func<Vdf.IEntity, bool, Currency.IEntity>> m_converters = new Dictionary<string, Func<Vdf.IEntity, bool, Currency.IEntity>>();

        public static VdfEntToReqEnt Instance
        {
            get { return s_instance; }
        }

        /// <summary> Registers (or replaces) the converter of an entity class ("ITEM", "CO", ...). </summary>
        public void RegisterConverter(string entityClassId, Func<Vdf.IEntity, bool, Currency.IEntity> converter)
        {
            m_converters[entityClassId] = converter;
        }
    }
}
