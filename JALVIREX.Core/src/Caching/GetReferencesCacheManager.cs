namespace JALVIREX.Core.Caching
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using JALVIREX.Core.FileReferences;
    using JALVIREX.Core.Internal;
    using JALVIREX.Core.Utils;

    /// <summary>
    /// Implementation Manager for File References cache
    /// </summary>
    internal class GetReferencesCacheManager
    {
        /// <summary>
        /// Gets the cached item.
        /// </summary>
        /// <param name="fileFullName">Name of the file full.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="exceptionMsg">The exception MSG.</param>
        /// <returns>
        /// returns <see cref="GetReferencesResult"/> otherwise null.
        /// </returns>
        public static GetReferencesResult GetItem(string fileFullName, IDictionary<string, string> properties, ref string exceptionMsg)
        {
            return GetReferencesCacheManagerImpl.Instance.GetItem(fileFullName, properties, ref exceptionMsg);
        }

        /// <summary>
        /// Sets the item.
        /// </summary>
        /// <param name="fileFullName">Full name of the file.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="getReferencesResult">The get references result.</param>
        /// <param name="exceptionMsg">The exception MSG.</param>
        /// <returns>
        ///   <c>true</c> if [set item] [the specified file full name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool SetItem(string fileFullName, IDictionary<string, string> properties, GetReferencesResult getReferencesResult, ref string exceptionMsg)
        {
            return GetReferencesCacheManagerImpl.Instance.SetItem(fileFullName, properties, getReferencesResult, ref exceptionMsg);
        }
    }

    /// <summary>
    /// Get References Cache Manager Implementation for framework cache 
    /// </summary>
    internal class GetReferencesCacheManagerImpl
    {
        #region Singleton part

        private GetReferencesCacheManagerImpl()
        {

        }

        private static readonly Lazy<GetReferencesCacheManagerImpl> _lazy = new Lazy<GetReferencesCacheManagerImpl>(() => new GetReferencesCacheManagerImpl());

        /// <summary>
        /// Returns singleton instance.
        /// </summary>
        public static GetReferencesCacheManagerImpl Instance
        {
            get
            {
                return _lazy.Value;
            }
        }
        #endregion

        /// <summary>
        /// Gets the get references framework cache.
        /// </summary>
        public FrameworkCacheManager FrameworkCacheManagerInst
        {
            get
            {
                return FrameworkCacheManager.Instance;
            }
        }

        /// <summary>
        /// Gets the item from cache.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="exceptionMsg">The exception MSG.</param>
        /// <returns>
        /// returns <see cref="GetReferencesResult"/> otherwise returns null
        /// </returns>
        /// <exception cref="System.ArgumentNullException">thrown if fileName is null or empty string.</exception>
        public GetReferencesResult GetItem(string fileName, IDictionary<string, string> properties, ref string exceptionMsg)
        {
            // It is reset on every call so callers never see a message left over from an earlier
            // call.
            exceptionMsg = string.Empty;

            if (!FrameworkCacheConfigManager.Instance.IsCacheEnabled)
            {
                return null;
            }

            if (FrameworkCacheManagerInst.CacheState != FrameworkCacheState.Initialized)
            {
                exceptionMsg = string.Format(Resource.FrameworkCacheNotInitializedException, FrameworkCacheManagerInst.CacheState);
                return null;
            }

            // The checks on enablement and state come first, so an empty name only throws once the
            // cache is enabled and initialized.
            if (String.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            // Create the source file class
            SourceFile file = null;
            string createFileMsg;
            // The message from TryCreate is preferred; the generic invalid-name message is used
            // only when it is empty.
            if (!SourceFile.TryCreate(fileName, out file, out createFileMsg, true, true))
            {
                if (string.IsNullOrEmpty(createFileMsg))
                    exceptionMsg = String.Format(Resource.InvalidFileNameForCacheException, fileName);
                else
                    exceptionMsg = createFileMsg;

                return null;
            }

            if (!FrameworkCacheConfigManager.Instance.CheckIfCacheEnabledForService(file, FrameworkCacheTypes.FileReferencesCache))
            {
                exceptionMsg = String.Format(Resource.FrameworkCacheDisabledException, file.FileExtension);
                return null;
            }

            string[] tokens = null;
            GetReferencesResultCacheItem cachedGetReferencesResult = null;
            IFrameworkCache<GetReferencesResultCacheItem> referenceCache = null;
            string modifiedGuidStr = string.Empty;
            // If the tokens cannot be resolved, no lookup happens and null is returned together
            // with the message.
            if (GetReferencesTokensManager.TryResolveTokens(file, properties, out tokens))
            {
                // The key includes the file's last write time, so any edit to the file produces a
                // new key, and the old entry simply goes unused until it expires.
                string cacheKey = CreateBaseKeyForCache(fileName, tokens);
                modifiedGuidStr = GenerateUniqueKeyForCache(cacheKey);

                referenceCache = MemoryCacheHoard.Instance.GetCache<GetReferencesResultCacheItem>();
                referenceCache.TryGetItem(modifiedGuidStr, out cachedGetReferencesResult);
                // The result object held in the cache is flagged in place, so every later hit sees
                // IsCached already set.
                if (cachedGetReferencesResult != null && !cachedGetReferencesResult.Data.IsCached)
                {
                    cachedGetReferencesResult.Data.MarkResultAsCached();
                }
            }
            else
            {
                exceptionMsg = Resource.FailedToResolveCacheTokenException;
            }

            bool isAllReferenceFilesExists = true;
            if (cachedGetReferencesResult != null)
            {
                GetReferencesResult getRefResult = cachedGetReferencesResult.Data;
                
                if (getRefResult.FileReferences != null)
                {
                    // Existence checks run in parallel; Stop ends further iterations once one file
                    // is missing, but checks already running still finish.
                    Parallel.ForEach(getRefResult.FileReferences, (reference, loopState) =>
                    {
                        if (!this.IsFileExists(reference.FullPath))
                        {
                            loopState.Stop();
                            // Several threads may write false here at once; every write is the
                            // same value, so the result is consistent.
                            isAllReferenceFilesExists = false;
                        }
                    });
                }

                if (!isAllReferenceFilesExists)
                {
                    exceptionMsg = String.Format(Resource.FileReferencesMissingForCacheItem, fileName);
                    // The entry is evicted because a referenced file has disappeared; the next
                    // SetItem stores a fresh result.
                    referenceCache.RemoveItem(modifiedGuidStr);
                }
            }

            return cachedGetReferencesResult != null ? (isAllReferenceFilesExists ? cachedGetReferencesResult.Data : null) : null;
        }

        /// <summary>
        /// Sets the item to cache.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="getReferencesResult">The get references result instance.</param>
        /// <param name="exceptionMsg">The exception MSG.</param>
        /// <returns>returns true if cache is succeeded otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">thrown if fileName is null</exception>
        /// <exception cref="System.ArgumentNullException">thrown if param getReferencesResult is null</exception>
        public bool SetItem(string fileName, IDictionary<string, string> properties, GetReferencesResult getReferencesResult, ref string exceptionMsg)
        {
            // The order of checks matches GetItem: global switch, then state, then arguments.
            exceptionMsg = string.Empty;
            if (!FrameworkCacheConfigManager.Instance.IsCacheEnabled)
            {
                return false;
            }

            if (FrameworkCacheManagerInst.CacheState != FrameworkCacheState.Initialized)
            {
                exceptionMsg = String.Format(Resource.FrameworkCacheNotInitializedException, FrameworkCacheManagerInst.CacheState);
                return false;
            }

            if (String.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            if (getReferencesResult == null)
            {
                throw new ArgumentNullException("getReferencesResult");
            }

            // Verify the result got to cache
            if (!getReferencesResult.IsCacheable)
            {
                exceptionMsg = string.Format(Resource.CacheIgnoredNonCacheableRefResultMessage, getReferencesResult.FileName);
                return false;
            }

            if (!getReferencesResult.Success || getReferencesResult.ProviderFailureOccurred)
            {
                exceptionMsg = string.Format(Resource.CacheIgnoredFailedRefResultMessage, getReferencesResult.Success, getReferencesResult.ProviderFailureOccurred, getReferencesResult.FileName);
                return false;
            }

            // Create the source file class
            SourceFile file = null;
            string createFileMsg;
            if (!SourceFile.TryCreate(fileName, out file, out createFileMsg, true, true))
            {
                if (string.IsNullOrEmpty(createFileMsg))
                    exceptionMsg = String.Format(Resource.InvalidFileNameForCacheException, fileName);
                else
                    exceptionMsg = createFileMsg;

                return false;
            }

            if (!FrameworkCacheConfigManager.Instance.CheckIfCacheEnabledForService(file, FrameworkCacheTypes.FileReferencesCache))
            {
                exceptionMsg = String.Format(Resource.FrameworkCacheDisabledException, file.FileExtension);
                return false;
            }

            string[] tokens = null;
            bool success = GetReferencesTokensManager.TryResolveTokens(file, properties, out tokens);
            if (success)
            {
                // The raw key is stored with the item as well.
                string cacheKey = CreateBaseKeyForCache(fileName, tokens);
                string modifiedGuidStr = GenerateUniqueKeyForCache(cacheKey);
                // The key here must be built exactly as in GetItem, or stored items will never be
                // found.
                return MemoryCacheHoard.Instance.GetCache<GetReferencesResultCacheItem>().SetItem(modifiedGuidStr, new GetReferencesResultCacheItem(cacheKey, getReferencesResult));
            }

            exceptionMsg = Resource.FailedToResolveCacheTokenException;
            return false;
        }

        /// <summary>
        /// Creates the source file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Source file instance</returns>
        private SourceFile CreateSourceFile(string fileName)
        {
            return SourceFile.Create(fileName, true, true);
        }

        /// <summary>
        /// Creates the key for cache.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="tokens">The tokens.</param>
        /// <returns>holds the key which is used for framework cache</returns>
        private string CreateBaseKeyForCache(string fileName, params string[] tokens)
        {
            // For a missing file, FileInfo reports a fixed placeholder LastWriteTime instead of
            // throwing, so the key is still built.
            FileInfo fileInfo = new FileInfo(fileName);
            return FrameworkCacheManager.CreateToken(fileInfo.LastWriteTime.ToString("dd:MM:yyyy:HH:mm:ss:fff"), fileName, tokens);
        }

        /// <summary>
        /// Generates the unique key for cache.
        /// </summary>
        /// <param name="baseKey">The base key.</param>
        /// <returns></returns>
        private string GenerateUniqueKeyForCache(string baseKey)
        {
            // Upper-casing makes keys that differ only in case map to the same key.
            // The upper-cased key itself is used, so keys that differ in more than case never
            // share a cache entry.
            return baseKey.ToUpper();
        }

        /// <summary>
        /// Determines whether file is exists or not
        /// </summary>
        /// <param name="filePathToVerify">for which file to verify</param>
        /// <returns></returns>
        private bool IsFileExists(string filePathToVerify)
        {
            return File.Exists(filePathToVerify);
        }
    }
}
