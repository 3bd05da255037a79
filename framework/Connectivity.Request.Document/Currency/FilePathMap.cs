using System.Collections.Generic;

namespace Connectivity.Request.Document.Currency
{
    /// <summary> Where each file of a download is put: its local path by the file's data object (an entity or its vault path). </summary>
    public partial class FilePathMap
    {
        private readonly Dictionary<object, string> m_paths = new Dictionary<object, string>();

        public string this[object dataObject]
        {
            get
            {
                string path;
                return m_paths.TryGetValue(Key(dataObject), out path) ? path : null;
            }
            set { m_paths[Key(dataObject)] = value; }
        }

        public int Count
        {
            get { return m_paths.Count; }
        }

        private static object Key(object dataObject)
        {
            string path = dataObject as string;
            return path == null ? dataObject : path.ToLowerInvariant();
        }
    }
}
