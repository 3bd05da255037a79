using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency
{
    public partial class FilePathMap
    {
        /// <summary> The file versions of the map with their local paths (the path keys left out). </summary>
        public IEnumerator<KeyValuePair<EntityInstance, string>> GetEnumerator()
        {
            foreach (KeyValuePair<object, string> entry in m_paths)
            {
                EntityInstance entity = entry.Key as EntityInstance;
                if (entity != null)
                    yield return new KeyValuePair<EntityInstance, string>(entity, entry.Value);
            }
        }
    }
}
