/*
 * Holds one file property as a flat set of public fields, so that test data can be written to and
 * read from XML. It also builds that form from an add-in framework property object by copying each
 * field one to one. The struct has the same name as the imported framework type. Inside this
 * namespace, an unqualified FileProperty therefore means this struct, and the framework type has
 * to be named in full.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using System;
using System.Xml.Serialization;

namespace JALVIREX.SDK.UnitTest.DataType
{
	[Serializable]
	[XmlType(TypeName = "FileProperty")]
	public struct FileProperty
	{
		[XmlElement("PropId")]
		public string PropId;

		[XmlElement("PropSetId")]
		public string PropSetId;

		[XmlElement("Value")]
		public object Value;

		[XmlElement("Name")]
		public string Name;

		[XmlElement("DisplayName")]
		public string DisplayName;

		[XmlElement("PropertyDataType")]
		public DataTypeEnum PropertyDataType;

		[XmlElement("ReadWrite")]
		public ReadWriteEnum ReadWrite;

		[XmlElement("CanRemove")]
		public bool CanRemove;

		[XmlElement("CanCreateNew")]
		public bool CanCreateNew;

		[XmlElement("Classification")]
		public ClassificationEnum Classification;

		[XmlElement("GlobalKey")]
		public string GlobalKey;

		[XmlElement("Tag")]
		public object Tag;

		[XmlElement("ProviderId")]
		public string ProviderId;

		[XmlElement("IsDefined")]
		public bool IsDefined;

		/// <summary>
		/// The parameter order differs from the field order: propertyDataType comes third, before
		/// value. Positional calls must follow this signature rather than the field list.
		/// </summary>
		public FileProperty(string propId, string propSetId, DataTypeEnum propertyDataType, object value, string name, string displayName, ReadWriteEnum readWrite, bool canRemove, bool canCreateNew, ClassificationEnum classification, string globalKey, object tag, string providerId, bool isDefined)
		{
			this.PropId = propId;
			this.PropSetId = propSetId;
			this.Value = value;
			this.Name = name;
			this.DisplayName = displayName;
			this.PropertyDataType = propertyDataType;
			this.ReadWrite = readWrite;
			this.CanRemove = canRemove;
			this.CanCreateNew = canCreateNew;
			this.Classification = classification;
			this.GlobalKey = globalKey;
			this.Tag = tag;
			this.ProviderId = providerId;
			this.IsDefined = isDefined;
		}

		/// <summary>
		/// Copies all fourteen fields. Value and Tag are assigned as references, so this struct and
		/// the source share whatever objects those fields point to.
		/// </summary>
		public FileProperty(AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty prop)
		{
			this.PropId = prop.PropId;
			this.PropSetId = prop.PropSetId;
			this.Value = prop.Value;
			this.Name = prop.Name;
			this.DisplayName = prop.DisplayName;
			this.PropertyDataType = prop.PropertyDataType;
			this.ReadWrite = prop.ReadWrite;
			this.CanRemove = prop.CanRemove;
			this.CanCreateNew = prop.CanCreateNew;
			this.Classification = prop.Classification;
			this.GlobalKey = prop.GlobalKey;
			this.Tag = prop.Tag;
			this.ProviderId = prop.ProviderId;
			this.IsDefined = prop.IsDefined;
		}
	}
}
