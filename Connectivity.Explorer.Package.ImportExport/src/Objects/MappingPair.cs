using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    /// <summary>
    /// Wraps a server MapPair so callers can edit the source and target property names without
    /// touching the proxy type directly.
    /// </summary>
    public class MappingPair
    {
        private MapPair m_serverMappingPairStatue;

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingPair"/> class.
        /// </summary>
        public MappingPair()
        {
            m_serverMappingPairStatue = new MapPair();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingPair"/> class.
        /// </summary>
        /// <param name="serverState">State of the server.</param>
        public MappingPair(MapPair serverState)
        {
            // The given MapPair is held, not copied, so later edits through this wrapper change
            // that same server object.
            m_serverMappingPairStatue = serverState;
        }

        /// <summary>
        /// Gets or sets the name of from.
        /// </summary>
        /// <value>
        /// The name of from.
        /// </value>
        public string FromName
        {
            get { return m_serverMappingPairStatue.FromName; }
            set { m_serverMappingPairStatue.FromName = value; }
        }

        /// <summary>
        /// Gets or sets the name of to.
        /// </summary>
        /// <value>
        /// The name of to.
        /// </value>
        public string ToName
        {
            get { return m_serverMappingPairStatue.ToName; }
            set { m_serverMappingPairStatue.ToName = value; }
        }

        /// <summary>
        /// Converts this List instance to the server side array.
        /// </summary>
        /// <param name="mappingArray">An array of user defined properties defined mapping.</param>
        /// <returns>MapPair[].</returns>
        public static MapPair[] ToProxyArray(IEnumerable<MappingPair> mappingArray)
        {
            // Builds fresh MapPair objects rather than returning the wrapped ones; a null sequence
            // yields null, not an empty array.
            return mappingArray?.Select(map => new MapPair
            {
                FromName = map.FromName,
                ToName = map.ToName
            }).ToArray();
        }
    }
}
