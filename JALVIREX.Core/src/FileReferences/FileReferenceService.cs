/*
 * Collects a file's references from each configured reference provider, writes reference updates
 * through those providers, and can walk referenced files breadth-first. The single-file
 * GetReferences checks GetReferencesCacheManager first. On a miss it runs each configuration
 * returned by GetFileServiceConfigurations inside a FileChangedCheck scope, records one service
 * result per provider run, composes the combined references, and caches only a fully successful
 * answer. The task-based overload repeats that call for each file it reaches. UpdateReferences
 * follows the same per-provider shape, but it filters the input references by provider id and
 * rejects read-only files unless prepare-for-write is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALVIREX.Core.Caching;
using JALVIREX.Core.Common;
using JALVIREX.Core.Configuration.Currencies;
using JALVIREX.Core.Internal;
using JALVIREX.Core.OperationProperties;
using JALVIREX.Core.Utils;
using JALVIREX.Logger;
using HostReferences = JALVIREX.AddInFramework.FileOperationProviders.HostViews.References;

namespace JALVIREX.Core.FileReferences
{
    /// <summary>
    /// The core's reference service: asks every enabled provider that supports a file's extension
    /// for the file's references (through the reference cache), updates references, and follows
    /// references down through the files they point to.
    /// </summary>
    internal class FileReferenceService : IFileReferenceService
    {
        /// <summary>
        /// The manager is kept for the life of the service and supplies the configurations,
        /// provider execution, retries and operation property values used by every method.
        /// </summary>
        internal FileReferenceService(CoreOperationManager coreOpsMngr)
        {
            CoreOperationsManager = coreOpsMngr;
        }

        private CoreOperationManager CoreOperationsManager { get; set; }

        /// <summary>
        /// Returns the cached result when there is one; otherwise it calls each configured
        /// provider. An exception from a provider call is captured in that provider's result, while
        /// an exception outside the provider calls becomes the request exception. A run with no
        /// provider results and no exception is reported as a failure with
        /// NoAvailableProviderException.
        /// </summary>
        public GetReferencesResult GetReferences(string file, IDictionary<string, string> properties)
        {
            var results = new List<GetReferencesServiceResult>();
            Exception exception = null;
            ProviderPropertyResult resultProperty = null;
            var watch = new System.Diagnostics.Stopwatch();
            using (new StopwatchStartAndStop(watch))
            {
                // Copies the input into a case-insensitive dictionary, so keys match whatever
                // their casing. Global return properties added after each provider then go into
                // this copy, not into the caller's dictionary.
                var clonedInputProps = properties == null
                    ? new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
                    : new Dictionary<string, string>(properties, StringComparer.InvariantCultureIgnoreCase);
                try
                {
                    var cacheMessage = string.Empty;
                    // A hit is returned as it is, skipping the provider calls, the file-changed
                    // check and composition. The finally block below still runs its post-operation
                    // check because the return leaves the try block.
                    var cached = GetReferencesCacheManager.GetItem(file, clonedInputProps, ref cacheMessage);
                    if (cached != null)
                    {
                        return cached;
                    }

                    var providerPropVal = CoreOperationsManager.GetProviderPropertyValue(Names.OperationFileEditedCheck, clonedInputProps, true);
                    var fileChangedCheck = new FileChangedCheck(file, providerPropVal.GetValueAsBool());
                    // The using block ends after every provider has run, so ExecuteCheck and
                    // FileChanged are read below only after the check object has been disposed.
                    using (fileChangedCheck)
                    {
                        var sourceFile = SourceFile.Create(file, true, true);
                        CoreOperationsManager.GetFileServiceConfigurations<HostReferences.IFileReferenceServiceConfiguration>(sourceFile, out var configs, out var disabledCfgs);
                        foreach (var cfg in configs)
                        {
                            // Each invocation of the lambda adds exactly one service result,
                            // either converted from the provider's answer or carrying the caught
                            // provider exception. A failing provider call therefore leaves a
                            // failure entry instead of ending the request.
                            CoreOperationsManager.ExecuteProviderServiceMethod<HostReferences.IFileReferenceService>(sourceFile, cfg.Id, fileOperationProvider =>
                            {
                                var prepareFilesForRead = CoreOperationsManager.GetProviderPropertyValue(Names.OperationPrepareFilesForRead, clonedInputProps, false);
                                // When prepare-for-read is set, a remover is created around the
                                // provider call and disposed after it. Otherwise the using
                                // statement receives null, which C# allows and simply skips on
                                // disposal.
                                using (prepareFilesForRead.GetValueAsBool() ? FileReadonlySetter.CreatePrepareFileForReadFileReadonlyRemover(file, false, false, true) : null)
                                {
                                    GetReferencesServiceResult serviceResult;
                                    var serviceWatch = new System.Diagnostics.Stopwatch();
                                    try
                                    {
                                        HostReferences.GetReferencesResult providerResult;
                                        using (new StopwatchStartAndStop(serviceWatch))
                                        {
                                            // The same cloned dictionary is given to the retry
                                            // helper and to the provider. Because
                                            // AddGlobalReturnPropertiesToDictionary then writes
                                            // into that dictionary, later providers receive
                                            // whatever earlier providers added.
                                            providerResult = CoreOperationsManager.RetryableServiceCall<HostReferences.GetReferencesResult, HostReferences.IFileReferenceService>(fileOperationProvider, clonedInputProps,
                                                service => service.GetReferences(sourceFile.MAFSourceFile(), clonedInputProps), "GetReferences failed.");
                                        }
                                        serviceResult = GetReferencesServiceResult.Convert(cfg.Id, cfg.Name, providerResult);
                                        serviceResult.AddGlobalReturnPropertiesToDictionary(clonedInputProps);
                                    }
                                    catch (Exception providerEx)
                                    {
                                        serviceResult = new GetReferencesServiceResult(cfg.Id, cfg.Name, null, null, providerEx);
                                    }
                                    // Set for failures too. It covers only the retryable call, not
                                    // the conversion of its result.
                                    serviceResult.ElapsedTime = serviceWatch.Elapsed;
                                    results.Add(serviceResult);
                                }
                            });
                        }
                    }

                    // Added only when the check was executed. Its name and global flag come from
                    // the operation property definition, and its value is the FileChanged flag as
                    // text, "True" or "False".
                    if (fileChangedCheck.ExecuteCheck)
                    {
                        resultProperty = new ProviderPropertyResult(providerPropVal.Property.PropertyResult.Name, fileChangedCheck.FileChanged.ToString(), providerPropVal.Property.PropertyResult.IsGlobal);
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    // Runs on success, on failure and on a cache hit alike.
                    new PostFileOpConditionChecker(file, "GetReferences").LogAllErrors();
                }
            }

            // For example, a file with no configured provider gives no results and no exception,
            // so the result carries NoAvailableProviderException and Success is false.
            var result = new GetReferencesResult(file, results, (exception == null && !results.Any()) ? new NoAvailableProviderException() : exception);
            result.AddResultProperty(resultProperty);
            result.ComposedFileReferences = ReferenceComposer.Compose(result.FileReferences);
            result.ElapsedExecutionTime = watch.Elapsed;
            // Only results with neither a request exception nor a provider exception are cached;
            // they are stored with the caller's properties argument.
            if (result.Success && !result.ProviderFailureOccurred)
            {
                var cacheMessage = string.Empty;
                GetReferencesCacheManager.SetItem(file, properties, result, ref cacheMessage);
            }
            return result;
        }

        /// <summary>
        /// Walks files breadth-first from the given file and queries each distinct file once. The
        /// map uses a case-insensitive comparer, so paths that differ only in case count as one
        /// file. With goDeep false only the starting file is queried. Cancellation is checked
        /// before each file, so a lookup already running is not interrupted.
        /// </summary>
        public Task<GetReferencesResults> GetReferences(string file, IDictionary<string, string> properties, CancellationToken token, bool goDeep = false)
        {
            return Task.Run(() =>
            {
                var watch = System.Diagnostics.Stopwatch.StartNew();
                var results = new GetReferencesResults(file);
                var pending = new Queue<string>();
                pending.Enqueue(file);
                while (pending.Count > 0)
                {
                    token.ThrowIfCancellationRequested();
                    var current = pending.Dequeue();
                    // Needed because a file can be queued twice before it is processed. For
                    // example, A refers to B and C, and B also refers to C: C is queued from A and
                    // again from B, and the second dequeue is skipped here.
                    if (results.GetFileReferencesMap.ContainsKey(current))
                    {
                        continue;
                    }

                    // Reuses the single-file lookup, so the cache and per-provider handling apply,
                    // and the same properties are passed for every file.
                    var result = GetReferences(current, properties);
                    results.GetFileReferencesMap[current] = result;
                    // A failed file keeps its entry in the map and is also listed as a failure;
                    // when goDeep is set, its references are still followed.
                    if (!result.Success || result.ProviderFailureOccurred)
                    {
                        results.FailuresMap.Add(current);
                    }

                    if (goDeep)
                    {
                        foreach (var reference in result.FileReferences)
                        {
                            // Only references with a non-empty path that exists on disk at this
                            // moment are followed; missing targets are never queued and get no
                            // entry.
                            if (!string.IsNullOrEmpty(reference.FullPath) && File.Exists(reference.FullPath) && !results.GetFileReferencesMap.ContainsKey(reference.FullPath))
                            {
                                pending.Enqueue(reference.FullPath);
                            }
                        }
                    }
                }
                results.ElapsedExecutionTime = watch.Elapsed;
                return results;
            }, token);
        }

        /// <summary>
        /// Returns the configurations whose provider reports SupportsUpdate as true. The source
        /// file is created with both flags false here, unlike the read and update paths. An
        /// exception from the support query is not caught and reaches the caller.
        /// </summary>
        public IEnumerable<ReferencesCfg> UpdateSupported(string file)
        {
            var sourceFile = SourceFile.Create(file, false, false);
            var supported = new List<ReferencesCfg>();
            CoreOperationsManager.GetFileServiceConfigurations<HostReferences.IFileReferenceServiceConfiguration>(sourceFile, out var configs, out var disabledCfgs);
            foreach (var cfg in configs)
            {
                var referenceServiceCfg = cfg as FileReferenceServiceConfiguration;
                CoreOperationsManager.ExecuteProviderServiceMethod<HostReferences.IFileReferenceService>(sourceFile, cfg.Id, fileOperationProvider =>
                {
                    var updateSupport = CoreOperationsManager.RetryableServiceCall<bool, HostReferences.IFileReferenceService>(fileOperationProvider, null,
                        service => service.SupportsUpdate, "UpdateReferenceSupport failed.");
                    if (updateSupport)
                    {
                        supported.Add(referenceServiceCfg.Convert());
                    }
                });
            }
            return supported;
        }

        /// <summary>
        /// With null or empty references no provider is called, and the result has no provider
        /// results and no exception, so Success is true rather than reporting
        /// NoAvailableProviderException.
        /// </summary>
        public UpdateReferencesResult UpdateReferences(string file, FileReferenceIn[] references, IDictionary<string, string> properties)
        {
            if (references == null || references.Length < 1)
            {
                return new UpdateReferencesResult(file, null, null);
            }

            var results = new List<UpdateReferencesServiceResult>();
            Exception exception = null;
            ProviderPropertyResult resultProperty = null;
            var watch = new System.Diagnostics.Stopwatch();
            using (new StopwatchStartAndStop(watch))
            {
                var clonedInputProps = properties == null
                    ? new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
                    : new Dictionary<string, string>(properties, StringComparer.InvariantCultureIgnoreCase);
                try
                {
                    var sourceFile = SourceFile.Create(file, true, true);
                    var isPrepareFileForWrite = CoreOperationsManager.GetProviderPropertyValue(Names.OperationPrepareFilesForWrite, clonedInputProps, false).GetValueAsBool();
                    // A read-only file is rejected before any provider runs unless
                    // prepare-for-write is set; the finally block still logs.
                    if (!isPrepareFileForWrite && sourceFile.IsReadOnly)
                    {
                        return new UpdateReferencesResult(file, null, new Exception(string.Format(Resource.ReadOnlyFileEx, file)));
                    }

                    var providerPropVal = CoreOperationsManager.GetProviderPropertyValue(Names.OperationFileEditedCheck, clonedInputProps, true);
                    var fileChangedCheck = new FileChangedCheck(file, providerPropVal.GetValueAsBool());
                    using (fileChangedCheck)
                    {
                        CoreOperationsManager.GetFileServiceConfigurations<HostReferences.IFileReferenceServiceConfiguration>(sourceFile, out var configs, out var disabledCfgs);
                        foreach (var cfg in configs)
                        {
                            // A provider receives the references that carry its own id or no id.
                            // For example, with references tagged P1, P2 and untagged, provider P1
                            // gets the P1 and untagged ones. A provider left with nothing is
                            // skipped and adds no result, so when every provider is skipped the
                            // request ends with NoAvailableProviderException.
                            var providerRefs = FileReferenceIn.MAFList(references.Where(r => r.OperationProviderId == null || r.OperationProviderId == cfg.Id)).ToArray();
                            if (providerRefs.Length == 0)
                            {
                                continue;
                            }
                            CoreOperationsManager.ExecuteProviderServiceMethod<HostReferences.IFileReferenceService>(sourceFile, cfg.Id, fileOperationProvider =>
                            {
                                // Same scope pattern as the read path. Here the remover is created
                                // only when prepare-for-write is set, and it wraps the update
                                // call.
                                using (isPrepareFileForWrite ? FileReadonlySetter.CreatePrepareFileForWriteFileReadonlyRemover(file, false, false, true) : null)
                                {
                                    UpdateReferencesServiceResult serviceResult;
                                    var serviceWatch = new System.Diagnostics.Stopwatch();
                                    try
                                    {
                                        HostReferences.UpdateReferencesResult providerResult;
                                        using (new StopwatchStartAndStop(serviceWatch))
                                        {
                                            providerResult = CoreOperationsManager.RetryableServiceCall<HostReferences.UpdateReferencesResult, HostReferences.IFileReferenceService>(fileOperationProvider, clonedInputProps,
                                                service => service.UpdateReferences(sourceFile.MAFSourceFile(), providerRefs, clonedInputProps), "UpdateReferences failed.");
                                        }
                                        serviceResult = UpdateReferencesServiceResult.Convert(cfg.Id, cfg.Name, providerResult);
                                        serviceResult.AddGlobalReturnPropertiesToDictionary(clonedInputProps);
                                    }
                                    catch (Exception providerEx)
                                    {
                                        serviceResult = new UpdateReferencesServiceResult(cfg.Id, cfg.Name, null, null, providerEx);
                                    }
                                    serviceResult.ElapsedTime = serviceWatch.Elapsed;
                                    results.Add(serviceResult);
                                }
                            });
                        }
                    }

                    if (fileChangedCheck.ExecuteCheck)
                    {
                        resultProperty = new ProviderPropertyResult(providerPropVal.Property.PropertyResult.Name, fileChangedCheck.FileChanged.ToString(), providerPropVal.Property.PropertyResult.IsGlobal);
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    new PostFileOpConditionChecker(file, "UpdateReferences").LogAllErrors();
                }
            }

            // Composition uses the Reference of each updated entry. Unlike GetReferences, this
            // result is never cached.
            var result = new UpdateReferencesResult(file, results, (exception == null && !results.Any()) ? new NoAvailableProviderException() : exception);
            result.AddResultProperty(resultProperty);
            result.UpdatedComposedFileReferences = ReferenceComposer.Compose(result.UpdatedFileReferences.Select(r => r.Reference));
            result.ElapsedExecutionTime = watch.Elapsed;
            return result;
        }
    }
}
