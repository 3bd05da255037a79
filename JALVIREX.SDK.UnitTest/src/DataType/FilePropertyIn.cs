/*
 * Carries the subset of a file property that is used as input: the property and set IDs plus a
 * typed value. XML serialization writes each one under the element name given on its field.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using System;
using System.Xml.Serialization;

namespace JALVIREX.SDK.UnitTest.DataType
{
	[Serializable]
	[XmlType(TypeName = "FilePropertyIn")]
	public struct FilePropertyIn
	{
		[XmlElement("PropId")]
		public string PropId;

		[XmlElement("PropSetId")]
		public string PropSetId;

		[XmlElement("Value")]
		public object Value;

		[XmlElement("PropertyDataType")]
		public DataTypeEnum PropertyDataType;

		public FilePropertyIn(string propId, string propSetId, DataTypeEnum propertyDataType, object value)
		{
			this.PropId = propId;
			this.PropSetId = propSetId;
			this.Value = value;
			this.PropertyDataType = propertyDataType;
		}
	}
}
