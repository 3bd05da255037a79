using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
using JALVIREX.Core.Common;
using JALVIREX.Core.OperationProperties;
using JALVIREX.Core.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace JALVIREX.Core.FileProperties
{
    #region Return Objects

    /// <summary>
    /// Result object for GetFileProperty API call.
    /// </summary>
    [Serializable]
    public class GetFilePropertiesResult : IResultPropertiesDictionary
    {
        #region Constructors

        /// <summary>
        /// Constructor that takes in required properties.
        /// </summary>
        /// <param name="file">
        /// Path to source file.
        /// </param>
        /// <param name="propProviderResults">
        /// The results returned by the native property providers.
        /// </param>
        /// <param name="ex">
        /// An exception that is not a provider exception that will control the overall
        /// success of the operation.
        /// </param>
        public GetFilePropertiesResult(string file, IEnumerable<GetFilePropertiesServiceResult> propProviderResults, Exception ex)
        {
            // FileName is stored as given; null or empty paths are not rejected here.
            FileName = file;
            // Overall success depends only on the non-provider exception, so a result can report
            // Success while ProviderFailureOccurred is true.
            Success = ex == null;
            Exception = ex;
            // A null provider list becomes an empty list, so the loop below and the lazy getters
            // never see null. CreateExceptionResult relies on this.
            FilePropertyProviderResults = propProviderResults ??
                new List<GetFilePropertiesServiceResult>();
            ProviderFailureOccurred = false;
            var fileProperties = new List<FileProperty>();
            // This is the only place ProviderFailureOccurred is set. It becomes true if any single
            // provider result carries an exception.
            foreach (var result in this.FilePropertyProviderResults)
            {
                if (result.Exception != null)
                {
                    this.ProviderFailureOccurred = true;
                }
                // This assumes every provider result has a non-null FileProperties. The service
                // result constructors always set it, so this holds for results built by them.
                fileProperties.AddRange(result.FileProperties);
            }
            // The flattened list is built once here. Later changes to a provider result's own list
            // do not flow into it.
            this.FileProperties = fileProperties;
        }

        #endregion Constructors

        #region Interface properties

        /// <summary>
        /// Path to source file.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Flag indicating the success of the method call.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Flag indicating whether an exception occurred in one or more property providers.
        /// </summary>
        public bool ProviderFailureOccurred { get; private set; }

        /// <summary>
        /// Flag that indicates if this result was generated from a cached result.
        /// </summary>
        public bool IsCached
        {
            // This is read-only from outside. The flag changes only through MarkResultAsCached,
            // and it never goes back to false.
            get
            {
                return this._isCached;
            }
        }

        /// <summary>
        /// An exception that is not a provider exception that will control the overall
        /// success of the operation.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// The results returned by the native property providers.
        /// </summary>
        public IEnumerable<GetFilePropertiesServiceResult> FilePropertyProviderResults { get; private set; }

        /// <summary>
        /// The file properties returned by the native property providers.
        /// </summary>
        public IEnumerable<FileProperty> FileProperties { get; private set; }

        /// <summary>
        /// Gets a dictionary with all unique global ResultProperties.
        /// This list is gathered from the individual property provider results.
        /// </summary>
        public IDictionary<string, ProviderPropertyResult> ResultPropertiesDictionary
        {
            get
            {
                // This is built lazily on the first read and then reused. A separate flag is used
                // because the field starts as an empty dictionary, not null.
                if (!m_returnPropsDictInit)
                {
                    m_returnPropsDictInit = true;
                    // This replaces the initial case-insensitive dictionary with whatever
                    // CurrencyUtil returns, so the key comparison depends on that helper.
                    m_returnPropsDict =
                        CurrencyUtil.GetResultPropertiesDictionary(
                            this.FilePropertyProviderResults);
                }
                return m_returnPropsDict;
            }
        }

        /// <summary>
        /// Gets the total elapsed operation execution time when calling the API method, 
        /// which includes service and provider execution time, and time to run internal
        /// service logic.
        /// </summary>
        public TimeSpan ElapsedExecutionTime { get; internal set; }

        /// <summary>
        /// Gets the elapsed service and provider execution time only (excludes internal
        /// service logic).
        /// </summary>
        public TimeSpan ElapsedProviderServiceExecutionTime
        {
            get
            {
                // This is computed once from the provider results and then cached.
                // MarkResultAsCached pre-sets it to zero, so a cached result never recalculates
                // it.
                if (!_elapsedProviderServiceExecutionTime.HasValue)
                {
                    _elapsedProviderServiceExecutionTime =
                        CurrencyUtil.CalculateElapsedProviderServiceExecutionTime(
                            FilePropertyProviderResults);
                }
                return _elapsedProviderServiceExecutionTime.Value;
            }
        }

        #endregion Interface properties

        #region Internal methods

        /// <summary>
        /// Internal method for adding a return property to this result.
        /// </summary>
        /// <param name="resultProp">
        /// The global result property to add.
        /// </param>
        internal void AddResultProperty(ProviderPropertyResult resultProp)
        {
            // Both the duplicate check and the Add go through the property, so the lazy build
            // runs before the check and a name already present is skipped.
            if (resultProp != null &&
                !this.ResultPropertiesDictionary.ContainsKey(resultProp.Name))
            {
                this.ResultPropertiesDictionary.Add(resultProp.Name, resultProp);
            }
        }

        /// <summary>
        /// Creates a result that represents an Exception that is not a provider failure.
        /// </summary>
        /// <param name="file">
        /// Path to source file.
        /// </param>
        /// <param name="ex">
        /// An exception that is not a provider exception that will control the overall
        /// success of the operation.
        /// </param>
        /// <returns>
        /// The GetFilePropertiesResult object.
        /// </returns>
        public static GetFilePropertiesResult CreateExceptionResult(string file, Exception ex)
        {
            // Passing null for the provider results gives an empty provider list, so this result
            // has Success false, no properties and ProviderFailureOccurred false.
            return new GetFilePropertiesResult(file, null, ex);
        }

        /// <summary>
        /// Marks a result that is being served from cache. Both timings are zeroed because no
        /// provider work was done for this call. A second call does nothing.
        /// </summary>
        public void MarkResultAsCached()
        {
            if (this._isCached) 
            {
                return;
            }
            _isCached = true;
            
            // Setting the nullable backing field, not just reading it, stops the lazy getter from
            // later summing the original provider timings.
            _elapsedProviderServiceExecutionTime = TimeSpan.Zero;
            ElapsedExecutionTime = TimeSpan.Zero;
        }

        #endregion Internal methods

        #region Private fields

        /// <summary>
        /// This flag, not a null check, tracks whether the lazy dictionary has been built.
        /// </summary>
        private bool m_returnPropsDictInit;
        private bool _isCached;
        private TimeSpan? _elapsedProviderServiceExecutionTime;

        /// <summary>
        /// Keys are compared case-insensitively, so "Name" and "name" count as one result property
        /// until the lazy build replaces this instance.
        /// </summary>
        private Dictionary<string, ProviderPropertyResult> m_returnPropsDict =
            new Dictionary<string, ProviderPropertyResult>(
                StringComparer.InvariantCultureIgnoreCase);

        #endregion Private fields
    }

    /// <summary>
    /// Result information for each FilePropertyService.
    /// </summary>
    [Serializable]
    public class GetFilePropertiesServiceResult : IProviderResultProperties
    {
        #region Constructors

        /// <summary>
        /// Private constructor that takes in required properties.
        /// </summary>
        /// <param name="file">
        /// Get or Set the source file for the result.
        /// </param>
        /// <param name="providerId">
        /// The GUID of the provider that generated this result.
        /// </param>
        /// <param name="providerName">
        /// The name of the calling provider.
        /// </param>
        /// <param name="resultProperties">
        /// The optional result properties returned by the provider.
        /// </param>
        [SuppressMessage("Microsoft.Usage",
            "CA1801:ReviewUnusedParameters", MessageId = "file")]
        private GetFilePropertiesServiceResult(SourceFile file, Guid providerId, 
            string providerName, IList<ProviderPropertyResult> resultProperties)
        {
            // The file argument is not stored. The public constructors use it only for their own
            // null check.
            this.Id = providerId;
            this.Name = providerName;
            // FileProperties starts as an empty list so a result built through any constructor
            // never exposes null.
            this.FileProperties = new List<FileProperty>();
            // A null resultProperties becomes an empty list here.
            // UpdateFilePropertiesServiceResult does not do the same.
            this.ResultProperties = resultProperties ?? new List<ProviderPropertyResult>();
        }

        /// <summary>
        /// Constructor that takes in required properties.
        /// </summary>
        /// <param name="file">
        /// Get or Set the source file for the result.
        /// </param>
        /// <param name="providerId">
        /// The GUID of the provider that generated this result.
        /// </param>
        /// <param name="providerName">
        /// The name of the calling provider.
        /// </param>
        /// <param name="props">
        /// The file properties.
        /// </param>
        /// <param name="resultProperties">
        /// The optional result properties returned by the provider.
        /// </param>
        public GetFilePropertiesServiceResult(SourceFile file, Guid providerId, string providerName, IEnumerable<FileProperty> props, IList<ProviderPropertyResult> resultProperties)
            : this(file, providerId, providerName, resultProperties)
        {
            // The null check on file runs only after the chained private constructor has already
            // run.
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            // A null props becomes an empty list, keeping the non-null rule that
            // GetFilePropertiesResult's flattening depends on.
            this.FileProperties = props ?? new List<FileProperty>();
        }

        /// <summary>
        /// Constructor that takes in required properties.
        /// </summary>
        /// <param name="file">
        /// Get or Set the source file for the result.
        /// </param>
        /// <param name="providerId">
        /// The GUID of the provider that generated this result.
        /// </param>
        /// <param name="providerName">
        /// The name of the calling provider.
        /// </param>
        /// <param name="ex">
        /// An exception object raised by the provider.
        /// </param>
        /// <param name="resultProperties">
        /// The optional result properties returned by the provider.
        /// </param>
        public GetFilePropertiesServiceResult(SourceFile file, Guid providerId,
            string providerName, Exception ex, IList<ProviderPropertyResult> resultProperties)
            : this(file, providerId, providerName, resultProperties)
        {
            // The exception path always gives empty properties, even if the provider returned
            // some.
            this.FileProperties = new List<FileProperty>();
            Exception = ex;
        }

        #endregion Constructors

        #region Interface properties
        /// <summary>
        /// The GUID of the provider that generated this result.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// The name of the calling provider if registered.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The file properties returned by the native property provider.
        /// </summary>
        public IEnumerable<FileProperty> FileProperties { get; private set; }

        /// <summary>
        /// An exception object that may have been raised by the provider.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets the elapsed service and provider execution time only (excludes internal
        /// service logic), may be null if not set as in the case of results from a
        /// cached result.
        /// </summary>
        public TimeSpan? ElapsedTime { get; internal set; }

        /// <summary>
        /// Gets the optional list of result properties that may be returned by the
        /// providing native provider.
        /// </summary>
        public IList<ProviderPropertyResult> ResultProperties { get; private set; }

        #endregion Interface properties

        #region Internal methods

        /// <summary>
        /// Copies this provider's global result properties into the caller's string dictionary. The
        /// merge rules, such as what happens on duplicates, belong to CurrencyUtil.
        /// </summary>
        public void AddGlobalReturnPropertiesToDictionary(
            IDictionary<string, string> propertiesDictionary)
        {
            CurrencyUtil.AddGlobalReturnPropertiesToDictionary(this.ResultProperties,
                propertiesDictionary);
        }

        /// <summary>
        /// Converts an add-in host-view result into the core type. A provider exception wins over
        /// any returned properties.
        /// </summary>
        internal static GetFilePropertiesServiceResult ProcessResultAndConvertToCore(
            SourceFile file,
            Guid providerId,
            string providerName,
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.GetFilePropertiesResult mafGetPropRes)
        {
            GetFilePropertiesServiceResult returnGetFilePropsResult = null;
            // Result properties are converted before the branch, so both the exception result and
            // the success result keep them.
            var propProviderPropResults = ProviderPropertyResult.Convert(
                mafGetPropRes.ResultProperties);
            //If there is an exception, return it instead of properties because there were no properties.
            if (mafGetPropRes.Exception != null)
            {
                returnGetFilePropsResult = new GetFilePropertiesServiceResult(
                    file, providerId, providerName,
                    mafGetPropRes.Exception, propProviderPropResults);
            }
            else
            {  //No exceptions, process all FileProperties
                var convertedFileProps = new List<FileProperty>();
                // A null property list from the add-in gives an empty result, not a failure.
                if (mafGetPropRes.FileProperties != null)
                {
                    convertedFileProps.AddRange(
                        mafGetPropRes.FileProperties.Select(
                            FileProperty.Convert));
                }
                returnGetFilePropsResult =
                    new GetFilePropertiesServiceResult(file, providerId, providerName,
                        convertedFileProps, propProviderPropResults); ;
            }

            return returnGetFilePropsResult;
        }

        #endregion Internal methods
    }

    /// <summary>
    /// Used to create UpdateFilePropertiesResult.
    /// </summary>
    public class UpdatedFileProperty
    {
        /// <summary>
        /// All values are stored as given, with no validation. Status drives
        /// UpdatedFilePropertyFailureOccurred in the service result.
        /// </summary>
        public UpdatedFileProperty(FileProperty fileProperty, OperationStatus status, string description, Exception exception)
        {
            FileProperty = fileProperty;
            Status = status;
            Description = description;
            Exception = exception;
        }

        /// <summary>
        /// Gets property that was updated.
        /// </summary>
        public FileProperty FileProperty { get; internal set; }

        /// <summary>
        /// Gets the status of setting/updating the property.
        /// </summary>
        public OperationStatus Status { get; internal set; }

        /// <summary>
        /// Gets description of result from setting/updating operation.
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Gets exception object if the update property operation failed.
        /// </summary>
        public Exception Exception { get; internal set; }
    }

    /// <summary>
    /// Result object for UpdateFileProperty API call.
    /// </summary>
    public class UpdateFilePropertiesResult : IResultPropertiesDictionary
    {
        #region Constructors

        /// <summary>
        /// Used by internal service code.
        /// </summary>
        /// <param name="file">
        /// Path to source file.
        /// </param>
        /// <param name="updateProvidersResults">
        /// The set of results from all optionally invoked providers.
        /// </param>
        /// <param name="ex">
        /// An exception that is not from a provider that will control the overall
        /// success of the operation.
        /// </param>
        public UpdateFilePropertiesResult(string file, IEnumerable<UpdateFilePropertiesServiceResult> updateProvidersResults, Exception ex)
        {
            // Like GetFilePropertiesResult, this constructor scans the provider results for failures.
            this.FileName = file;
            this.Success = ex == null;
            this.Exception = ex;
            this.UpdateFilePropertyProvidersResults = updateProvidersResults ??
                new List<UpdateFilePropertiesServiceResult>();
            // ProviderFailureOccurred is true when any provider result has an exception or a
            // failed property. Nothing else in this type sets it.
            this.ProviderFailureOccurred = this.UpdateFilePropertyProvidersResults.Any(
                r => r != null && (r.Exception != null || r.UpdatedFilePropertyFailureOccurred));
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the path to source file.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the method call was successful;
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Gets the exception that is not a provider exception, if any occured.
        /// Use this and the ProviderFailureOccurred to determine the overall 
        /// success or failure of the method call.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets a value indicating whether an exception occurred in one or more 
        /// property providers.
        /// </summary>
        public bool ProviderFailureOccurred { get; private set; }

        /// <summary>
        /// Gets results from the individual optionally invoked update file property
        /// providers, where applicable.
        /// </summary>
        public IEnumerable<UpdateFilePropertiesServiceResult> UpdateFilePropertyProvidersResults { get; private set; }

        /// <summary>
        /// Gets a dictionary with all unique global ResultProperties.
        /// This list is gathered from the individual property provider results.
        /// </summary>
        public IDictionary<string, ProviderPropertyResult> ResultPropertiesDictionary
        {
            get
            {
                // This is the same lazy one-time build as in GetFilePropertiesResult. The initial
                // case-insensitive instance is replaced on first read.
                if (!this.m_returnPropsDictInit)
                {
                    this.m_returnPropsDictInit = true;
                    this.m_returnPropsDict =
                        CurrencyUtil.GetResultPropertiesDictionary(
                            this.UpdateFilePropertyProvidersResults);
                }
                return this.m_returnPropsDict;
            }
        }

        /// <summary>
        /// Gets the total elapsed operation execution time when calling the API method, 
        /// which includes service and provider execution time, and time to run internal
        /// service logic.
        /// </summary>
        public TimeSpan ElapsedExecutionTime { get; internal set; }

        /// <summary>
        /// Gets the elapsed service and provider execution time only (excludes internal
        /// service logic).
        /// </summary>
        public TimeSpan ElapsedProviderServiceExecutionTime
        {
            get
            {
                // This is computed once and cached. This type has no cached-result path that
                // zeroes it.
                if (!this._elapsedProviderServiceExecutionTime.HasValue)
                {
                    this._elapsedProviderServiceExecutionTime =
                        CurrencyUtil.CalculateElapsedProviderServiceExecutionTime(
                            this.UpdateFilePropertyProvidersResults);
                }
                return this._elapsedProviderServiceExecutionTime.Value;
            }
        }

        #endregion Public Properties

        #region Internal methods

        /// <summary>
        /// Internal method for adding a return property to this result.
        /// </summary>
        /// <param name="resultProp">
        /// The global result property to add.
        /// </param>
        internal void AddResultProperty(ProviderPropertyResult resultProp)
        {
            // The check and the Add both use the property, so the lazy build runs before the
            // check and a name already present is skipped.
            if (resultProp != null &&
                !this.ResultPropertiesDictionary.ContainsKey(resultProp.Name))
            {
                this.ResultPropertiesDictionary.Add(resultProp.Name, resultProp);
            }
        }

        #endregion Internal methods

        #region Private fields

        private bool m_returnPropsDictInit;
        private TimeSpan? _elapsedProviderServiceExecutionTime;
        private Dictionary<string, ProviderPropertyResult> m_returnPropsDict =
            new Dictionary<string, ProviderPropertyResult>(
                StringComparer.InvariantCultureIgnoreCase);

        #endregion Private fields
    }

    /// <summary>
    /// Result information for each file property service.
    /// </summary>
    public class UpdateFilePropertiesServiceResult : IProviderResultProperties
    {
        #region Constructors

        /// <summary>
        /// Private constructor that takes in required parameters.
        /// </summary>
        /// <param name="file">
        /// The target file.
        /// </param>
        /// <param name="providerId">
        /// The GUID of the provider that generated this result.
        /// </param>
        /// <param name="providerName">
        /// The name of the calling provider.
        /// </param>
        /// <param name="resultProperties">
        /// The optional result properties returned by the provider.
        /// </param>
        [SuppressMessage("Microsoft.Usage",
            "CA1801:ReviewUnusedParameters", MessageId = "file")]
        private UpdateFilePropertiesServiceResult(
            SourceFile file,
            Guid providerId,
            string providerName,
            IList<ProviderPropertyResult> resultProperties)
        {
            this.Id = providerId;
            this.Name = providerName;
            // This is left null when none is passed, unlike the get-side result. Consumers of
            // ResultProperties must handle null.
            this.ResultProperties = resultProperties;
            this.UpdatedFilePropertyFailureOccurred = false;
            // This default empty list is replaced only when a non-null list is passed, so the
            // failure scan below always has something to enumerate.
            this.UpdatedFileProperties = new List<UpdatedFileProperty>();
        }

        /// <summary>
        /// Constructor that takes in required parameters.
        /// </summary>
        /// <param name="file">
        /// The target file.
        /// </param>
        /// <param name="providerId">
        /// The GUID of the provider that generated this result.
        /// </param>
        /// <param name="providerName">
        /// The name of the calling provider.
        /// </param>
        /// <param name="filePropsResults">
        /// The file properties results.
        /// </param>
        /// <param name="resultProperties">
        /// The optional result properties returned by the provider.
        /// </param>
        public UpdateFilePropertiesServiceResult(
            SourceFile file,
            Guid providerId,
            string providerName,
            IEnumerable<UpdatedFileProperty> filePropsResults,
            IList<ProviderPropertyResult> resultProperties)
            : this(file, providerId, providerName, resultProperties)
        {
            // A null filePropsResults keeps the empty default, which leaves
            // UpdatedFilePropertyFailureOccurred false.
            if (filePropsResults != null)
            {
                UpdatedFileProperties = filePropsResults;
            }

            // Determine if there is a failure in any of the results.
            foreach (var updateFileProp in this.UpdatedFileProperties)
            {
                // Only the Failed status counts. The scan stops at the first one, because a single
                // failure is enough to set the flag.
                if (updateFileProp.Status == OperationStatus.Failed)
                {
                    this.UpdatedFilePropertyFailureOccurred = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Constructor that takes in required parameters.
        /// </summary>
        /// <param name="file">
        /// The target file.
        /// </param>
        /// <param name="providerId">
        /// The GUID of the provider that generated this result.
        /// </param>
        /// <param name="providerName">
        /// The name of the calling provider.
        /// </param>
        /// <param name="ex">
        /// An exception object raised by the provider.
        /// </param>
        /// <param name="resultProperties">
        /// The optional result properties returned by the provider.
        /// </param>
        public UpdateFilePropertiesServiceResult(
            SourceFile file,
            Guid providerId,
            string providerName,
            Exception ex,
            IList<ProviderPropertyResult> resultProperties)
            : this(file, providerId, providerName, resultProperties)
        {
            // The exception path leaves UpdatedFileProperties empty and the failure flag false. A
            // provider exception is reported only through Exception.
            this.Exception = ex;
        }

        #endregion Constructors

        #region Interface Properties

        /// <summary>
        /// Gets the GUID of the provider that generated this result.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the name of the calling provider if registered.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets an exception object that may have been raised by the provider.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets the collection of properties (status and description) 
        /// that were process by the native provider.
        /// </summary>
        public IEnumerable<UpdatedFileProperty> UpdatedFileProperties { get; private set; }

        /// <summary>
        /// Gets a value indicating whether a failure occurred updating a 
        /// custom document property.
        /// </summary>
        public bool UpdatedFilePropertyFailureOccurred { get; private set; }

        /// <summary>
        /// Gets the optional list of result properties that may be returned by the
        /// providing native provider.  May be null.
        /// </summary>
        public IList<ProviderPropertyResult> ResultProperties { get; private set; }

        /// <summary>
        /// Gets or sets the elapsed service and provider execution time only (excludes internal
        /// service logic), may be null if not set as in the case of results from a
        /// cached result.
        /// </summary>
        public TimeSpan? ElapsedTime { get; set; }

        #endregion Interface Methods

        #region Internal Methods

        /// <summary>
        /// Converts an add-in update result into the core type. A provider exception takes
        /// precedence and drops any per-property results.
        /// </summary>
        internal static UpdateFilePropertiesServiceResult Convert(     
            SourceFile file,
            Guid providerId,
            string providerName,
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult mafUpdateFilePropsRes)
        {
            UpdateFilePropertiesServiceResult returnUpdateFilePropertiesResult = null;
            // Result properties are converted up front so the exception path still carries them.
            var propProviderPropResults = ProviderPropertyResult.Convert(mafUpdateFilePropsRes.ProviderPropertyResults);
            //If there is an exception, return it instead of properties because there were no properties.
            if (mafUpdateFilePropsRes.Exception != null)
            {
                returnUpdateFilePropertiesResult = new UpdateFilePropertiesServiceResult(
                    file, providerId, providerName,
                    mafUpdateFilePropsRes.Exception, propProviderPropResults);
            }
            else
            {  //No exceptions, process all FileProperties
                var convertedUpdateFileProps = new List<UpdatedFileProperty>();
                if (mafUpdateFilePropsRes.UpdatedFileProperties != null)
                {
                    foreach (var mafUpdateFileProp in mafUpdateFilePropsRes.UpdatedFileProperties)
                    {
                        // Each entry keeps the add-in's status, description and exception. Only
                        // the property itself is converted.
                        convertedUpdateFileProps.Add(
                            new UpdatedFileProperty(FileProperty.Convert(
                                    mafUpdateFileProp.Property),
                                (OperationStatus)mafUpdateFileProp.Status,
                                mafUpdateFileProp.Description, 
                                mafUpdateFileProp.Exception));
                    }
                }
                returnUpdateFilePropertiesResult =
                    new UpdateFilePropertiesServiceResult(file, providerId, providerName,
                        convertedUpdateFileProps, propProviderPropResults); ;
            }

            return returnUpdateFilePropertiesResult;
        }

        /// <summary>
        /// Delegates to CurrencyUtil, which receives ResultProperties even when it is null on this
        /// type.
        /// </summary>
        public void AddGlobalReturnPropertiesToDictionary(
            IDictionary<string, string> propertiesDictionary)
        {
            CurrencyUtil.AddGlobalReturnPropertiesToDictionary(this.ResultProperties, propertiesDictionary);
        }

        #endregion Internal Methods
    }

    #endregion Return Objects

}
