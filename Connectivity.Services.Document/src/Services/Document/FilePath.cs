/*
 * Pairs a file with its containing folder, gives the file a back-reference to this pair and builds
 * a slash-joined full name.
 */
using docmethod = Connectivity.Proxies.Document.DocumentServiceMethods;
using docproxy = Connectivity.Proxies.Document.DocumentServiceProxy;

using mfile = Connectivity.Proxies.Document.DocumentServiceProxy.File;

namespace Connectivity.Services.Document
{
    public class FilePath
    {
        private File m_file;
        private Folder m_folder;

        /// <summary>
        /// Proxy data is wrapped in new File and Folder objects, and the new File's FilePath is
        /// pointed here.
        /// </summary>
        public FilePath(docproxy.File file, docproxy.Folder folder)
        {
            m_file = new File(file);
            m_file.FilePath = this;
            m_folder = new Folder(folder);
        }

        public FilePath(docproxy.FileFolder filePath)
        : this(filePath.File, filePath.Folder)
        {
        }

        public FilePath(File file, Folder folder)
        {
            // Works on what Clone() returns, so the back-reference is set on that object rather
            // than on the argument.
            m_file = file.Clone();
            m_file.FilePath = this;
            m_folder = folder.Clone();
        }

        /// <summary>
        /// Gets the file
        /// </summary>
        public File File
        {
            get
            {
                return m_file;
            }
        }

        /// <summary>
        /// Gets the folder
        /// </summary>
        public Folder Folder
        {
            get
            {
                return m_folder;
            }
        }

        /// <summary>
        /// Gets the full name
        /// </summary>
        public string FullName
        {
            get
            {
                // A folder full name "$/Designs" and file name "part.ipt" give
                // "$/Designs/part.ipt".
                return m_folder.FullName + '/' + m_file.Name;
            }
        }
    }
}
