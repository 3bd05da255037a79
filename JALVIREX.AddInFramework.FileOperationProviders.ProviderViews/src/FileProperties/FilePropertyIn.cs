using System.CodeDom.Compiler;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
	/// <summary>
	/// Class to contain FilePropertyIn data.
	/// </summary>
	[Serializable]
	[GeneratedCode( "PipelineBuilder", "1.0.0.0" )]
	public struct FilePropertyIn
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
		/// Constructor for the FilePropertyIn class.
		/// </summary>
		/// <param name="propId"></param>
		/// <param name="propSetId"></param>
		/// <param name="propertyDataType"></param>
		/// <param name="value"></param>
		public FilePropertyIn( string propId, string propSetId, DataTypeEnum propertyDataType, object value )
		{
			_propId = propId;

			_propSetId = propSetId;

			_propertyDataType = propertyDataType;

			_value = value;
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
		/// Gets the Value value.
		/// </summary>
		/// <returns></returns>
		public object Value
		{
			get
			{
				return _value;
			}
		}
	}
}
