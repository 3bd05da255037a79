using System.Collections.Generic;
using System.Linq;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency
{
    public partial class FilePathMap
    {
        /// <summary> The file versions the map holds a local path for (entries keyed by vault path left out). </summary>
        public IEnumerable<EntityInstance> Keys
        {
            get { return m_paths.Keys.OfType<EntityInstance>().ToList(); }
        }
    }
}
