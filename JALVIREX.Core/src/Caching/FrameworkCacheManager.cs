namespace JALVIREX.Core.Caching
{
    using System;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// State for Framework Cache
    /// </summary>
    internal enum FrameworkCacheState
    {
        /// <summary>
        /// Not initialized
        /// </summary>
        NotInitialized,

        /// <summary>
        /// Initializing
        /// </summary>
        Initializing,

        /// <summary>
        /// Initialized
        /// </summary>
        Initialized,

        /// <summary>
        /// Init Failed
        /// </summary>
        InitFailed
    }

    /// <summary>
    /// FrameworkCacheManager manages the initialization of framework cache and holds state
    /// </summary>
    internal class FrameworkCacheManager
    {
        /// <summary>
        /// Gets or sets current state of cache.
        /// </summary>
        public FrameworkCacheState CacheState
        {
            get { return this.m_CacheState; }
            private set { this.m_CacheState = value; }
        }

        /// <summary>
        /// Holds an instance of framework cache state
        /// </summary>
        private FrameworkCacheState m_CacheState;

        /// <summary>
        /// Defined usages for asynchronous cache load operation
        /// </summary>
        private object m_LoadOperLocker = new object();

        /// <summary>
        /// Lazy gives one shared instance, created on first access in a thread-safe way.
        /// </summary>
        private static readonly Lazy<FrameworkCacheManager> _lazy = new Lazy<FrameworkCacheManager>(() => new FrameworkCacheManager());

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkCacheManager" /> class.
        /// </summary>
        protected FrameworkCacheManager()
        {
            CacheState = FrameworkCacheState.NotInitialized;
        }

        /// <summary>
        /// Singleton Instance of the FrameworkCacheManager
        /// </summary>
        public static FrameworkCacheManager Instance
        {
            get
            {
                return _lazy.Value;
            }
        }

        /// <summary>
        /// Initializes the Framework Cache asynchronously.
        /// </summary>
        /// <returns></returns>
        public Task InitializeAsync()
        {
            // The lock only guards starting the task; the work runs after the lock is released, so
            // two calls can still initialize concurrently.
            lock (this.m_LoadOperLocker)
            {
                return Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // Readers check this state before using the cache, so it must read
                        // Initialized only after every step below has completed.
                        this.CacheState = FrameworkCacheState.Initializing;

                        // The provider must be set before any GetCache call; otherwise
                        // MemoryCacheHoard throws when it builds a cache.
                        MemoryCacheHoard.Instance.CacheInstanceProvider = new FrameworkCacheInstanceProvider();

                        FrameworkCacheConfigManager.Instance.Initialize();

                        this.CacheState = FrameworkCacheState.Initialized;

                        var message = String.Format("FrameworkCache initialized successfully. Cache Enabled: {0}", FrameworkCacheConfigManager.Instance.IsCacheEnabled);
                        JALVIREX.Logger.JalvirexRollingLog.Instance.LogInformation(message);
                    }
                    catch (Exception ex)
                    {
                        // A failed start is not thrown to the caller; it is recorded as a warning
                        // and logged, and the state blocks every later get and set.
                        this.CacheState = FrameworkCacheState.InitFailed;

                        JALVIREX.Core.Internal.CoreOperationManager.InitWarningExceptions.Add(
                            new JALVIREX.Common.Utils.FrameworkCacheInitializationException(Resource.FailedToInitializeFrameworkCache, ex));

                        Logger.JalvirexRollingLog.Instance.LogError("Failed to initialize FrameworkCache.");
                        Logger.JalvirexRollingLog.Instance.LogError(ex);
                    }
                });
            }
        }

        /// <summary>
        /// Create Cache Token
        /// </summary>
        /// <param name="lastWrittenTime">File last written time</param>
        /// <param name="fileName">File name</param>
        /// <param name="tokens">All tokens that dependent for cache 'GetReferences'</param>
        /// <returns></returns>
        public static string CreateToken(string lastWrittenTime, string fileName, params string[] tokens)
        {
            // Each token is prefixed with "|", so the tokens "a" and "b" with file "f" and time
            // "t" give "t|f|a|b".
            StringBuilder tokenStr = new StringBuilder();
            // With null or no tokens, the result is just "time|file".
            if (tokens != null && tokens.Length > 0)
            {
                foreach (string token in tokens)
                {
                    tokenStr.Append("|");
                    tokenStr.Append(token);
                }
            }

            return string.Format("{0}|{1}{2}", lastWrittenTime, fileName, tokenStr.ToString());
        }
    }
}
