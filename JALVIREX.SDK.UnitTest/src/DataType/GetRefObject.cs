/*
 * Describes cases for getting file references as serializable data. GetRefObjectList wraps an
 * array of GetRefObject. Each GetRefObject holds a directory, provider property pairs, reference
 * counts and arrays, an expected exception text and provider results. XmlSerializer reads the
 * public fields and needs the public parameterless constructors. ISerializable formatters call
 * GetObjectData to write named values, and for GetRefObject they call the private constructor to
 * read those values back.
 */
using JALVIREX.SDK.UnitTest.Utils;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JALVIREX.SDK.UnitTest.DataType
{
	[System.Serializable]
	public sealed class GetRefObjectList : ISerializable
	{
		/// <summary>
		/// XmlElement on an array makes XmlSerializer write each item as a sibling GetRefObject
		/// element, with no wrapper element around them.
		/// </summary>
		[XmlElement("GetRefObject")]
		public GetRefObject[] GetRefObjs;

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("GetRefObject", GetRefObjs, typeof(GetRefObject[]));
		}

		public GetRefObjectList()
		{ }
	}

	[System.Serializable]
	public sealed class GetRefObject : ISerializable
	{
		[XmlElement("Directory")]
		public string Directory;

		[XmlElement("Property")]
		public List<SerializableKeyValuePair<string, string>> Props;

		/// <summary>
		/// These counts are fields separate from the Refs and ComposedRefs arrays, and nothing in
		/// this class ties them to the array lengths.
		/// </summary>
		[XmlElement("NumberOfReference")]
		public int NoRefs;

		[XmlElement("Reference")]
		public FileReference[] Refs;

		[XmlElement("NumberOfComposedReference")]
		public int NoComposedRefs;

		[XmlElement("ComposedReference")]
		public ComposedFileReference[] ComposedRefs;

		[XmlElement("ExpectedException")]
		public string ExpectedEx;

		[XmlElement("ProviderResult")]
		public ProviderResult[] ProviderResults;

		[XmlElement("ResultProperties")]
		public ProviderPropertyResult[] ResultProperties;

		public GetRefObject()
		{ }

		/// <summary>
		/// Sets every field except ProviderResults. That field stays null here and is filled only
		/// by deserialization or by direct assignment.
		/// </summary>
		public GetRefObject(string path, List<SerializableKeyValuePair<string, string>> providerProperties, int numberOfReference, FileReference[] references, int noComposedRefs, ComposedFileReference[] composedRefs, string expectedException, ProviderPropertyResult[] resultProperties)
		{
			this.Directory = path;
			this.Props = providerProperties;
			this.NoRefs = numberOfReference;
			this.Refs = references;
			this.NoComposedRefs = noComposedRefs;
			this.ComposedRefs = composedRefs;
			this.ExpectedEx = expectedException;
			this.ResultProperties = resultProperties;
		}

		/// <summary>
		/// Each key read here must match the key written in GetObjectData. GetValue throws
		/// SerializationException when a name is absent, so renaming a key on one side only breaks
		/// reading. The binary key ProviderResults differs from the XML element name
		/// ProviderResult, so the two formats name this field independently.
		/// </summary>
		private GetRefObject(SerializationInfo info, StreamingContext context)
		{
			this.Directory = (string)info.GetValue("Directory", typeof(string));
			this.Props = (List<SerializableKeyValuePair<string, string>>)info.GetValue("Property", typeof(List<SerializableKeyValuePair<string, string>>));
			this.NoRefs = (int)info.GetValue("NumberOfReference", typeof(int));
			this.Refs = (FileReference[])info.GetValue("Reference", typeof(FileReference[]));
			this.NoComposedRefs = (int)info.GetValue("NumberOfComposedReference", typeof(int));
			this.ComposedRefs = (ComposedFileReference[])info.GetValue("ComposedReference", typeof(ComposedFileReference[]));
			this.ExpectedEx = (string)info.GetValue("ExpectedException", typeof(string));
			this.ProviderResults = (ProviderResult[])info.GetValue("ProviderResults", typeof(ProviderResult[]));
			this.ResultProperties = (ProviderPropertyResult[])info.GetValue("ResultProperties", typeof(ProviderPropertyResult[]));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Directory", this.Directory, typeof(string));
			info.AddValue("Property", this.Props, typeof(List<SerializableKeyValuePair<string, string>>));
			info.AddValue("NumberOfReference", this.NoRefs, typeof(int));
			info.AddValue("Reference", this.Refs, typeof(FileReference[]));
			info.AddValue("NumberOfComposedReference", this.NoComposedRefs, typeof(int));
			info.AddValue("ComposedReference", this.ComposedRefs, typeof(ComposedFileReference[]));
			info.AddValue("ExpectedException", this.ExpectedEx, typeof(string));
            info.AddValue("ProviderResults", this.ProviderResults, typeof(ProviderResult[]));
            info.AddValue("ResultProperties", this.ResultProperties, typeof(ProviderPropertyResult[]));
        }
	}
}
