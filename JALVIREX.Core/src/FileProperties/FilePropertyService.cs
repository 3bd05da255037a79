/*
 * Sends file-property requests for a single file to the add-in providers configured for it, using
 * a shared CoreOperationManager to find configurations, run provider callbacks and retry calls.
 * Reading and updating try the enabled configurations in order and stop at the first provider that
 * reports a processed status other than NA; results from unsuitable providers are logged and
 * dropped. The definition methods instead ask every enabled configuration and keep one result per
 * configuration. When no configuration is enabled, they fall back to entries for the disabled
 * ones. Every method except UpdateSupported catches failures into its result object and logs
 * post-operation errors in a finally block.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
using JALVIREX.Common.Utils;
using JALVIREX.Core.Common;
using JALVIREX.Core.Configuration.Currencies;
using JALVIREX.Core.Internal;
using JALVIREX.Core.OperationProperties;
using JALVIREX.Core.Utils;
using JALVIREX.Logger;
using JALVIREX.SDK.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using HostFileProperties = JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
using ProviderPropertyResult = JALVIREX.Core.OperationProperties.ProviderPropertyResult;
using SourceFile = JALVIREX.Core.Utils.SourceFile;

namespace JALVIREX.Core.FileProperties
{
    /// <summary>
    /// Stateless apart from the manager, so each call builds its own working dictionaries,
    /// stopwatches and result lists.
    /// </summary>
    internal class FilePropertyService : IFilePropertyService
    {
        /// <summary>
        /// The manager passed in is used for every configuration lookup, property lookup and
        /// provider invocation in this class.
        /// </summary>
        internal FilePropertyService(CoreOperationManager coreOpsMngr)
        {
            CoreOperationsManager = coreOpsMngr;
        }
        /// <summary>
        /// Shared by all methods; it is set only by the constructor.
        /// </summary>
        private CoreOperationManager CoreOperationsManager { get; set; }

        /// <summary>
        /// Returns the properties from the first provider that handles the file, and adds a result
        /// property saying whether the file changed during the call when that check is enabled.
        /// </summary>
        public GetFilePropertiesResult GetFileProperties(string file, IDictionary<string, string> providerProperties)
        {
            List<GetFilePropertiesServiceResult> getResults = new List<GetFilePropertiesServiceResult>();
            Exception exception = null;
            ProviderPropertyResult resultProperty = null;
            var watch = new System.Diagnostics.Stopwatch();
            using (new StopwatchStartAndStop(watch))
            {
                // The copy is case-insensitive, so "Key" and "key" match, and the caller's
                // dictionary is never written to. Input keys that differ only by case make this
                // constructor throw, and because that happens before the try, the exception leaves
                // the method.
                Dictionary<string, string> clonedInputProps = (providerProperties == null) ? new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase) :
                                                              new Dictionary<string, string>(providerProperties, StringComparer.InvariantCultureIgnoreCase);
                try
                {
                    // This value decides whether the file-changed check runs. Its Property is used
                    // again after the loop to name the result property.
                    var providerPropVal = CoreOperationsManager.GetProviderPropertyValue("Operation.FileEdited.Check", clonedInputProps, true);

                    // The check is disposed at the end of the using block, before ExecuteCheck and
                    // FileChanged are read below.
                    FileChangedCheck fileChangedCheck = new FileChangedCheck(file, providerPropVal.GetValueAsBool());
                    using (fileChangedCheck)
                    {
                        SourceFile sourceFile = SourceFile.Create(file, true, true);
                        IEnumerable<FileServiceConfiguration> configs, disabledCfgs;
                        // Only the enabled configurations are iterated here; the disabled ones are
                        // not used by this method.
                        CoreOperationsManager.GetFileServiceConfigurations<HostFileProperties.IFilePropertyServiceConfiguration>(sourceFile, out configs, out disabledCfgs);

                        // This local is captured by the callback and written inside it. It is
                        // still NA after an iteration when the provider returned NA, or when the
                        // provider call threw before its status was read.
                        var processedStatus = ProcessedStatus.NA;
                        foreach (FileServiceConfiguration cfg in configs)
                        {
                            var propertyServiceCfg = cfg as FilePropertyServiceConfiguration;
                            CoreOperationsManager.ExecuteProviderServiceMethod<HostFileProperties.IFilePropertyService>(sourceFile, propertyServiceCfg.Id,
                                        fileOperationProvider =>
                                        {
                                            // This is evaluated separately for each provider. When
                                            // it is false, the using statement gets null, which C#
                                            // accepts and simply skips disposing.
                                            var prepareFilesForRead = CoreOperationsManager.GetProviderPropertyValue("Operation.PrepareFilesForRead", clonedInputProps, false);
                                            using (prepareFilesForRead.GetValueAsBool() ? FileReadonlySetter.CreatePrepareFileForReadFileReadonlyRemover(file, false, false, true) : null)
                                            {
                                                GetFilePropertiesServiceResult filePropResult = null;
                                                // This stopwatch times only this provider's call.
                                                // Its elapsed value is stored on both the success
                                                // path and the catch path.
                                                var serviceWatch = new System.Diagnostics.Stopwatch();
                                                try
                                                {
                                                    HostFileProperties.GetFilePropertiesResult providerFilePropResults = default(HostFileProperties.GetFilePropertiesResult);
                                                    using (new StopwatchStartAndStop(serviceWatch))
                                                    {
                                                        // The cloned properties are passed both to the retry
                                                        // logic and to the provider. As a result, values
                                                        // added by an earlier provider in the loop reach
                                                        // this one.
                                                        providerFilePropResults = CoreOperationsManager.RetryableServiceCall<HostFileProperties.GetFilePropertiesResult, HostFileProperties.IFilePropertyService>(fileOperationProvider, clonedInputProps,
                                                                                             iFilePropService => (iFilePropService.GetFileProperties(sourceFile.MAFSourceFile(), clonedInputProps)),
                                                                                             "GetFileProperties failed.");
                                                    }
                                                    // The status is taken before conversion. A provider
                                                    // that reports a non-NA status therefore still ends
                                                    // the search even if the conversion below throws.
                                                    processedStatus = providerFilePropResults.ProcessedStatus;
                                                    filePropResult = GetFilePropertiesServiceResult.ProcessResultAndConvertToCore(sourceFile, propertyServiceCfg.Id,
                                                                                                   propertyServiceCfg.Name, providerFilePropResults);
                                                    // Global return properties are written back into the
                                                    // shared copy. A provider that returns NA can still
                                                    // pass values on to the next provider tried.
                                                    filePropResult.AddGlobalReturnPropertiesToDictionary(clonedInputProps);
                                                }
                                                catch (Exception filePropex)
                                                {
                                                    // A failed call leaves processedStatus at NA, so
                                                    // this error result is logged and discarded below
                                                    // unless a later step breaks the loop.
                                                    filePropResult = new GetFilePropertiesServiceResult(sourceFile, propertyServiceCfg.Id, propertyServiceCfg.Name, filePropex, null);
                                                }
                                                filePropResult.ElapsedTime = new TimeSpan?(serviceWatch.Elapsed);
                                                getResults.Add(filePropResult);
                                            }
                                        }
                                    );
                            // Stops at the first handling provider. For example, if A returns NA
                            // and B returns a processed status, A's result is logged and cleared,
                            // B's result is kept, and any provider C is never called.
                            if (processedStatus != ProcessedStatus.NA)
                                break;

                            JalvirexRollingLog.Instance.LogInformation(string.Format("Provider {0} is not suitable ", cfg.ParentFileOperationProviderCfg.DisplayName));
                            // The list holds at most the one result from this iteration, because
                            // it is cleared at the end of every pass. Index 0 is therefore that
                            // provider's result.
                            if (getResults.Any() && getResults[0].Exception != null)
                            {
                                JalvirexRollingLog.Instance.LogInformation(string.Format("Operation return exception: \n {0}",  getResults[0].Exception));
                            }
                            // Clearing the list means an empty list after the loop signals that no
                            // provider handled the file.
                            getResults.Clear();
                        }
                    }

                    // The value is FileChanged as text, that is "True" or "False", under the name
                    // and global flag from the check property.
                    if (fileChangedCheck.ExecuteCheck)
                    {
                        resultProperty = new ProviderPropertyResult(providerPropVal.Property.PropertyResult.Name, fileChangedCheck.FileChanged.ToString(), providerPropVal.Property.PropertyResult.IsGlobal);
                    }
                }
                catch (Exception ex)
                {
                    // Results collected before the failure are kept and returned together with
                    // this exception.
                    exception = ex;
                }
                finally
                {
                    // This runs on every path, including after an exception, so post-operation
                    // errors are always logged.
                    new PostFileOpConditionChecker(file, "GetFileProperties").LogAllErrors();
                }
            }
            GetFilePropertiesResult retResult;
            // This branch covers both an empty configuration list and the case where every
            // provider returned NA. Both are reported as NoAvailableProviderException.
            if ((exception == null) && !getResults.Any())
            {
                retResult = new GetFilePropertiesResult(file, getResults, new NoAvailableProviderException());
            }
            else
            {
                retResult = new GetFilePropertiesResult(file, getResults, exception);
            }
            // resultProperty is still null when the check did not run or when an exception came
            // before it.
            retResult.AddResultProperty(resultProperty);
            // This time covers the whole operation from the copy of the properties to the end of
            // the finally block.
            retResult.ElapsedExecutionTime = watch.Elapsed;
            return retResult;
        }

        /// <summary>
        /// Lists the enabled configurations whose provider reports SupportsUpdate as true. There is
        /// no try/catch here, so failures in lookup or provider calls reach the caller.
        /// </summary>
        public IEnumerable<FilePropertiesCfg> UpdateSupported(string file)
        {
            // These flags differ from the true, true used by the other methods in this class.
            SourceFile sourceFile = SourceFile.Create(file, false, false);

            List<FilePropertiesCfg> returnOperationProviderCfgs = new List<FilePropertiesCfg>();
            IEnumerable<FileServiceConfiguration> configs, disabledCfgs;
            CoreOperationsManager.GetFileServiceConfigurations<HostFileProperties.IFilePropertyServiceConfiguration>(sourceFile, out configs, out disabledCfgs);
            foreach (var cfg in configs)
            {
                var propertyServiceCfg = cfg as FilePropertyServiceConfiguration;
                CoreOperationsManager.ExecuteProviderServiceMethod<HostFileProperties.IFilePropertyService>(sourceFile, propertyServiceCfg.Id,
                    (fileOperationProvider) =>
                    {
                        // No input properties are available in this method, so null is passed to
                        // the retry logic.
                        bool updateSupport = CoreOperationsManager.RetryableServiceCall<bool, HostFileProperties.IFilePropertyService>(fileOperationProvider, null,
                            iFilePropService => (iFilePropService.SupportsUpdate), "UpdateProviderPropertySupport failed.");
                        if (updateSupport)
                        {
                            // Each accepted configuration is converted with the manager's
                            // GetCustomConfiguration passed as a method group.
                            returnOperationProviderCfgs.Add(propertyServiceCfg.Convert(CoreOperationsManager.GetCustomConfiguration));
                        }
                    }
                );
            }
            return returnOperationProviderCfgs;
        }

        /// <summary>
        /// Writes the given properties through the first provider that handles the file, using the
        /// same provider search, logging and result rules as GetFileProperties.
        /// </summary>
        public UpdateFilePropertiesResult UpdateFileProperties(string file, FilePropertyIn[] fileProperties, IDictionary<string, string> properties)
        {
            // A null or empty property array returns straight away with no provider call, no
            // timing and no post-operation check.
            if ((fileProperties == null) || (fileProperties.Length < 1))
            {
                return new UpdateFilePropertiesResult(file, null, null);
            }
            List<UpdateFilePropertiesServiceResult> updateProvidersResults = new List<UpdateFilePropertiesServiceResult>();
            Exception exception = null;
            ProviderPropertyResult resultProperty = null;
            var watch = new System.Diagnostics.Stopwatch();
            using (new StopwatchStartAndStop(watch))
            {
                Dictionary<string, string> clonedInputProps = (properties == null) ? new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase) :
                                                              new Dictionary<string, string>(properties, StringComparer.InvariantCultureIgnoreCase);
                try
                {
                    SourceFile sourceFile = SourceFile.Create(file, true, true);
                    // Unlike the read path, this flag is read once, before the loop, and the same
                    // value is used for every provider.
                    ProviderPropertyValue providerPropVal = CoreOperationsManager.GetProviderPropertyValue("Operation.PrepareFilesForWrite", clonedInputProps, false);
                    bool isPrepareFileForWrite = providerPropVal.GetValueAsBool();
                    if (!isPrepareFileForWrite)
                    {
                        // When the file is not prepared for writing, a read-only file is rejected
                        // before any provider runs. Returning from inside the try still runs the
                        // finally block, but this result gets no elapsed time and no file-changed
                        // property.
                        if (sourceFile.IsReadOnly)
                        {
                            return new UpdateFilePropertiesResult(file, null, new Exception(string.Format(Resource.ReadOnlyFileEx, file)));
                        }
                    }
                    // providerPropVal is reassigned here, so the file-changed result property
                    // below takes its name from this check property and not from
                    // PrepareFilesForWrite.
                    providerPropVal = CoreOperationsManager.GetProviderPropertyValue("Operation.FileEdited.Check", clonedInputProps, true);
                    
                    FileChangedCheck fileChangedCheck = new FileChangedCheck(file, providerPropVal.GetValueAsBool());
                    using (fileChangedCheck)
                    {
                        // The properties are converted to the host form once. Each provider then
                        // gets a new array from ToArray, so changes one provider makes to its
                        // array do not reach the next provider.
                        List<HostFileProperties.FilePropertyIn> updateProps = FilePropertyIn.MAFList(fileProperties) as List<HostFileProperties.FilePropertyIn>;
                        IEnumerable<FileServiceConfiguration> configs, disabledCfgs;
                        CoreOperationsManager.GetFileServiceConfigurations<HostFileProperties.IFilePropertyServiceConfiguration>(sourceFile, out configs, out disabledCfgs);

                        var processedStatus = ProcessedStatus.NA;
                        // The configuration is used through the base type here, needing only its
                        // Id, Name and parent provider.
                        foreach (FileServiceConfiguration propertyServiceCfg in configs)
                        {
                            CoreOperationsManager.ExecuteProviderServiceMethod<HostFileProperties.IFilePropertyService>(sourceFile, propertyServiceCfg.Id,
                                  (fileOperationProvider) =>
                                  {
                                      // When preparation is on, the read-only state is changed
                                      // around each provider call; otherwise the using statement
                                      // gets null.
                                      using (isPrepareFileForWrite ?
                                        FileReadonlySetter.CreatePrepareFileForWriteFileReadonlyRemover(file, false, false, true) : null)
                                      {
                                          UpdateFilePropertiesServiceResult updateResult = null;
                                          var serviceWatch = new System.Diagnostics.Stopwatch();
                                          try
                                          {
                                              HostFileProperties.UpdateFilePropertiesResult updProviderResult = default(HostFileProperties.UpdateFilePropertiesResult);
                                              using (new StopwatchStartAndStop(serviceWatch))
                                              {
                                                  HostFileProperties.FilePropertyIn[] updatePropsIn = updateProps.ToArray();
                                                  updProviderResult = CoreOperationsManager.RetryableServiceCall<HostFileProperties.UpdateFilePropertiesResult, HostFileProperties.IFilePropertyService>(fileOperationProvider, clonedInputProps,
                                                                            iFilePropService => (iFilePropService.UpdateFileProperties(sourceFile.MAFSourceFile(), updatePropsIn, clonedInputProps)),
                                                                            "UpdateFileProperties failed.");
                                              }
                                              // As on the read path, the status is stored before
                                              // conversion, so a conversion failure still stops
                                              // the search.
                                              processedStatus = updProviderResult.ProcessedStatus;
                                              updateResult = UpdateFilePropertiesServiceResult.Convert(sourceFile, propertyServiceCfg.Id,
                                                                          propertyServiceCfg.Name, updProviderResult);
                                              updateResult.AddGlobalReturnPropertiesToDictionary(clonedInputProps);
                                          }
                                          catch (Exception updater)
                                          {
                                              // The error result keeps the provider's id and name,
                                              // so the log lines below can identify which provider
                                              // failed.
                                              updateResult = new UpdateFilePropertiesServiceResult(sourceFile, propertyServiceCfg.Id,
                                                                       propertyServiceCfg.Name, updater, null);
                                          }
                                          updateResult.ElapsedTime = new TimeSpan?(serviceWatch.Elapsed);
                                          updateProvidersResults.Add(updateResult);
                                      }
                                  }
                               );
                            // The first provider with a non-NA status ends the search, and its
                            // result is the only one kept.
                            if (processedStatus != ProcessedStatus.NA)
                                break;

                            JalvirexRollingLog.Instance.LogInformation(string.Format("Provider {0} is not suitable ", propertyServiceCfg.ParentFileOperationProviderCfg.DisplayName));
                            if (updateProvidersResults.Any() && updateProvidersResults[0].Exception != null)
                            {
                                JalvirexRollingLog.Instance.LogInformation(string.Format("Operation return exception: \n {0}", updateProvidersResults[0].Exception));
                            }
                            // Only the deciding provider's result is kept. If the list ends up
                            // empty with no exception, NoAvailableProviderException is reported.
                            updateProvidersResults.Clear();
                        }
                    }
                    if (fileChangedCheck.ExecuteCheck)
                    {
                        // FileChanged is read only after the using block has disposed the check.
                        resultProperty = new ProviderPropertyResult(providerPropVal.Property.PropertyResult.Name, fileChangedCheck.FileChanged.ToString(), providerPropVal.Property.PropertyResult.IsGlobal);
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    // This runs even after the read-only early return and after exceptions.
                    new PostFileOpConditionChecker(file, "UpdateFileProperties").LogAllErrors();
                }
            }

            UpdateFilePropertiesResult retResult;
            // Same rule as the read path: no exception and no results means no provider handled
            // the update.
            if ((exception == null) && !updateProvidersResults.Any())
            {
                retResult = new UpdateFilePropertiesResult(file, updateProvidersResults, new NoAvailableProviderException());
            }
            else
            {
                retResult = new UpdateFilePropertiesResult(file, updateProvidersResults, exception);
            }
            retResult.AddResultProperty(resultProperty);
            retResult.ElapsedExecutionTime = watch.Elapsed;
            return retResult;
        }

        /// <summary>
        /// Asks every enabled configuration for the definition, with no early stop. It returns one
        /// result per configuration, each holding either the converted definition or the exception
        /// for that provider.
        /// </summary>
        public FilePropertyDefinitionResult GetFilePropertyDefinition(string file, string propId, string propSetId, DataTypeEnum dataType)
        {
            var defList = new List<FilePropertyDefinitionServiceResult>();
            Exception exception = null;
            try
            {
                var sourceFile = SourceFile.Create(file, true, true);
                IEnumerable<FileServiceConfiguration> configs, disabledCfgs;
                // Disabled configurations are used only when no enabled configuration exists.
                CoreOperationsManager.GetFileServiceConfigurations<HostFileProperties.IFilePropertyServiceConfiguration>(sourceFile, out configs, out disabledCfgs);

                foreach (var cfg in configs)
                {
                    var propertyServiceCfg = cfg as FilePropertyServiceConfiguration;
                    FilePropertyDefinitionServiceResult result = null;
                    try
                    {
                        // This stays at its default value if the callback does not run, and is
                        // converted below either way.
                        HostFileProperties.FilePropertyDefinitionResult mafRes = default(HostFileProperties.FilePropertyDefinitionResult);
                        CoreOperationsManager.ExecuteProviderServiceMethod<HostFileProperties.IFilePropertyService>(sourceFile, propertyServiceCfg.Id,
                           fileOperationProvider =>
                           {
                               // The enum is converted by numeric value between the core and host
                               // types, so both must use the same underlying values.
                               mafRes = CoreOperationsManager.RetryableServiceCall<HostFileProperties.FilePropertyDefinitionResult, HostFileProperties.IFilePropertyService>(fileOperationProvider, null,
                                                                 iFilePropService => (iFilePropService.GetFilePropertyDefinition(propId, propSetId, (HostFileProperties.DataTypeEnum)dataType)),
                                                                                "GetFilePropertyDefinition failed.");
                           }
                        );
                        // A failure reported by the provider is carried in mafRes.Exception and
                        // kept next to the converted definition.
                        result = new FilePropertyDefinitionServiceResult(propertyServiceCfg.Id, propertyServiceCfg.Name,
                                                                         FileProperty.Convert(mafRes.FilePropertyDefinition), mafRes.Exception);
                    }
                    catch (Exception ex1)
                    {
                        // A thrown failure affects only this configuration's entry, and the loop
                        // continues with the next configuration.
                        result = new FilePropertyDefinitionServiceResult(propertyServiceCfg.Id, propertyServiceCfg.Name, null, ex1);
                    }
                    defList.Add(result);
                }
                // For example, with no enabled and two disabled configurations, the result holds
                // two entries, each with SupportCfgDisabledException. If both lists are empty, the
                // result is an empty list with no exception.
                if (!configs.Any())
                {
                    defList.AddRange(disabledCfgs.Select(disabledCfg => new FilePropertyDefinitionServiceResult(disabledCfg.Id, disabledCfg.Name,
                                                                                                     null, new SupportCfgDisabledException())));
                }
            }
            catch (Exception ex2)
            {
                // Only failures outside the per-configuration try end up here, such as creating
                // the source file or looking up configurations.
                exception = ex2;
            }
            finally
            {
                new PostFileOpConditionChecker(file, "GetFilePropertyDefinition").LogAllErrors();
            }
            // No elapsed time is measured for definition lookups.
            return new FilePropertyDefinitionResult(defList, exception);
        }

        /// <summary>
        /// Sends the creation request to every enabled configuration's provider. When more than one
        /// is enabled, each of them is asked to create the definition.
        /// </summary>
        public FilePropertyDefinitionResult CreateCustomPropertyDefinition(string file, string displayName, DataTypeEnum dataType)
        {
            var defList = new List<FilePropertyDefinitionServiceResult>();
            Exception exception = null;
            try
            {
                var sourceFile = SourceFile.Create(file, true, true);
                IEnumerable<FileServiceConfiguration> configs, disabledCfgs;
                CoreOperationsManager.GetFileServiceConfigurations<HostFileProperties.IFilePropertyServiceConfiguration>(sourceFile, out configs, out disabledCfgs);

                foreach (var cfg in configs)
                {
                    var propertyServiceCfg = cfg as FilePropertyServiceConfiguration;
                    FilePropertyDefinitionServiceResult result = null;
                    try
                    {
                        HostFileProperties.FilePropertyDefinitionResult mafRes = default(HostFileProperties.FilePropertyDefinitionResult);
                        CoreOperationsManager.ExecuteProviderServiceMethod<HostFileProperties.IFilePropertyService>(sourceFile, propertyServiceCfg.Id,
                           fileOperationProvider =>
                           {
                               mafRes = CoreOperationsManager.RetryableServiceCall<HostFileProperties.FilePropertyDefinitionResult, HostFileProperties.IFilePropertyService>(fileOperationProvider, null,
                                                                 iFilePropService => (iFilePropService.CreateCustomPropertyDefinition(displayName, (HostFileProperties.DataTypeEnum)dataType)),
                                                                               "CreateCustomPropertyDefinition failed.");
                           }
                        );
                        result = new FilePropertyDefinitionServiceResult(propertyServiceCfg.Id, propertyServiceCfg.Name,
                                                                         FileProperty.Convert(mafRes.FilePropertyDefinition), mafRes.Exception);
                    }
                    catch (Exception ex1)
                    {
                        // One failing provider yields an error entry for it, and the remaining
                        // providers are still asked.
                        result = new FilePropertyDefinitionServiceResult(propertyServiceCfg.Id, propertyServiceCfg.Name, null, ex1);
                    }
                    defList.Add(result);
                }
                // Same fallback as the lookup method: disabled entries appear only when no
                // configuration is enabled.
                if (!configs.Any())
                {
                    defList.AddRange(disabledCfgs.Select(disabledCfg => new FilePropertyDefinitionServiceResult(disabledCfg.Id, disabledCfg.Name,
                                                                                                     null, new SupportCfgDisabledException())));
                }
            }
            catch (Exception ex2)
            {
                exception = ex2;
            }
            finally
            {
                new PostFileOpConditionChecker(file, "CreateCustomPropertyDefinition").LogAllErrors();
            }
            // Per-provider outcomes are in the list. The separate exception is set only when the
            // setup before the loop failed.
            return new FilePropertyDefinitionResult(defList, exception);
        }
    }
}
