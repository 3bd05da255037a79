/*
 * Declares the data contracts for reading and updating a file's references through the service.
 * FileReference is the unit: each provider's answer (GetReferencesServiceResult,
 * UpdateReferencesServiceResult) carries its provider name, its references, its result properties,
 * its error text and its elapsed time. The per-file results (GetReferencesResult,
 * UpdateReferencesResult) gather these answers next to the file's own outcome.
 * GetReferencesResults wraps one FileReferencesMap per file reached, plus the failed files and the
 * cancellation status. The types hold data only; every class uses the same contract namespace, and
 * since the data-contract serializer writes that namespace into each message, changing it breaks
 * clients built against the old one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALVIREX.Service.Contracts
{
    /// <summary>
    /// One reference of a file, as a provider reported it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FileReference
    {
        /// <summary>
        /// The provider's id is raw bytes; C# compares arrays by reference, so matching two ids
        /// needs an element-by-element comparison.
        /// </summary>
        [DataMember]
        public byte[] OperationProviderId { get; set; }

        [DataMember]
        public string FullPath { get; set; }

        [DataMember]
        public string StoredPath { get; set; }

        /// <summary>
        /// The id a caller sends back in FileReferenceIn.RefId to name this reference in an update.
        /// </summary>
        [DataMember]
        public string RefId { get; set; }

        /// <summary>
        /// Tells a caller whether this reference can be updated before it sends a FileReferenceIn
        /// for it.
        /// </summary>
        [DataMember]
        public UpdateSupport UpdateSupportType { get; set; }

        [DataMember]
        public MetaData[] Metadata { get; set; }
    }

    /// <summary>
    /// A reference to update: its id and its new path.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FileReferenceIn
    {
        /// <summary>
        /// Must be the RefId of a FileReference reported for the same file.
        /// </summary>
        [DataMember]
        public string RefId { get; set; }

        /// <summary>
        /// The new path to write for that reference.
        /// </summary>
        [DataMember]
        public string Path { get; set; }
    }

    /// <summary>
    /// A reference composed from nested references (the ids along the chain).
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class ComposedFileReference
    {
        [DataMember]
        public string RefId { get; set; }

        [DataMember]
        public string FullPath { get; set; }

        /// <summary>
        /// The ids of the nested references along the chain, one string per link.
        /// </summary>
        [DataMember]
        public string[] ComposedRefId { get; set; }
    }

    /// <summary>
    /// One provider's answer to a get-references request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class GetReferencesServiceResult
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The references this one provider reported, before they are combined into the file's
        /// result.
        /// </summary>
        [DataMember]
        public FileReference[] FileReferences { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultProperties { get; set; }

        /// <summary>
        /// A provider's failure is carried here as text inside the result, so one failing provider
        /// need not fail the whole request.
        /// </summary>
        [DataMember]
        public string Exception { get; set; }

        [DataMember]
        public long ElapsedTime { get; set; }
    }

    /// <summary>
    /// The references of one file.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class GetReferencesResult
    {
        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// Kept apart from ProviderFailureOccurred below, so a result can report provider failures
        /// while still carrying the references the other providers returned.
        /// </summary>
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Exception { get; set; }

        [DataMember]
        public bool ProviderFailureOccurred { get; set; }

        /// <summary>
        /// Set when the references came from a cache rather than from fresh provider calls.
        /// </summary>
        [DataMember]
        public bool IsCached { get; set; }

        /// <summary>
        /// The time for the whole request, while ElapsedProviderServiceExecutionTime below counts
        /// only the provider-service part of it.
        /// </summary>
        [DataMember]
        public long ElapsedExecutionTime { get; set; }

        [DataMember]
        public long ElapsedProviderServiceExecutionTime { get; set; }

        [DataMember]
        public FileReference[] FileReferences { get; set; }

        /// <summary>
        /// Each provider's own answer, with its name, timing and error, next to the file-level
        /// FileReferences above.
        /// </summary>
        [DataMember]
        public GetReferencesServiceResult[] FileReferenceProviderResults { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultPropertiesArray { get; set; }

        [DataMember]
        public ComposedFileReference[] ComposedFileReferences { get; set; }
    }

    /// <summary>
    /// The result for one file of a (deep) get-references request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FileReferencesMap
    {
        /// <summary>
        /// Lets callers create an empty map and set FileName and ReferenceResult one at a time.
        /// </summary>
        public FileReferencesMap()
        {
        }

        /// <summary>
        /// Stores both values as given, with no null check, so a map can hold a file name with a
        /// null result.
        /// </summary>
        public FileReferencesMap(string fileName, GetReferencesResult referenceResult)
        {
            FileName = fileName;
            ReferenceResult = referenceResult;
        }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public GetReferencesResult ReferenceResult { get; set; }
    }

    /// <summary>
    /// The answer to a get-references request: one result per file reached, the files that failed, and how the operation ended.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class GetReferencesResults
    {
        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// One entry per file reached; a deep request can add entries for the referenced files as
        /// well as the requested one.
        /// </summary>
        [DataMember]
        public FileReferencesMap[] GetFileReferencesMap { get; set; }

        /// <summary>
        /// The names of the files whose references could not be read.
        /// </summary>
        [DataMember]
        public string[] FailuresMap { get; set; }

        [DataMember]
        public string Exception { get; set; }

        [DataMember]
        public long ElapsedExecutionTime { get; set; }

        /// <summary>
        /// Records how the operation ended with respect to cancellation.
        /// </summary>
        [DataMember]
        public CancellationStatus Status { get; set; }
    }

    /// <summary>
    /// The outcome of one reference update.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class UpdatedFileReference
    {
        [DataMember]
        public FileReference Reference { get; set; }

        /// <summary>
        /// The outcome of this one reference's update, with Description and Exception giving the
        /// detail.
        /// </summary>
        [DataMember]
        public OperationStatus Status { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Exception { get; set; }
    }

    /// <summary>
    /// One provider's answer to an update-references request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class UpdateReferencesServiceResult
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public UpdatedFileReference[] UpdatedReferences { get; set; }

        /// <summary>
        /// Set when at least one reference in UpdatedReferences failed, so a caller can check once
        /// instead of scanning the array.
        /// </summary>
        [DataMember]
        public bool UpdatedReferenceFailureOccurred { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultProperties { get; set; }

        [DataMember]
        public long ElapsedTime { get; set; }

        [DataMember]
        public string Exception { get; set; }
    }

    /// <summary>
    /// The answer to an update-references request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class UpdateReferencesResult
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Exception { get; set; }

        [DataMember]
        public bool ProviderFailureOccurred { get; set; }

        /// <summary>
        /// Each provider's own update answer, next to the file-level UpdatedReferences below.
        /// </summary>
        [DataMember]
        public UpdateReferencesServiceResult[] UpdateReferenceProvidersResults { get; set; }

        [DataMember]
        public UpdatedFileReference[] UpdatedReferences { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultPropertiesArray { get; set; }

        /// <summary>
        /// The composed references after the update, as ComposedFileReference entries with their
        /// chain of ids.
        /// </summary>
        [DataMember]
        public ComposedFileReference[] UpdatedComposedFileReferences { get; set; }

        [DataMember]
        public long ElapsedExecutionTime { get; set; }

        [DataMember]
        public long ElapsedProviderServiceExecutionTime { get; set; }
    }
}
