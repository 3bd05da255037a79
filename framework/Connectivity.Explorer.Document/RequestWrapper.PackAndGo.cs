using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> What a pack-and-go asks the file's handler about: its name and file class. </summary>
        public static PackAndGoContext GetPackAndGoContextRequestWrapper(string fileName, string fileClass)
        {
            return new PackAndGoContext(fileName, fileClass);
        }

        /// <summary> The project file the pack-and-go handler of the file's extension names for it; null when no handler serves it. </summary>
        public static File GetProjectForFileRequestWrapper(PackAndGoContext context, File file)
        {
            RequestContext rContext = new RequestContext();
            IPackAndGoExtensionHandler handler = new ExtenionHandlerUtil(rContext)
                .CreateHandler<IPackAndGoExtensionHandler>(Path.GetExtension(context.FileName), Guid.NewGuid());
            return handler == null ? null : handler.GetProjectForFile(rContext, file);
        }

        /// <summary>
        /// The vault paths of the version's children; with <see cref="File.Attributes.IsVisualizationFile"/>
        /// only those of visualization files.
        /// </summary>
        public static List<FileVersion.Path> GetChildPathsRequestWrapper(FileVersion fileVersion, bool recurse, bool getLatest, File.Attributes fileAttributes, bool releasedBiased)
        {
            bool visualizationOnly = (fileAttributes & File.Attributes.IsVisualizationFile) != 0;
            List<FileVersion.Path> paths = fileVersion.GetChildPaths(recurse, getLatest, fileAttributes & ~File.Attributes.IsVisualizationFile, releasedBiased);
            if (!visualizationOnly)
                return paths;
            return paths.Where(p => p.FileVersion.FileClass == FileClassification.DesignVisualization
                || Connectivity.Common.BatchPlot.Utilities.CheckForVisualizationFileExtension(p.FileVersion.Name)).ToList();
        }
    }
}
