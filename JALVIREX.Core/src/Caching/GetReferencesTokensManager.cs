namespace JALVIREX.Core.Caching
{
    using AddInFramework.FileOperationProviders.HostViews.References;
    using JALVIREX.Core.Internal;
    using JALVIREX.Core.Utils;
    using System.Collections.Generic;

    /// <summary>
    /// Token Manager for File References
    /// </summary>
    internal class GetReferencesTokensManager
    {
        /// <summary>
        /// Try resolving the tokens which are all dependency for get references result cache.
        /// </summary>
        /// <param name="file">The source file</param>
        /// <param name="inputProperties">GetReferences results inputs</param>
        /// <param name="tokens">out return class which holds dependencies tokens for get references list</param>
        /// <returns></returns>
        public static bool TryResolveTokens(SourceFile file, IDictionary<string, string> inputProperties, out string[] tokens)
        {
            List<string> listTokens = new List<string>();
            // The out value is set before the null check, so even when the method throws, tokens
            // has already been assigned an empty array.
            tokens = listTokens.ToArray();

            if (file == null)
            {
                throw new System.ArgumentNullException("file");
            }

            IEnumerable<FileServiceConfiguration> enabledProviders;
            IEnumerable<FileServiceConfiguration> disabledProviders;
            JALVIREX.Core.FileOperationManager.Instance.CoreOperationManger.GetFileServiceConfigurations<IFileReferenceServiceConfiguration>(
                file,                
                out enabledProviders, out disabledProviders);

            // Only enabled providers contribute, so enabling or disabling a provider changes the
            // key and so the cache entry used.
            foreach (var config in enabledProviders)
            {
                foreach (var prop in config.Properties)
                {
                    // Precedence: a read-only default first, then a caller override, then the
                    // configured value. Each token has the form "name:value".
                    if (prop.Property.ReadOnly)
                    {
                        //This property is not user configurable.
                        //Should use defaultValue.
                        listTokens.Add(string.Format("{0}:{1}", prop.Name, prop.Property.DefaultValue));
                    }
                    else if (inputProperties != null && inputProperties.ContainsKey(prop.Name))
                    {
                        //caller provides option to overwrite services configurations in configurations.
                        //use user configuration.
                        listTokens.Add(string.Format("{0}:{1}", prop.Name, inputProperties[prop.Name]));
                    }
                    else
                    {
                        //Neither readonly, nor overwriten by caller.
                        //use Service configuration.
                        listTokens.Add(string.Format("{0}:{1}", prop.Name, prop.Value));
                    }
                }
            }
            tokens = listTokens.ToArray();
            // This always returns true when it does not throw; with no enabled providers the token
            // array is empty.
            return true;
        }
    }
}
