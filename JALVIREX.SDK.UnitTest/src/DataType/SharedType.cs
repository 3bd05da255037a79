/*
 * Defines the value types that test data uses for paths, file references, composed references,
 * per-provider results and updated references. Each is a set of public fields tagged with the XML
 * element names that XmlSerializer reads and writes. FileReference and ComposedFileReference nest
 * PathObject, and UpdatedFileReference wraps one FileReference with an OperationStatus from the
 * service contracts. Types declared in this namespace take precedence over same-named types
 * brought in by the using directives.
 */
using JALVIREX.SDK.UnitTest.Utils;
using JALVIREX.Service.Contracts;
using System.Xml.Serialization;

namespace JALVIREX.SDK.UnitTest.DataType
{
	[System.Serializable]
	public struct PathObject
	{
		[XmlElement("Name")]
		public string Name;

		[XmlElement("ConvertToAbsolute")]
		public bool? ConvertToAbsolute;

		/// <summary>
		/// ConvertToAbsolute defaults to null, so callers that pass only a path leave it unset
		/// rather than false.
		/// </summary>
		public PathObject(string path, bool? convertToAbsolute = null)
		{
			this.Name = path;
			this.ConvertToAbsolute = convertToAbsolute;
		}
	}

	[System.Serializable]
    [XmlType(TypeName = "FileReference")]
    public struct FileReference
	{
		[XmlElement("RefID")]
		public string RefID;

		[XmlElement("Path")]
		public PathObject Path;

		/// <summary>
		/// Nullable, so a reference can carry no stored path at all, which is distinct from a
		/// PathObject whose fields are empty.
		/// </summary>
		[XmlElement("StoredPath")]
		public PathObject? StoredPath;
		
		/// <summary>
		/// XmlSerializer writes a byte array as base64 text inside this element.
		/// </summary>
		[XmlElement("OperationProviderId")]
		public byte[] OperationProviderId;

		[XmlElement("UpdateSupportedType")]
		public AddInFramework.FileOperationProviders.ProviderViews.UpdateSupport? UpdateSupportedType;

		[XmlElement("Metadata")]
		public System.Collections.Generic.List<SerializableKeyValuePair<string, string>> Metadata;

		public FileReference(string refId, PathObject path, PathObject? storedPath, byte[] operationProviderId, AddInFramework.FileOperationProviders.ProviderViews.UpdateSupport? updateSupportType, System.Collections.Generic.List<SerializableKeyValuePair<string, string>> metadata)
		{
			this.RefID = refId;
			this.Path = path;
			this.OperationProviderId = operationProviderId;
            this.StoredPath = storedPath;
			this.UpdateSupportedType = updateSupportType;
			this.Metadata = metadata;
		}
	}

	[System.Serializable]
    [XmlType(TypeName = "FileReferenceIn")]
	public struct FileReferenceIn
	{
		[XmlElement("RefID")]
		public string RefID;

		[XmlElement("Path")]
		public string Path;

		[XmlElement("ConvertToAbsolutePath")]
		public bool? ConvertToAbsolutePath;

		public FileReferenceIn(string refId, string path, bool? convertToAbsolutePath = null)
		{
			this.RefID = refId;
			this.Path = path;
			this.ConvertToAbsolutePath = convertToAbsolutePath;
		}
	}

	[System.Serializable]
    [XmlType(TypeName = "ComposedFileReference")]
    public struct ComposedFileReference
	{
		[XmlElement("CombinedRefID")]
		public string CombinedRefID;

		[XmlElement("Path")]
		public PathObject Path;

		/// <summary>
		/// Each ID becomes its own IDs element, because XmlElement on an array writes the items as
		/// repeated siblings.
		/// </summary>
		[XmlElement("IDs")]
		public string[] IDs;

		public ComposedFileReference(string combinedRefID, PathObject path, string[] iDs)
		{
			this.CombinedRefID = combinedRefID;
			this.Path = path;
			this.IDs = iDs;
		}
	}
	
	[System.Serializable]
	[XmlType(TypeName = "ProviderResult")]
	public struct ProviderResult
    {
        /// <summary>
        /// Pairs one provider's name with its exception text and result properties, so results from
        /// several providers can sit side by side in a ProviderResult array.
        /// </summary>
        [XmlElement("Exception")]
        public string Exception;
        
        [XmlElement("ProviderName")]
        public string ProviderName;
        
        [XmlElement("ResultProperties")]
        public ProviderPropertyResult[] ResultProperties;

	    public ProviderResult(string exception, string providerName, ProviderPropertyResult[] resultProperties)
	    {
		    Exception = exception;
		    ProviderName = providerName;
		    ResultProperties = resultProperties;
	    }
    }

	[System.Serializable]
	[XmlType(TypeName = "UpdatedFileReference")]
	public struct UpdatedFileReference
	{
		[XmlElement("Status")]
		public OperationStatus Status;

		[XmlElement("Description")]
		public string Description;
		
		[XmlElement("Exception")]
		public string Exception;

		/// <summary>
		/// Holds one FileReference.
		/// </summary>
		[XmlElement("FileReferences")]
		public FileReference FileReferences;

		public UpdatedFileReference(OperationStatus status, string description, string exception, FileReference fileReferences)
		{
			this.Status = status;
			this.Description = description;
			this.Exception = exception;
			this.FileReferences = fileReferences;
		}
	}
}
