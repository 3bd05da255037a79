using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace JALVIREX.Service.Initializer
{
    /// <summary>
    /// Reads the host's provider settings from its application configuration.
    /// </summary>
    public static class Utils
    {
        /// <summary>appSettings key of the pipeline folder (absolute, or relative to the application folder).</summary>
        public const string ProviderPipelineFolderKey = "ProviderPipelineFolder";

        /// <summary>appSettings key of the extra provider folders, separated by ';'.</summary>
        public const string ProviderFolderPathsKey = "ProviderFolderPaths";

        /// <summary>
        /// Fills the pipeline folder and the provider folders from appSettings; a missing setting
        /// leaves its value as it was (the folder list then becomes empty if it was null).
        /// </summary>
        public static void ParseFileProviderConfigSettings(ref string providerPipelineFolder, ref List<string> providerFolderPaths)
        {
            var pipelineFolder = ConfigurationManager.AppSettings[ProviderPipelineFolderKey];
            if (!string.IsNullOrWhiteSpace(pipelineFolder))
            {
                providerPipelineFolder = pipelineFolder.Trim();
            }

            var folders = ConfigurationManager.AppSettings[ProviderFolderPathsKey];
            if (!string.IsNullOrWhiteSpace(folders))
            {
                providerFolderPaths = folders.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()).Where(f => f.Length > 0).ToList();
            }
            else if (providerFolderPaths == null)
            {
                providerFolderPaths = new List<string>();
            }
        }
    }
}
