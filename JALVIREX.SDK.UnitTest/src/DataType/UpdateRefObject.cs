/*
 * Describes reference-update cases and their results as serializable data. UpdateRefObject holds
 * the input: a directory, FileReferenceIn entries with plain path strings, provider property
 * pairs, an exception text and result properties. UpdatedRefResultObjectList gathers two kinds of
 * entries: UpdatedRefResultObject entries, each listing UpdatedFileReference outcomes for one
 * provider, and UpdatedComposedRefResultObject entries, which list composed references. Each class
 * has a public parameterless constructor for XmlSerializer and a GetObjectData method for
 * ISerializable formatters. Three of the four also have a private constructor that reads the same
 * keys back.
 */
using JALVIREX.SDK.UnitTest.Utils;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JALVIREX.SDK.UnitTest.DataType
{
	[System.Serializable]
	public sealed class UpdateRefObject : ISerializable
	{
		[XmlElement("Directory")]
		public string Directory;

		/// <summary>
		/// Each FileReferenceIn carries a plain path string and an optional absolute-path flag,
		/// instead of the PathObject used by FileReference.
		/// </summary>
		[XmlElement("Reference")]
		public FileReferenceIn[] Refs;

		[XmlElement("Property")]
		public List<SerializableKeyValuePair<string, string>> Props;

		[XmlElement("Exception")]
		public string Exception;

		[XmlElement("ResultProperties")]
		public ProviderPropertyResult[] ResultProperties;
		
		public UpdateRefObject()
		{ }

		/// <summary>
		/// The expectedException argument is stored in the field named Exception, which the XML
		/// element and the binary key also call Exception.
		/// </summary>
		public UpdateRefObject(string path, FileReferenceIn[] references, List<SerializableKeyValuePair<string, string>> properties, string expectedException, ProviderPropertyResult[] resultProperties)
		{
			this.Directory = path;
			this.Refs = references;
			this.Props = properties;
			this.Exception = expectedException;
			this.ResultProperties = resultProperties;
		}

		/// <summary>
		/// Values are read in a different order from the one GetObjectData writes them in. This
		/// works because SerializationInfo looks up each value by name, but every name must match
		/// the written key exactly or GetValue throws SerializationException.
		/// </summary>
		private UpdateRefObject(SerializationInfo info, StreamingContext context)
		{
			this.Directory = (string)info.GetValue("Directory", typeof(string));
			this.Props = (List<SerializableKeyValuePair<string, string>>)info.GetValue("Property", typeof(List<SerializableKeyValuePair<string, string>>));
			this.Refs = (FileReferenceIn[])info.GetValue("Reference", typeof(FileReferenceIn[]));
			this.Exception = (string)info.GetValue("Exception", typeof(string));
			this.ResultProperties = (ProviderPropertyResult[])info.GetValue("ResultProperties", typeof(ProviderPropertyResult[]));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Directory", this.Directory, typeof(string));
			info.AddValue("Reference", this.Refs, typeof(FileReferenceIn[]));
			info.AddValue("Property", this.Props, typeof(List<SerializableKeyValuePair<string, string>>));
			info.AddValue("Exception", this.Exception, typeof(string));
			info.AddValue("ResultProperties", this.ResultProperties, typeof(ProviderPropertyResult[]));
		}
	}

	[System.Serializable]
	public sealed class UpdatedRefResultObjectList : ISerializable
	{
		/// <summary>
		/// XmlElement flattens the two arrays into repeated UpdatedRefResultObject and
		/// UpdatedComposedRefResultObject elements directly under the list element.
		/// </summary>
		[XmlElement("UpdatedRefResultObject")]
		public UpdatedRefResultObject[] UpdatedRefResultObjs;

		[XmlElement("UpdatedComposedRefResultObject")]
		public UpdatedComposedRefResultObject[] UpdatedComposedRefResultObjs;

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("UpdatedRefResultObject", UpdatedRefResultObjs, typeof(UpdatedRefResultObject[]));
			info.AddValue("UpdatedComposedRefResultObject", UpdatedComposedRefResultObjs, typeof(UpdatedComposedRefResultObject[]));
		}

		public UpdatedRefResultObjectList()
		{ }
	}

	[System.Serializable]
	public sealed class UpdatedComposedRefResultObject : ISerializable
	{
		[XmlElement("Directory")]
		public string Directory;

		[XmlElement("UpdatedComposedReferences")]
		public ComposedFileReference[] UpdatedComposedFileReferences;

		public UpdatedComposedRefResultObject()
		{ }

		/// <summary>
		/// The binary key UpdatedComposedFileReferences differs from the XML element name
		/// UpdatedComposedReferences. Only GetObjectData and this constructor need to agree on it.
		/// </summary>
		private UpdatedComposedRefResultObject(SerializationInfo info, StreamingContext context)
		{
			Directory = (string)info.GetValue("Directory", typeof(string));
			UpdatedComposedFileReferences = (ComposedFileReference[])info.GetValue("UpdatedComposedFileReferences", typeof(ComposedFileReference[]));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Directory", Directory, typeof(string));
			info.AddValue("UpdatedComposedFileReferences", UpdatedComposedFileReferences, typeof(JALVIREX.Service.Contracts.ComposedFileReference[]));
		}
	}

	[System.Serializable]
	public sealed class UpdatedRefResultObject : ISerializable
	{
		[XmlElement("Directory")]
		public string Directory;

		/// <summary>
		/// Names the provider whose outcomes this object holds.
		/// </summary>
		[XmlElement("ProviderName")]
		public string ProviderName;

		[XmlElement("UpdatedReferences")]
		public UpdatedFileReference[] UpdatedFileReferences;

		[XmlElement("Property")]
		public List<SerializableKeyValuePair<string, string>> Props;

		[XmlElement("Exception")]
		public string Exception;

		[XmlElement("ResultProperties")] 
		public ProviderPropertyResult[] ResultProperties;
		
		public UpdatedRefResultObject()
		{ }

		/// <summary>
		/// Reads back the six values that GetObjectData writes, using the same keys.
		/// UpdatedFileReferences uses its field name as the key, while its XML element is named
		/// UpdatedReferences.
		/// </summary>
		private UpdatedRefResultObject(SerializationInfo info, StreamingContext context)
		{
			Directory = (string)info.GetValue("Directory", typeof(string));
			ProviderName = (string)info.GetValue("ProviderName", typeof(string));
			Props = (List<SerializableKeyValuePair<string, string>>)info.GetValue("Property", typeof(List<SerializableKeyValuePair<string, string>>));
			UpdatedFileReferences = (UpdatedFileReference[])info.GetValue("UpdatedFileReferences", typeof(UpdatedFileReference[]));
			Exception = (string)info.GetValue("Exception", typeof(string));
			ResultProperties = (ProviderPropertyResult[])info.GetValue("ResultProperties", typeof(ProviderPropertyResult[]));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Directory", Directory, typeof(string));
			info.AddValue("ProviderName", ProviderName, typeof(string));
			info.AddValue("UpdatedFileReferences", UpdatedFileReferences, typeof(JALVIREX.Service.Contracts.UpdatedFileReference[]));
			info.AddValue("Property", Props, typeof(List<SerializableKeyValuePair<string, string>>));
			info.AddValue("Exception", Exception, typeof(string));
			info.AddValue("ResultProperties", ResultProperties, typeof(ProviderPropertyResult[]));
		}
	}
}
