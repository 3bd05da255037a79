/*
 * Defines core-side reference records, the per-provider results of get and update requests, and
 * combined results that flatten the entries of all providers. The static Convert methods build
 * these from the host-view types and tag each reference with the id of the provider that returned
 * it. The combined results set their success, provider-failure and cacheability flags once in the
 * constructor. They build their result-property dictionary and the total provider time on first
 * read. GetReferencesResults groups several GetReferencesResult objects when references are
 * followed across files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.Core.Common;
using JALVIREX.Core.OperationProperties;
using JALVIREX.Core.Utils;
using HostReferences = JALVIREX.AddInFramework.FileOperationProviders.HostViews.References;

namespace JALVIREX.Core.FileReferences
{
    /// <summary>
    /// A reference's id and path, and the provider it belongs to (when known).
    /// </summary>
    [Serializable]
    public class BaseRef
    {
        /// <summary>
        /// Leaves the provider id null.
        /// </summary>
        public BaseRef(string refId, string path) : this(refId, path, null)
        {
        }

        public BaseRef(string refId, string path, Guid? operationProviderId)
        {
            RefId = refId;
            Path = path;
            OperationProviderId = operationProviderId;
        }

        /// <summary>
        /// Copies the id, path and provider id of another reference.
        /// </summary>
        public BaseRef(BaseRef baseRef) : this(baseRef.RefId, baseRef.Path, baseRef.OperationProviderId)
        {
        }

        /// <summary>
        /// Protected setters let derived types assign these values.
        /// </summary>
        public string RefId { get; protected set; }

        public string Path { get; protected set; }

        public Guid? OperationProviderId { get; protected set; }
    }

    /// <summary>
    /// One reference of a file: the full path it resolves to, the path as stored in the file, whether
    /// it can be updated and the provider's metadata for it.
    /// </summary>
    [Serializable]
    public class FileReference : BaseRef
    {
        /// <summary>
        /// The full path is stored as the base Path, and FullPath reads it back. Null metadata
        /// becomes an empty dictionary, so Metadata is never null.
        /// </summary>
        public FileReference(string refId, string fullPath, string storedPath, UpdateSupport updateSupportType, IDictionary<string, string> metadata, Guid? operationProviderId)
            : base(refId, fullPath, operationProviderId)
        {
            StoredPath = storedPath;
            UpdateSupportType = updateSupportType;
            Metadata = metadata ?? new Dictionary<string, string>();
        }

        public string FullPath => Path;

        public string StoredPath { get; private set; }

        public UpdateSupport UpdateSupportType { get; private set; }

        public IDictionary<string, string> Metadata { get; private set; }

        /// <summary>
        /// The provider id comes from the caller, not from the host reference, so each reference is
        /// tagged with the provider that returned it. UpdateSupport is converted by numeric cast.
        /// </summary>
        internal static FileReference Convert(HostReferences.FileReference reference, Guid providerId)
        {
            return new FileReference(reference.RefId, reference.Path, reference.StoredPath, (UpdateSupport)reference.UpdateSupportType, reference.Metadata, providerId);
        }
    }

    /// <summary>
    /// A reference reached through other references: the ids along the chain, outermost first.
    /// </summary>
    [Serializable]
    public class ComposedFileReference
    {
        /// <summary>
        /// A null id chain becomes an empty list.
        /// </summary>
        public ComposedFileReference(string refId, string fullPath, IEnumerable<string> composedRfId)
        {
            RefId = refId;
            FullPath = fullPath;
            ComposedRfId = composedRfId ?? new List<string>();
        }

        public string RefId { get; private set; }

        public string FullPath { get; private set; }

        public IEnumerable<string> ComposedRfId { get; private set; }
    }

    /// <summary>
    /// One provider's answer to a get-references request (or its failure).
    /// </summary>
    [Serializable]
    public class GetReferencesServiceResult : IProviderResultProperties
    {
        /// <summary>
        /// Null references or properties become empty lists. Failure results are built with both
        /// null and only the exception set.
        /// </summary>
        public GetReferencesServiceResult(Guid providerId, string providerName, IEnumerable<FileReference> references, IList<ProviderPropertyResult> resultProperties, Exception exception)
        {
            Id = providerId;
            Name = providerName;
            FileReferences = references ?? new List<FileReference>();
            ResultProperties = resultProperties ?? new List<ProviderPropertyResult>();
            Exception = exception;
        }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public IEnumerable<FileReference> FileReferences { get; private set; }

        public IList<ProviderPropertyResult> ResultProperties { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>
        /// Null until the service sets it, which it does for successful and failed provider calls
        /// alike.
        /// </summary>
        public TimeSpan? ElapsedTime { get; internal set; }

        /// <summary>Whether the provider allowed the result to be cached.</summary>
        public bool IsCacheable { get; internal set; }

        public void AddGlobalReturnPropertiesToDictionary(IDictionary<string, string> propertiesDictionary)
        {
            // Copies from this result's properties into the given dictionary. The service passes
            // its cloned input properties here, which is how later providers receive them.
            CurrencyUtil.AddGlobalReturnPropertiesToDictionary(ResultProperties, propertiesDictionary);
        }

        /// <summary>
        /// A null host reference list becomes empty, and IsCacheable is copied across. The host
        /// result's own Exception is kept, so a provider-reported error also makes
        /// ProviderFailureOccurred true, not only an error thrown by the provider call.
        /// </summary>
        internal static GetReferencesServiceResult Convert(Guid providerId, string providerName, HostReferences.GetReferencesResult result)
        {
            var references = result.References == null ? new List<FileReference>() : result.References.Select(r => FileReference.Convert(r, providerId)).ToList();
            return new GetReferencesServiceResult(providerId, providerName, references, ProviderPropertyResult.Convert(result.ResultProperties), result.Exception)
            {
                IsCacheable = result.IsCacheable
            };
        }
    }

    /// <summary>
    /// The references of one file: those of every provider that took it.
    /// </summary>
    [Serializable]
    public class GetReferencesResult : IResultPropertiesDictionary
    {
        private Dictionary<string, ProviderPropertyResult> m_returnPropsDict;
        private TimeSpan? _elapsedProviderServiceExecutionTime;

        /// <summary>
        /// Provider results are copied into a list, so the flags and FileReferences are a snapshot
        /// taken here. FileReferences flattens the references in provider order. IsCacheable uses
        /// All, which is true for an empty list; for example, a result with no providers counts as
        /// cacheable. ComposedFileReferences starts empty until the service assigns it.
        /// </summary>
        public GetReferencesResult(string file, IEnumerable<GetReferencesServiceResult> providerResults, Exception ex)
        {
            FileName = file;
            Success = ex == null;
            Exception = ex;
            FileReferenceProviderResults = providerResults != null ? providerResults.ToList() : new List<GetReferencesServiceResult>();
            ProviderFailureOccurred = FileReferenceProviderResults.Any(r => r.Exception != null);
            FileReferences = FileReferenceProviderResults.SelectMany(r => r.FileReferences).ToList();
            IsCacheable = FileReferenceProviderResults.All(r => r.IsCacheable);
            ComposedFileReferences = new List<ComposedFileReference>();
        }

        public string FileName { get; private set; }

        public bool Success { get; private set; }

        public Exception Exception { get; private set; }

        public bool ProviderFailureOccurred { get; private set; }

        /// <summary>
        /// Set only by MarkResultAsCached.
        /// </summary>
        public bool IsCached { get; private set; }

        public bool IsCacheable { get; private set; }

        public IEnumerable<GetReferencesServiceResult> FileReferenceProviderResults { get; private set; }

        public IEnumerable<FileReference> FileReferences { get; private set; }

        public IEnumerable<ComposedFileReference> ComposedFileReferences { get; internal set; }

        public IDictionary<string, ProviderPropertyResult> ResultPropertiesDictionary
        {
            // Built from the provider results on first read and kept after that.
            get { return m_returnPropsDict ?? (m_returnPropsDict = CurrencyUtil.GetResultPropertiesDictionary(FileReferenceProviderResults)); }
        }

        public TimeSpan ElapsedExecutionTime { get; internal set; }

        /// <summary>
        /// Computed once from the provider results and kept; MarkResultAsCached overwrites it with
        /// zero.
        /// </summary>
        public TimeSpan ElapsedProviderServiceExecutionTime
        {
            get
            {
                if (!_elapsedProviderServiceExecutionTime.HasValue)
                {
                    _elapsedProviderServiceExecutionTime = CurrencyUtil.CalculateElapsedProviderServiceExecutionTime(FileReferenceProviderResults);
                }
                return _elapsedProviderServiceExecutionTime.Value;
            }
        }

        /// <summary>
        /// Adds the property only when it is not null and no entry of that name exists yet, so an
        /// entry already built from the providers wins. It writes into the lazily built dictionary,
        /// which forces that dictionary to be built first.
        /// </summary>
        internal void AddResultProperty(ProviderPropertyResult resultProp)
        {
            if (resultProp != null && !ResultPropertiesDictionary.ContainsKey(resultProp.Name))
            {
                ResultPropertiesDictionary.Add(resultProp.Name, resultProp);
            }
        }

        /// <summary>
        /// Only the first call has any effect. It zeroes both elapsed times, so a cached answer
        /// reports no execution time; the references are left unchanged.
        /// </summary>
        public void MarkResultAsCached()
        {
            if (IsCached)
            {
                return;
            }
            IsCached = true;
            _elapsedProviderServiceExecutionTime = TimeSpan.Zero;
            ElapsedExecutionTime = TimeSpan.Zero;
        }
    }

    /// <summary>
    /// The answer to a get-references request that may follow the references down (goDeep): one
    /// result per file reached, the files whose lookup failed and their failure.
    /// </summary>
    [Serializable]
    public class GetReferencesResults
    {
        public GetReferencesResults(string file)
        {
            FileName = file;
            // Keys compare ordinally and case-insensitively, so the same path in different casing
            // maps to one entry.
            GetFileReferencesMap = new Dictionary<string, GetReferencesResult>(StringComparer.OrdinalIgnoreCase);
            FailuresMap = new List<string>();
        }

        public string FileName { get; private set; }

        /// <summary>File name to its result, in the order the files were reached.</summary>
        public IDictionary<string, GetReferencesResult> GetFileReferencesMap { get; private set; }

        /// <summary>The files whose result failed (the request's own exception, or a provider's).</summary>
        public IList<string> FailuresMap { get; private set; }

        public Exception Exception { get; internal set; }

        public TimeSpan ElapsedExecutionTime { get; internal set; }
    }

    /// <summary>
    /// The outcome of one reference update.
    /// </summary>
    [Serializable]
    public class UpdatedFileReference
    {
        public UpdatedFileReference(FileReference reference, OperationStatus status, string description, Exception exception)
        {
            Reference = reference;
            Status = status;
            Description = description;
            Exception = exception;
        }

        public FileReference Reference { get; private set; }

        public OperationStatus Status { get; private set; }

        public string Description { get; private set; }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// One provider's answer to an update-references request.
    /// </summary>
    [Serializable]
    public class UpdateReferencesServiceResult : IProviderResultProperties
    {
        /// <summary>
        /// Copies the updated entries into a list. UpdatedReferenceFailureOccurred is true when any
        /// entry has Failed status, separately from the provider-level Exception.
        /// </summary>
        public UpdateReferencesServiceResult(Guid providerId, string providerName, IEnumerable<UpdatedFileReference> updatedReferences, IList<ProviderPropertyResult> resultProperties, Exception exception)
        {
            Id = providerId;
            Name = providerName;
            UpdatedReferences = updatedReferences != null ? updatedReferences.ToList() : new List<UpdatedFileReference>();
            ResultProperties = resultProperties ?? new List<ProviderPropertyResult>();
            Exception = exception;
            UpdatedReferenceFailureOccurred = UpdatedReferences.Any(r => r.Status == OperationStatus.Failed);
        }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public IEnumerable<UpdatedFileReference> UpdatedReferences { get; private set; }

        public bool UpdatedReferenceFailureOccurred { get; private set; }

        public IList<ProviderPropertyResult> ResultProperties { get; private set; }

        public Exception Exception { get; private set; }

        public TimeSpan? ElapsedTime { get; internal set; }

        public void AddGlobalReturnPropertiesToDictionary(IDictionary<string, string> propertiesDictionary)
        {
            CurrencyUtil.AddGlobalReturnPropertiesToDictionary(ResultProperties, propertiesDictionary);
        }

        internal static UpdateReferencesServiceResult Convert(Guid providerId, string providerName, HostReferences.UpdateReferencesResult result)
        {
            // Each host entry becomes an UpdatedFileReference whose reference is tagged with this
            // provider's id; a null list becomes empty.
            var updated = result.UpdatedReferences == null
                ? new List<UpdatedFileReference>()
                : result.UpdatedReferences.Select(u => new UpdatedFileReference(FileReference.Convert(u.Reference, providerId), (OperationStatus)u.Status, u.Description, u.Exception)).ToList();
            return new UpdateReferencesServiceResult(providerId, providerName, updated, ProviderPropertyResult.Convert(result.ResultProperties), result.Exception);
        }
    }

    /// <summary>
    /// The answer to an update-references request: the updates of every provider that took the file.
    /// </summary>
    [Serializable]
    public class UpdateReferencesResult : IResultPropertiesDictionary
    {
        private Dictionary<string, ProviderPropertyResult> m_returnPropsDict;
        private TimeSpan? _elapsedProviderServiceExecutionTime;

        /// <summary>
        /// Same flag rules as GetReferencesResult, except that there is no cacheability flag.
        /// UpdatedFileReferences flattens the entries in provider order.
        /// </summary>
        public UpdateReferencesResult(string file, IEnumerable<UpdateReferencesServiceResult> providerResults, Exception ex)
        {
            FileName = file;
            Success = ex == null;
            Exception = ex;
            UpdateReferenceProvidersResults = providerResults != null ? providerResults.ToList() : new List<UpdateReferencesServiceResult>();
            ProviderFailureOccurred = UpdateReferenceProvidersResults.Any(r => r.Exception != null);
            UpdatedFileReferences = UpdateReferenceProvidersResults.SelectMany(r => r.UpdatedReferences).ToList();
            UpdatedComposedFileReferences = new List<ComposedFileReference>();
        }

        public string FileName { get; private set; }

        public bool Success { get; private set; }

        public Exception Exception { get; private set; }

        public bool ProviderFailureOccurred { get; private set; }

        public IEnumerable<UpdateReferencesServiceResult> UpdateReferenceProvidersResults { get; private set; }

        public IEnumerable<UpdatedFileReference> UpdatedFileReferences { get; private set; }

        public IEnumerable<ComposedFileReference> UpdatedComposedFileReferences { get; internal set; }

        public IDictionary<string, ProviderPropertyResult> ResultPropertiesDictionary
        {
            get { return m_returnPropsDict ?? (m_returnPropsDict = CurrencyUtil.GetResultPropertiesDictionary(UpdateReferenceProvidersResults)); }
        }

        public TimeSpan ElapsedExecutionTime { get; internal set; }

        public TimeSpan ElapsedProviderServiceExecutionTime
        {
            get
            {
                // Computed once from the provider results and then kept.
                if (!_elapsedProviderServiceExecutionTime.HasValue)
                {
                    _elapsedProviderServiceExecutionTime = CurrencyUtil.CalculateElapsedProviderServiceExecutionTime(UpdateReferenceProvidersResults);
                }
                return _elapsedProviderServiceExecutionTime.Value;
            }
        }

        /// <summary>
        /// Same rule as in GetReferencesResult: a null property, or a name already in the
        /// dictionary, is ignored.
        /// </summary>
        internal void AddResultProperty(ProviderPropertyResult resultProp)
        {
            if (resultProp != null && !ResultPropertiesDictionary.ContainsKey(resultProp.Name))
            {
                ResultPropertiesDictionary.Add(resultProp.Name, resultProp);
            }
        }
    }
}
