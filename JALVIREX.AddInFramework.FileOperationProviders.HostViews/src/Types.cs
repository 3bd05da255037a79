/*
 * Declares the data shapes and contracts through which a host talks to file operation providers:
 * read-only configuration values, descriptions of provider properties and their results, and the
 * two services a provider exposes. One service returns and updates file references; the other
 * reads and writes file properties. A provider is reached through IFileOperationProvider, whose
 * Initialize receives a context carrying a logger, a custom configuration and a configuration
 * service. Service calls take a SourceFile plus a string dictionary and return result structs that
 * bundle data, ProviderPropertyResult entries and an Exception. The types only hold data or
 * declare members; none contains logic beyond storing and returning fields.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace JALVIREX.AddInFramework.FileOperationProviders.HostViews
{

	/// <summary>
	/// A boolean setting paired with its allowed choices, its default and a flag saying whether it
	/// may be changed. The constructor stores each argument as given and nothing checks that Value
	/// or Default appears in Options. default(BoolCfg) has null Options and false for every flag.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct BoolCfg
	{
		/// <summary>
		/// The list reference is stored, not cloned, so every copy of this struct shares one list
		/// and a change made through Options shows in all of them.
		/// </summary>
		private IList<bool> _options;

		private bool _value;

		private bool _readOnly;

		private bool _default;

		public BoolCfg(IList<bool> options, bool value, bool readOnly, bool @default)
		{
			this._options = options;
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public IList<bool> Options
		{
			get
			{
				return this._options;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public bool Default
		{
			get
			{
				return this._default;
			}
		}

		public bool Value
		{
			get
			{
				return this._value;
			}
		}



	}
	/// <summary>
	/// The same value, choices, default and read-only shape as BoolCfg, typed to EnabledStatus. A
	/// default-constructed instance holds EnabledStatus.False, the enum's zero value, and null
	/// Options.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct EnabledStatusCfg
	{
		private IList<EnabledStatus> _options;

		private EnabledStatus _value;

		private bool _readOnly;

		private EnabledStatus _default;

		public EnabledStatusCfg(IList<EnabledStatus> options, EnabledStatus value, bool readOnly, EnabledStatus @default)
		{
			this._options = options;
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public IList<EnabledStatus> Options
		{
			get
			{
				return this._options;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public EnabledStatus Default
		{
			get
			{
				return this._default;
			}
		}

		public EnabledStatus Value
		{
			get
			{
				return this._value;
			}
		}



	}
	/// <summary>
	/// A numeric setting whose allowed range is given by Minimum and Maximum rather than by a list
	/// of choices.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct IntegerCfg
	{
		private int _minimum;

		private int _maximum;

		private int _value;

		private bool _readOnly;

		private int _default;

		/// <summary>
		/// Values are stored unchecked, so keeping Minimum &lt;= Default, Value &lt;= Maximum is
		/// left to the caller; for example new IntegerCfg(1, 10, 4, false, 1) gives a value of 4
		/// within 1 to 10, while new IntegerCfg(10, 1, 50, false, 0) is accepted just as readily.
		/// </summary>
		public IntegerCfg(int minimum, int maximum, int value, bool readOnly, int @default)
		{
			this._minimum = minimum;
			this._maximum = maximum;
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public int Minimum
		{
			get
			{
				return this._minimum;
			}
		}

		public int Maximum
		{
			get
			{
				return this._maximum;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public int Default
		{
			get
			{
				return this._default;
			}
		}

		public int Value
		{
			get
			{
				return this._value;
			}
		}



	}
	/// <summary>
	/// The choices, default and read-only shape again, typed to ProcessesType; a default instance
	/// holds ProcessesType.Single, the zero value.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct ProcessesTypeCfg
	{
		private IList<ProcessesType> _options;

		private ProcessesType _value;

		private bool _readOnly;

		private ProcessesType _default;

		public ProcessesTypeCfg(IList<ProcessesType> options, ProcessesType value, bool readOnly, ProcessesType @default)
		{
			this._options = options;
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public IList<ProcessesType> Options
		{
			get
			{
				return this._options;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public ProcessesType Default
		{
			get
			{
				return this._default;
			}
		}

		public ProcessesType Value
		{
			get
			{
				return this._value;
			}
		}



	}
	/// <summary>
	/// Describes one named property a provider or service offers. It carries the type and default
	/// of its input, and the name, type and global flag of the result it yields. Ten constructor
	/// arguments map one to one onto ten read-only fields.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct ProviderProperty
	{
		private string _name;

		private Guid _id;

		/// <summary>
		/// DataType describes the input, yet DefaultValue is held as a string whatever DataType
		/// says, so a Bool or Integer default travels as text.
		/// </summary>
		private PropertyDataType _dataType;

		private string _description;

		private bool _isPublic;

		private bool _readOnly;

		private string _defaultValue;

		/// <summary>
		/// The Result fields describe the output that matches this property, and they appear to
		/// line up with the Name, Value and IsGlobal of a ProviderPropertyResult.
		/// </summary>
		private string _resultPropertyName;

		private PropertyDataType _resultDataType;

		private bool _resultIsGlobal;

		public ProviderProperty(string name, Guid id, PropertyDataType dataType, string description, bool isPublic, bool readOnly, string defaultValue, string resultPropertyName, PropertyDataType resultDataType, bool resultIsGlobal)
		{
			this._name = name;
			this._id = id;
			this._dataType = dataType;
			this._description = description;
			this._isPublic = isPublic;
			this._readOnly = readOnly;
			this._defaultValue = defaultValue;
			this._resultPropertyName = resultPropertyName;
			this._resultDataType = resultDataType;
			this._resultIsGlobal = resultIsGlobal;
		}

		public string Name
		{
			get
			{
				return this._name;
			}
		}

		public Guid Id
		{
			get
			{
				return this._id;
			}
		}

		public PropertyDataType DataType
		{
			get
			{
				return this._dataType;
			}
		}

		public string Description
		{
			get
			{
				return this._description;
			}
		}

		public bool IsPublic
		{
			get
			{
				return this._isPublic;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public string DefaultValue
		{
			get
			{
				return this._defaultValue;
			}
		}

		public string ResultPropertyName
		{
			get
			{
				return this._resultPropertyName;
			}
		}

		public PropertyDataType ResultDataType
		{
			get
			{
				return this._resultDataType;
			}
		}

		public bool ResultIsGlobal
		{
			get
			{
				return this._resultIsGlobal;
			}
		}



	}
	/// <summary>
	/// One output value produced for a provider property. Value is text, as with
	/// ProviderProperty.DefaultValue.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct ProviderPropertyResult
	{
		private string _name;

		private string _value;

		private bool _isGlobal;

		/// <summary>
		/// Nullable, so a result can carry a value with no status at all; a null Status is distinct
		/// from any TraceEventType member.
		/// </summary>
		private TraceEventType? _status;

		private string _statusMessage;

		public ProviderPropertyResult(string name, string value, bool isGlobal, TraceEventType? status, string statusMessage)
		{
			this._name = name;
			this._value = value;
			this._isGlobal = isGlobal;
			this._status = status;
			this._statusMessage = statusMessage;
		}

		public string Name
		{
			get
			{
				return this._name;
			}
		}

		public string Value
		{
			get
			{
				return this._value;
			}
		}

		public bool IsGlobal
		{
			get
			{
				return this._isGlobal;
			}
		}

		public TraceEventType? Status
		{
			get
			{
				return this._status;
			}
		}

		public string StatusMessage
		{
			get
			{
				return this._statusMessage;
			}
		}



	}
	/// <summary>
	/// Wraps the file name handed to service calls. A default instance has a null FileName.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct SourceFile
	{
		private string _fileName;

		public SourceFile(string fileName)
		{
			this._fileName = fileName;
		}

		public string FileName
		{
			get
			{
				return this._fileName;
			}
		}



	}
	/// <summary>
	/// A list-of-strings setting; unlike the other Cfg structs it has no Options, since any string
	/// may appear in the list.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct StringsCfg
	{
		/// <summary>
		/// Value and Default are separate list references; the constructor may be given the same
		/// list for both, in which case changes to one show in the other.
		/// </summary>
		private IList<string> _value;
		private bool _readOnly;

		private IList<string> _default;

		public StringsCfg(IList<string> value, bool readOnly, IList<string> @default)
		{
			this._value = value;
			this._readOnly = readOnly;
			this._default = @default;
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public IList<string> Default
		{
			get
			{
				return this._default;
			}
		}

		public IList<string> Value
		{
			get
			{
				return this._value;
			}
		}



	}
	/// <summary>
	/// Three states for a setting, not a plain bool. False is zero, so it is the value of any unset
	/// EnabledStatus field.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum EnabledStatus
	{
			False,
			True,
			Never
	}


	/// <summary>
	/// Outcome of one file or property update, used by UpdatedFileReference and
	/// UpdatedFileProperty; NotProcessed is zero and so the default.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum FileState
	{
		NotProcessed,
		Updated,
		Failed,
		NoUpdateNeeded
	}



	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface IConfigurationService
	{		
		/// <summary>
		/// Looks up the reference-service configuration for the provider whose Guid is given.
		/// </summary>
		References.IFileReferenceServiceConfiguration  GetFileRefServiceConfiguration(Guid providerId);
	}
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface ICustomConfiguration
	{
		/// <summary>
		/// Path to a provider-specific configuration file; the same property also appears on
		/// IFilePropertyServiceCustomConfiguration.
		/// </summary>
		string  ProviderCustomConfigurationFilePath
		{ 
			get;	
		}
		

	}
	/// <summary>
	/// Entry point for a provider: Initialize receives the context and the two properties expose
	/// the provider's services.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface IFileOperationProvider
	{
		/// <summary>
		/// Either service may be what the host calls for references or for properties; both
		/// interfaces live in the sub-namespaces below.
		/// </summary>
		References.IFileReferenceService  FileReferenceService
		{ 
			get;	
		}
		FileProperties.IFilePropertyService  FilePropertyService
		{ 
			get;	
		}
		
		// IFileOperationProvider side methods (signatures)

		void Initialize(IInitializationContext initContext);
	}
	/// <summary>
	/// Static description of a provider: identity, display and about-box content, load and instance
	/// settings, and the configuration of each service it offers.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface IFileOperationProviderConfiguration
	{
		Guid UniqueId
		{ 
			get;	
		}
		string  DisplayName
		{ 
			get;	
		}
		/// <summary>
		/// Icon and BrandLogo are raw byte arrays with no format declared in these types.
		/// </summary>
		byte[]  Icon
		{ 
			get;	
		}
		/// <summary>
		/// Enabled, LoadOnDemand and ShowAboutInfo are Cfg structs, so each carries its own default
		/// and read-only flag alongside the current value.
		/// </summary>
		EnabledStatusCfg  Enabled
		{ 
			get;	
		}
		/// <summary>
		/// Instances and UnloadAfterMinutesOfInactivity are IntegerCfg values whose range comes
		/// from the instance's own Minimum and Maximum.
		/// </summary>
		IntegerCfg  Instances
		{ 
			get;	
		}
		ProcessesTypeCfg  Processes
		{ 
			get;	
		}
		BoolCfg  LoadOnDemand
		{ 
			get;	
		}
		IntegerCfg  UnloadAfterMinutesOfInactivity
		{ 
			get;	
		}
		BoolCfg  ShowAboutInfo
		{ 
			get;	
		}
		string  Version
		{ 
			get;	
		}
		byte[]  BrandLogo
		{ 
			get;	
		}
		string  ReleaseInfo
		{ 
			get;	
		}
		string  Copyright
		{ 
			get;	
		}
		string  LicenseInfoSource
		{ 
			get;	
		}
		string  Credits
		{ 
			get;	
		}
		References.IFileReferenceServiceConfiguration  FileReferenceServiceConfiguration
		{ 
			get;	
		}
		FileProperties.IFilePropertyServiceConfiguration  FilePropertyServiceConfiguration
		{ 
			get;	
		}

		/// <summary>
		/// A method rather than a property; each call may build a new array, so callers that need a
		/// stable set should keep the result.
		/// </summary>
		ProviderProperty[] Properties() ;
	}
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface IFileService
	{

		/// <summary>
		/// values is a list of strings, so every property value, whatever its PropertyDataType, is
		/// passed as text.
		/// </summary>
		void SetProperties(ProviderProperty[] properties, IList<string> values);
		void UpdateProperties(ProviderProperty[] properties, IList<string> values);

	}
	/// <summary>
	/// The service settings shared by the reference and property service configurations, which
	/// repeat these members instead of inheriting them.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface IFileServiceConfiguration
	{
		EnabledStatusCfg  Enabled
		{ 
			get;	
		}
		BoolCfg  CacheEnabled
		{ 
			get;	
		}
		BoolCfg  ThreadSafe
		{ 
			get;	
		}
		StringsCfg  SupportedExtensions
		{ 
			get;	
		}
		StringsCfg  UnsupportedExtensions
		{ 
			get;	
		}
		IntegerCfg  Priority
		{ 
			get;	
		}

		ProviderProperty[] Properties() ;
	}
	/// <summary>
	/// Bundles what a provider receives at Initialize: a logger, its custom configuration and
	/// access to configuration services.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface IInitializationContext
	{
		ILogger  Logger
		{ 
			get;	
		}
		ICustomConfiguration  CustomConfiguration
		{ 
			get;	
		}
		IConfigurationService  ConfigurationService
		{ 
			get;	
		}

	}
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface ILogger
	{
		/// <summary>
		/// Lets a caller skip building messages and property dictionaries when logging is off.
		/// </summary>
		bool  IsEnabled
		{ 
			get;	
		}

		/// <summary>
		/// Logs a single message; startTimeUtc is nullable, so a message need not carry a start
		/// time.
		/// </summary>
		void LogMessage(string category, string subCategory, string message, TraceEventType eventType, int priorityId, Nullable<DateTime>  startTimeUtc, IDictionary<string, object> properties, string memberName, string sourceFilePath, int sourceLineNumber) ;

		/// <summary>
		/// Opens a message that LogMessageEnd can later close; the returned Guid is the id that
		/// LogMessageEnd takes.
		/// </summary>
		Guid LogMessageBegin(string category, string subCategory, string message, TraceEventType eventType, int priorityId, Nullable<DateTime>  startTimeUtc, IDictionary<string, object> properties, bool allowChildMessages, string memberName, string sourceFilePath, int sourceLineNumber) ;

		/// <summary>
		/// eventType and endTimeUtc are nullable, so an end call can leave both unset.
		/// </summary>
		void LogMessageEnd(Guid id, string message, Nullable<TraceEventType>  eventType, Nullable<DateTime>  endTimeUtc, IDictionary<string, object> properties) ;
	}
	/// <summary>
	/// Overall outcome reported by GetFilePropertiesResult and UpdateFilePropertiesResult.
	/// NotProcessed is zero, so a default-constructed result reports it.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum ProcessedStatus
	{
			NotProcessed,
			ProcessedWithErrors,
			Processed,
			/// <summary>
			/// Not applicable: the provider did not take the file, so the core tries the next one.
			/// </summary>
			NA
	}


	/// <summary>
	/// Used through ProcessesTypeCfg on IFileOperationProviderConfiguration.Processes; Single is
	/// zero and the default.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum ProcessesType
	{
			Single,
			PerInstance
	}


	/// <summary>
	/// Bool is 0, Integer 1, String 2. Because Boolean shares 0 with Bool, Enum.Parse of either
	/// name yields the same value, and ToString on that value may print either name.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum PropertyDataType
	{
			Bool,
			Integer,
			String,
			/// <summary>
			/// The name the core and the providers use for <see cref="Bool"/>.
			/// </summary>
			Boolean = Bool
	}


	/// <summary>
	/// Two-valued enum kept apart from bool; False is zero and so the default for
	/// FileReference.UpdateSupportType.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum UpdateSupport
	{
			False,
			True
	}


}




namespace JALVIREX.AddInFramework.FileOperationProviders.HostViews.References
{

	/// <summary>
	/// One reference found inside a source file, with its id, path, stored path, update support and
	/// metadata.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct FileReference
	{
		private string _refId;
		private string _path;
		/// <summary>
		/// Path and StoredPath are held separately, so the two texts of one reference can differ.
		/// </summary>
		private string _storedPath;
	
		private UpdateSupport _updateSupportType;

		/// <summary>
		/// The dictionary reference is shared by every copy of this struct.
		/// </summary>
		private IDictionary<string, string> _metadata;

		public FileReference(string refId, string path, string storedPath, UpdateSupport updateSupportType, IDictionary<string, string> metadata)
		{
			this._refId = refId;
			this._path = path;
			this._storedPath = storedPath;
			this._updateSupportType = updateSupportType;
			this._metadata = metadata;
		}

		public string RefId
		{
			get
			{
				return this._refId;
			}
		}

		public string Path
		{
			get
			{
				return this._path;
			}
		}
	
		public string StoredPath
		{
			get
			{
				return this._storedPath;
			}
		}

		public IDictionary<string, string> Metadata
		{
			get
			{
				return this._metadata;
			}
		}

		/// <summary>
		/// The only mutable member. FileReference is a struct, so the setter changes just the copy
		/// it is called on. An element of GetReferencesResult.References can be changed in place
		/// through the array indexer, but UpdatedFileReference.Reference returns a copy and cannot
		/// be assigned through directly.
		/// </summary>
		public UpdateSupport UpdateSupportType
		{
			get
			{
				return this._updateSupportType;
			}

			set
			{
				this._updateSupportType = value;
			}
		}
	}
	/// <summary>
	/// Input form of a reference passed to UpdateReferences, carrying less than FileReference.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct FileReferenceIn
	{
		private string _refId;

		private string _path;

		/// <summary>
		/// Nullable, so a reference can be passed with no provider id at all.
		/// </summary>
		private Nullable<Guid>  _providerId;

		public FileReferenceIn(string refId, string path, Nullable<Guid>  providerId)
		{
			this._refId = refId;
			this._path = path;
			this._providerId = providerId;
		}

		public string RefId
		{
			get
			{
				return this._refId;
			}
		}

		public string Path
		{
			get
			{
				return this._path;
			}
		}

		public Nullable<Guid>  ProviderId
		{
			get
			{
				return this._providerId;
			}
		}



	}
	/// <summary>
	/// What GetReferences returns: the references found, any result properties, an Exception slot
	/// and a cacheable flag. Exception sits beside the data, so a result may hold both.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct GetReferencesResult
	{
		private FileReference[] _references;

		private ProviderPropertyResult[] _resultProperties;

		private Exception _exception;

		/// <summary>
		/// Lets a caller tell whether this result may be kept and reused; false in a default
		/// instance.
		/// </summary>
		private bool _isCacheable;

		public GetReferencesResult(FileReference[] references, ProviderPropertyResult[] resultProperties, Exception exception, bool isCacheable)
		{
			this._references = references;
			this._resultProperties = resultProperties;
			this._exception = exception;
			this._isCacheable = isCacheable;
		}

		public ProviderPropertyResult[] ResultProperties
		{
			get
			{
				return this._resultProperties;
			}
		}

		public FileReference[] References
		{
			get
			{
				return this._references;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}

		public bool IsCacheable
		{
			get
			{
				return this._isCacheable;
			}
		}



	}
	/// <summary>
	/// Pairs one reference with the FileState of its update and optional text and Exception.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct UpdatedFileReference
	{
		private FileReference _reference;
		private FileState _status;
		private string _description;

		private Exception _exception;

		public UpdatedFileReference(FileReference reference, FileState status, string description, Exception exception)
		{
			this._reference = reference;
			this._status = status;
			this._description = description;
			this._exception = exception;
		}

		public FileReference Reference
		{
			get
			{
				return this._reference;
			}
		}

		public FileState Status
		{
			get
			{
				return this._status;
			}
		}

		public string Description
		{
			get
			{
				return this._description;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}



	}
	/// <summary>
	/// What UpdateReferences returns: one UpdatedFileReference per item plus result properties and
	/// a top-level Exception, separate from those on each item.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct UpdateReferencesResult
	{
		private UpdatedFileReference[] _updatedReferences;

		private ProviderPropertyResult[] _resultProperties;

		private Exception _exception;

		public UpdateReferencesResult(UpdatedFileReference[] updatedReferences, ProviderPropertyResult[] resultProperties, Exception exception)
		{
			this._updatedReferences = updatedReferences;
			this._resultProperties = resultProperties;
			this._exception = exception;
		}

		public UpdatedFileReference[] UpdatedReferences
		{
			get
			{
				return this._updatedReferences;
			}
		}

		public ProviderPropertyResult[] ResultProperties
		{
			get
			{
				return this._resultProperties;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}

	}
	// An explicit GUID: the core keys services by Type.GUID, which Mono does not derive from the name.
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0"),
	System.Runtime.InteropServices.Guid("6F1E2C3A-4B5D-4E6F-8A9B-0C1D2E3F4A51")
	]
	public interface IFileReferenceService
	{
		/// <summary>
		/// Tells the host whether UpdateReferences can be used.
		/// </summary>
		bool  SupportsUpdate
		{ 
			get;	
		}
		
		// IFileReferenceService side methods (signatures)

		GetReferencesResult GetReferences(SourceFile file, IDictionary<string, string> properties);
		/// <summary>
		/// Takes the input references as FileReferenceIn and reports each through
		/// UpdatedFileReference in the result.
		/// </summary>
		UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, IDictionary<string, string> properties);
		void SetProperties(ProviderProperty[] properties, IList<string> values);
		void UpdateProperties(ProviderProperty[] properties, IList<string> values);
	}
	/// <summary>
	/// FilteredExtensions is in addition to the supported and unsupported extension lists that the
	/// other service configurations also have.
	/// </summary>
	// An explicit GUID: the core keys services by Type.GUID, which Mono does not derive from the name.
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0"),
	System.Runtime.InteropServices.Guid("6F1E2C3A-4B5D-4E6F-8A9B-0C1D2E3F4A52")
	]
	public interface IFileReferenceServiceConfiguration
	{
		StringsCfg  FilteredExtensions
		{ 
			get;	
		}
		EnabledStatusCfg  Enabled
		{ 
			get;	
		}
		BoolCfg  CacheEnabled
		{ 
			get;	
		}
		BoolCfg  ThreadSafe
		{ 
			get;	
		}
		StringsCfg  SupportedExtensions
		{ 
			get;	
		}
		StringsCfg  UnsupportedExtensions
		{ 
			get;	
		}
		IntegerCfg  Priority
		{ 
			get;	
		}

		/// <summary>
		/// Returns the properties this service accepts, which SetProperties and UpdateProperties
		/// then receive along with their string values.
		/// </summary>
		ProviderProperty[] Properties() ;
	}


}



namespace JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties
{

	/// <summary>
	/// Tells whether block properties are supported and names the block filters.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct BlockPropertyCfg
	{
		private bool _supportsBlockProperty;

		private IList<string> _blockFilterNames;

		public BlockPropertyCfg(bool supportsBlockProperty, IList<string> blockFilterNames)
		{
			this._supportsBlockProperty = supportsBlockProperty;
			this._blockFilterNames = blockFilterNames;
		}

		public bool SupportsBlockProperty
		{
			get
			{
				return this._supportsBlockProperty;
			}
		}

		public IList<string> BlockFilterNames
		{
			get
			{
				return this._blockFilterNames;
			}

			// Settable, though as BlockPropertyCfg is a struct this changes only the local copy. A
			// changed copy has to be assigned back, for example through
			// IFilePropertyServiceCustomConfiguration.BlockPropertyConfiguration, which has a
			// setter.
			set
			{
				this._blockFilterNames = value;
			}
		}



	}
	/// <summary>
	/// Full description of one file property with its value, access rights, classification, owner
	/// and any error. Only Value and Exception can be changed after construction, and as with other
	/// structs only on the copy at hand.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct FileProperty
	{
		private string _propId;
		private string _propSetId;

		/// <summary>
		/// DataTypeEnum, not PropertyDataType: file properties use their own type set, including
		/// DateTime and Image.
		/// </summary>
		private DataTypeEnum _propertyDataType;

		/// <summary>
		/// Held as object, so a value type such as a bool or a DateTime is boxed; nothing checks
		/// that its runtime type matches PropertyDataType.
		/// </summary>
		private object _value;

		private string _name;

		private string _displayName;

		private ReadWriteEnum _readWrite;

		private bool _canRemove;

		private bool _canCreateNew;

		private ClassificationEnum _classification;

		private string _globalKey;

		/// <summary>
		/// An untyped slot the struct stores and returns unchanged.
		/// </summary>
		private object _tag;

		private string _providerId;

		private bool _isDefined;

		private Exception _exception;

		public FileProperty(string propId, string propSetId, DataTypeEnum propertyDataType, object value, string name, string displayName, ReadWriteEnum readWrite, bool canRemove, bool canCreateNew, ClassificationEnum classification, string globalKey, object tag, string providerId, bool isDefined, Exception exception)
		{
			this._propId = propId;
			this._propSetId = propSetId;
			this._propertyDataType = propertyDataType;
			this._value = value;
			this._name = name;
			this._displayName = displayName;
			this._readWrite = readWrite;
			this._canRemove = canRemove;
			this._canCreateNew = canCreateNew;
			this._classification = classification;
			this._globalKey = globalKey;
			this._tag = tag;
			this._providerId = providerId;
			this._isDefined = isDefined;
			this._exception = exception;
		}

		public string PropId
		{
			get
			{
				return this._propId;
			}
		}

		public string PropSetId
		{
			get
			{
				return this._propSetId;
			}
		}

		public object Value
		{
			get
			{
				return this._value;
			}

			// Replacing Value on an array element of GetFilePropertiesResult.FileProperties
			// changes that element in place; on a copy it changes only the copy.
			set
			{
				this._value = value;
			}
		}

		public string Name
		{
			get
			{
				return this._name;
			}
		}

		public string DisplayName
		{
			get
			{
				return this._displayName;
			}
		}

		public DataTypeEnum PropertyDataType
		{
			get
			{
				return this._propertyDataType;
			}
		}

		public ReadWriteEnum ReadWrite
		{
			get
			{
				return this._readWrite;
			}
		}

		public bool CanRemove
		{
			get
			{
				return this._canRemove;
			}
		}

		public bool CanCreateNew
		{
			get
			{
				return this._canCreateNew;
			}
		}

		public ClassificationEnum Classification
		{
			get
			{
				return this._classification;
			}
		}

		public string GlobalKey
		{
			get
			{
				return this._globalKey;
			}
		}

		public object Tag
		{
			get
			{
				return this._tag;
			}
		}

		public string ProviderId
		{
			get
			{
				return this._providerId;
			}
		}

		public bool IsDefined
		{
			get
			{
				return this._isDefined;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}

			// Settable, so a property can be marked with an error after it was built.
			set
			{
				this._exception = value;
			}
		}
	}
	/// <summary>
	/// What GetFilePropertyDefinition and CreateCustomPropertyDefinition return: a definition, a
	/// success flag and an Exception.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct FilePropertyDefinitionResult
	{
		private FileProperty _filePropertyDefinition;

		private bool _success;

		private Exception _exception;

		public FilePropertyDefinitionResult(FileProperty filePropertyDefinition, bool success, Exception exception)
		{
			this._filePropertyDefinition = filePropertyDefinition;
			this._success = success;
			this._exception = exception;
		}

		public bool Success
		{
			get
			{
				return this._success;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}

		public FileProperty FilePropertyDefinition
		{
			get
			{
				return this._filePropertyDefinition;
			}
		}
	}
	/// <summary>
	/// Input form of a file property for UpdateFileProperties: only ids, type and value.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct FilePropertyIn
	{
		private string _propId;
		private string _propSetId;

		private DataTypeEnum _propertyDataType;

		private object _value;

		public FilePropertyIn(string propId, string propSetId, DataTypeEnum propertyDataType, object value)
		{
			this._propId = propId;
			this._propSetId = propSetId;
			this._propertyDataType = propertyDataType;
			this._value = value;
		}

		public string PropId
		{
			get
			{
				return this._propId;
			}
		}

		public string PropSetId
		{
			get
			{
				return this._propSetId;
			}
		}

		public DataTypeEnum PropertyDataType
		{
			get
			{
				return this._propertyDataType;
			}
		}

		public object Value
		{
			get
			{
				return this._value;
			}
		}

	}
	/// <summary>
	/// What GetFileProperties returns. ProcessedStatus.NA tells the core to offer the file to the
	/// next provider.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct GetFilePropertiesResult
	{
		private FileProperty[] _fileProperties;

		private ProviderPropertyResult[] _resultProperties;

		private ProcessedStatus _processedStatus;

		private Exception _exception;

		public GetFilePropertiesResult(FileProperty[] fileProperties, ProviderPropertyResult[] resultProperties, ProcessedStatus processedStatus, Exception exception)
		{
			this._fileProperties = fileProperties;
			this._resultProperties = resultProperties;
			this._processedStatus = processedStatus;
			this._exception = exception;
		}

		public ProviderPropertyResult[] ResultProperties
		{
			get
			{
				return this._resultProperties;
			}
		}

		public FileProperty[] FileProperties
		{
			get
			{
				return this._fileProperties;
			}
		}

		public ProcessedStatus ProcessedStatus
		{
			get
			{
				return this._processedStatus;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}



	}
	/// <summary>
	/// Pairs one file property with the FileState of its update and optional text and Exception.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct UpdatedFileProperty
	{
		private FileProperty _property;

		private FileState _status;
		private string _description;

		private Exception _exception;

		public UpdatedFileProperty(FileProperty property, FileState status, string description, Exception exception)
		{
			this._property = property;
			this._status = status;
			this._description = description;
			this._exception = exception;
		}

		public FileProperty Property
		{
			get
			{
				return this._property;
			}
		}

		public FileState Status
		{
			get
			{
				return this._status;
			}
		}

		public string Description
		{
			get
			{
				return this._description;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}



	}
	/// <summary>
	/// What UpdateFileProperties returns. Its result properties are named ProviderPropertyResults,
	/// unlike the ResultProperties of the other result structs.
	/// </summary>
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct UpdateFilePropertiesResult
	{

		private UpdatedFileProperty[] _updatedFileProperties;

		/// <summary>
		/// Holds the same kind of entries as GetFilePropertiesResult.ResultProperties under a
		/// different name.
		/// </summary>
		private ProviderPropertyResult[] _providerPropertyResults;

		private ProcessedStatus _processedStatus;

		private Exception _exception;

		public UpdateFilePropertiesResult(UpdatedFileProperty[] updatedFileProperties, ProviderPropertyResult[] providerPropertyResults, ProcessedStatus processedStatus, Exception exception)
		{
			this._updatedFileProperties = updatedFileProperties;
			this._providerPropertyResults = providerPropertyResults;
			this._processedStatus = processedStatus;
			this._exception = exception;
		}

		public UpdatedFileProperty[] UpdatedFileProperties
		{
			get
			{
				return this._updatedFileProperties;
			}
		}



		public ProviderPropertyResult[] ProviderPropertyResults
		{
			get
			{
				return this._providerPropertyResults;
			}
		}

		public ProcessedStatus ProcessedStatus
		{
			get
			{
				return this._processedStatus;
			}
		}

		public Exception Exception
		{
			get
			{
				return this._exception;
			}
		}



	}
	/// <summary>
	/// None is zero, so a default FileProperty has no classification.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum ClassificationEnum
	{
			None,
			Standard,
			Custom
	}


	/// <summary>
	/// Bool is 0, Numeric 1, String 2, DateTime 3, Image 4; these values are separate from
	/// PropertyDataType even where names match.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum DataTypeEnum
	{
			Bool,
			Numeric,
			String,
			DateTime,
			Image
	}


	/// <summary>
	/// Initialize takes a custom configuration object. Get and Update let the host read it and push
	/// it back.
	/// </summary>
	// An explicit GUID: the core keys services by Type.GUID, which Mono does not derive from the name.
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0"),
	System.Runtime.InteropServices.Guid("6F1E2C3A-4B5D-4E6F-8A9B-0C1D2E3F4A53")
	]
	public interface IFilePropertyService
	{		
		
		
		
		/// <summary>
		/// Tells the host whether UpdateFileProperties can be used.
		/// </summary>
		bool  SupportsUpdate
		{ 
			get;		
		}
		// IFilePropertyService side methods (signatures)
		
		 void Initialize(IFilePropertyServiceCustomConfiguration customConfig);

		/// <summary>
		/// Returns the custom configuration; when the copy is changed, UpdateCustomConfiguration
		/// takes it back.
		/// </summary>
		IFilePropertyServiceCustomConfiguration GetCustomConfiguration();

		void UpdateCustomConfiguration(IFilePropertyServiceCustomConfiguration customConfig);

		GetFilePropertiesResult GetFileProperties(SourceFile file, IDictionary<string, string> properties);

		UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FilePropertyIn[] fileProperties, IDictionary<string, string> properties);

		/// <summary>
		/// Looks up a definition by property id, set id and type; the outcome is reported through
		/// Success and Exception rather than by return type.
		/// </summary>
		FilePropertyDefinitionResult GetFilePropertyDefinition(string propId, string propSetId, DataTypeEnum dataType);

		/// <summary>
		/// Defines a new custom property from a display name and type; the result reports whether
		/// this succeeded.
		/// </summary>
		FilePropertyDefinitionResult CreateCustomPropertyDefinition(string displayName, DataTypeEnum dataType);

		void SetProperties(ProviderProperty[] properties, IList<string> values);

		void UpdateProperties(ProviderProperty[] properties, IList<string> values);
	}
	// An explicit GUID: the core keys services by Type.GUID, which Mono does not derive from the name.
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0"),
	System.Runtime.InteropServices.Guid("6F1E2C3A-4B5D-4E6F-8A9B-0C1D2E3F4A54")
	]
	public interface IFilePropertyServiceConfiguration
	{
		/// <summary>
		/// SupportCustomConfiguration adds to the shared service settings repeated below.
		/// </summary>
		BoolCfg  SupportCustomConfiguration
		{ 
			get;		
		}
		EnabledStatusCfg  Enabled
		{ 
			get;		
		}
		BoolCfg  CacheEnabled
		{ 
			get;		
		}
		BoolCfg  ThreadSafe
		{ 
			get;		
		}
		StringsCfg  SupportedExtensions
		{ 
			get;		
		}
		StringsCfg  UnsupportedExtensions
		{ 
			get;		
		}
		IntegerCfg  Priority
		{ 
			get;		
		}

		ProviderProperty[] Properties();
	}
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public interface IFilePropertyServiceCustomConfiguration
	{
		/// <summary>
		/// Both get and set, so a BlockPropertyCfg copy changed by the caller can be stored back
		/// here.
		/// </summary>
		BlockPropertyCfg  BlockPropertyConfiguration
		{ 
			get;			
			set;
		}
		string  ProviderCustomConfigurationFilePath
		{ 
			get;		
		}
		

	}

	/// <summary>
	/// None is zero, so a default FileProperty reports no read or write access.
	/// </summary>
	[
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public enum ReadWriteEnum
	{
			None,
			Read,
			ReadAndWrite
	}


}
