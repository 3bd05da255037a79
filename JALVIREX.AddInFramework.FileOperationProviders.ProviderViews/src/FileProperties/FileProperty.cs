using System.CodeDom.Compiler;
using System;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
	/// <summary>
	/// Class to contain FileProperty data.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct FileProperty
	{
		/// <summary>
		/// Private property.
		/// </summary>
		private string _propId;

		/// <summary>
		/// Private property.
		/// </summary>
		private string _propSetId;

		/// <summary>
		/// Private property.
		/// </summary>
		private DataTypeEnum _propertyDataType;

		/// <summary>
		/// Private property.
		/// </summary>
		private object _value;

		/// <summary>
		/// Private property.
		/// </summary>
		private string _name;

		/// <summary>
		/// Private property.
		/// </summary>
		private string _displayName;

		/// <summary>
		/// Private property.
		/// </summary>
		private ReadWriteEnum _readWrite;

		/// <summary>
		/// Private property.
		/// </summary>
		private bool _canRemove;

		/// <summary>
		/// Private property.
		/// </summary>
		private bool _canCreateNew;

		/// <summary>
		/// Private property.
		/// </summary>
		private ClassificationEnum _classification;

		/// <summary>
		/// Private property.
		/// </summary>
		private string _globalKey;

		/// <summary>
		/// Private property.
		/// </summary>
		private object _tag;

		/// <summary>
		/// Private property.
		/// </summary>
		private string _providerId;

		/// <summary>
		/// Private property.
		/// </summary>
		private bool _isDefined;

		/// <summary>
		/// Private property.
		/// </summary>
		private Exception _exception;

		/// <summary>
		/// Constructor for the FileProperty class.
		/// </summary>
		/// <param name="propId"></param>
		/// <param name="propSetId"></param>
		/// <param name="propertyDataType"></param>
		/// <param name="value"></param>
		/// <param name="name"></param>
		/// <param name="displayName"></param>
		/// <param name="readWrite"></param>
		/// <param name="canRemove"></param>
		/// <param name="canCreateNew"></param>
		/// <param name="classification"></param>
		/// <param name="globalKey"></param>
		/// <param name="tag"></param>
		/// <param name="providerId"></param>
		/// <param name="isDefined"></param>
		/// <param name="exception"></param>
		public FileProperty( string propId, string propSetId, DataTypeEnum propertyDataType, object value, string name,
			string displayName, ReadWriteEnum readWrite, bool canRemove, bool canCreateNew, ClassificationEnum classification,
			string globalKey, object tag, string providerId, bool isDefined, Exception exception )
		{
			_propId = propId;

			_propSetId = propSetId;

			_propertyDataType = propertyDataType;

			_value = value;

			_name = name;

			_displayName = displayName;

			_readWrite = readWrite;

			_canRemove = canRemove;

			_canCreateNew = canCreateNew;

			_classification = classification;

			_globalKey = globalKey;

			_tag = tag;

			_providerId = providerId;

			_isDefined = isDefined;

			_exception = exception;
		}

		/// <summary>
		/// Gets the PropId value.
		/// </summary>
		/// <returns></returns>
		public string PropId
		{
			get
			{
				return _propId;
			}
		}

		/// <summary>
		/// Gets the PropSetId value.
		/// </summary>
		/// <returns></returns>
		public string PropSetId
		{
			get
			{
				return _propSetId;
			}
		}

		/// <summary>
		/// Gets or sets the Value value.
		/// </summary>
		/// <returns></returns>
		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// Gets the Name value.
		/// </summary>
		/// <returns></returns>
		public string Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// Gets the DisplayName value.
		/// </summary>
		/// <returns></returns>
		public string DisplayName
		{
			get
			{
				return _displayName;
			}
		}

		/// <summary>
		/// Gets the PropertyDataType value.
		/// </summary>
		/// <returns></returns>
		public DataTypeEnum PropertyDataType
		{
			get
			{
				return _propertyDataType;
			}
		}

		/// <summary>
		/// Gets the ReadWrite value.
		/// </summary>
		/// <returns></returns>
		public ReadWriteEnum ReadWrite
		{
			get
			{
				return _readWrite;
			}
		}

		/// <summary>
		/// Gets the CanRemove value.
		/// </summary>
		/// <returns></returns>
		public bool CanRemove
		{
			get
			{
				return _canRemove;
			}
		}

		/// <summary>
		/// Gets the CanCreateNew value.
		/// </summary>
		/// <returns></returns>
		public bool CanCreateNew
		{
			get
			{
				return _canCreateNew;
			}
		}

		/// <summary>
		/// Gets the Classification value.
		/// </summary>
		/// <returns></returns>
		public ClassificationEnum Classification
		{
			get
			{
				return _classification;
			}
		}

		/// <summary>
		/// Gets the GlobalKey value.
		/// </summary>
		/// <returns></returns>
		public string GlobalKey
		{
			get
			{
				return _globalKey;
			}
		}

		/// <summary>
		/// Gets the Tag value.
		/// </summary>
		/// <returns></returns>
		public object Tag
		{
			get
			{
				return _tag;
			}
		}

		/// <summary>
		/// Gets the ProviderId value.
		/// </summary>
		/// <returns></returns>
		public string ProviderId
		{
			get
			{
				return _providerId;
			}
		}

		/// <summary>
		/// Gets the IsDefined value.
		/// </summary>
		/// <returns></returns>
		public bool IsDefined
		{
			get
			{
				return _isDefined;
			}
		}

		/// <summary>
		/// Gets or sets the Exception value.
		/// </summary>
		/// <returns></returns>
		public Exception Exception
		{
			get
			{
				return _exception;
			}
			set
			{
				_exception = value;
			}
		}
	}
}
