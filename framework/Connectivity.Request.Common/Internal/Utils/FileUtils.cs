using System;
using System.IO;
using System.Linq;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common.Internal.Utils
{
    /// <summary> File helpers of the requests, bound to the request context they run in. </summary>
    public class FileUtils
    {
        private static readonly string[] s_visualizationExtensions = { ".dwf", ".dwfx" };

        protected readonly RequestContext m_rContext;

        public FileUtils(RequestContext rContext)
        {
            m_rContext = rContext;
        }

        /// <summary> The request context the helpers run in. </summary>
        public RequestContext Context
        {
            get { return m_rContext; }
        }

        /// <summary> Whether the file name ends in one of the extensions (each with its dot, any case). </summary>
        public bool HasExtension(string fileName, params string[] extensions)
        {
            string extension = Path.GetExtension(fileName ?? string.Empty);
            return extensions.Any(e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary> Whether the file is a visualization file (DWF). </summary>
        public bool HasVisualizationFileExtension(string fileName)
        {
            return HasExtension(fileName, s_visualizationExtensions);
        }
    }
}
