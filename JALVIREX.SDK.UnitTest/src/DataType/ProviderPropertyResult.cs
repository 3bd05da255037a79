/*
 * Holds the test-case records that provider tests read from XML and check against provider
 * results: a file path, provider properties as key/value pairs, expected file properties or
 * exception text, and expected result properties. Each class can be written in two ways: by
 * XmlSerializer through its public fields and XmlElement names, or through ISerializable, where
 * GetObjectData stores each field under a string key. Where a class has a private deserialization
 * constructor, that constructor reads the same keys back. The keys reuse the XML element names, so
 * a key changed in only one of the two places makes GetValue throw SerializationException on read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.SDK.UnitTest.Utils;
using FileProperties = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.SDK.UnitTest.DataType
{
   /// <summary>
   /// Inside this namespace the simple name ProviderPropertyResult means this class, not the
   /// provider view type of the same name, so code here that needs the provider type must qualify
   /// it.
   /// </summary>
   [Serializable]
   [XmlType(TypeName = "ProviderPropertyResult")]
   public class ProviderPropertyResult : ISerializable
   {
      [XmlElement("Name")]
      public String Name;

      [XmlElement("Value")]
      public String Value;

      [XmlElement("IsGlobal")]
      public Boolean IsGlobal;

      /// <summary>
      /// Nullable, so a test case can leave this unset, which is a different state from an explicit
      /// false.
      /// </summary>
      [XmlElement("TranslateValueToFullPath")]
      public Boolean? TranslateValueToFullPath;

      /// <summary>
      /// XmlSerializer needs a public parameterless constructor to create instances before it fills
      /// the fields.
      /// </summary>
      public ProviderPropertyResult()
      {
      }

      public ProviderPropertyResult(String name, String value, Boolean isGlobal, Boolean? translateValueToFullPath)
      {
         Name = name;
         Value = value;
         IsGlobal = isGlobal;
         TranslateValueToFullPath = translateValueToFullPath;
      }

      /// <summary>
      /// Copies Name, Value and IsGlobal from the provider's result, while the translate flag comes
      /// from the caller rather than from provPropResult. The partly qualified type name resolves
      /// through the enclosing JALVIREX namespace.
      /// </summary>
      public ProviderPropertyResult(AddInFramework.FileOperationProviders.ProviderViews.ProviderPropertyResult provPropResult, Boolean? translateValueToFullPath)
      {
         Name = provPropResult.Name;
         Value = provPropResult.Value;
         IsGlobal = provPropResult.IsGlobal;
         TranslateValueToFullPath = translateValueToFullPath;
      }

      /// <summary>
      /// Called by the formatter for ISerializable types, and it reads exactly the four keys that
      /// GetObjectData writes.
      /// </summary>
      private ProviderPropertyResult(SerializationInfo info, StreamingContext context)
      {
         Name = (String)info.GetValue("Name", typeof(String));
         Value = (String)info.GetValue("Value", typeof(String));
         IsGlobal = (Boolean)info.GetValue("IsGlobal", typeof(Boolean));
         // If the stored value was null, the cast to Boolean? gives null back, so an unset flag
         // survives the round trip.
         TranslateValueToFullPath = (Boolean?)info.GetValue("TranslateValueToFullPath", typeof(Boolean?));
      }

      /// <summary>
      /// The matching deserialization constructor reads these values back through
      /// ISerializable. XML reading uses the public fields instead.
      /// </summary>
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("Name", Name, typeof(String));
         info.AddValue("Value", Value, typeof(String));
         info.AddValue("IsGlobal", IsGlobal, typeof(Boolean));
         info.AddValue("TranslateValueToFullPath", TranslateValueToFullPath, typeof(Boolean?));
      }
   }


   /// <summary>
   /// Class for getting File Properties of multiple input files.
   /// </summary>
   [Serializable]
   public sealed class GetFilePropObjectList : ISerializable
   {
      /// <summary>
      /// With XmlElement on an array, each item is written as a repeated GetFilePropObject element
      /// directly inside the parent, with no wrapping array element.
      /// </summary>
      [XmlElement("GetFilePropObject")]
      public GetFilePropObject[] GetFilePropObjs;

      //use when serializing
      #region ISerializable Members
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("GetFilePropObject", GetFilePropObjs, typeof(GetFilePropObject[]));
      }
      #endregion
   }

   /// <summary>
   /// Class for getting File Properties of input file.
   /// </summary>
   [Serializable]
   public sealed class GetFilePropObject : ISerializable
   {
      [XmlElement("FilePath")]
      public String FilePath;

      /// <summary>
      /// The list is flattened the same way: each pair becomes its own ProviderProperty element.
      /// </summary>
      [XmlElement("ProviderProperty")]
      public List<SerializableKeyValuePair<string, string>> Props;

      /// <summary>
      /// A plain count held apart from FileProps, so it is not derived from the array length and
      /// both are stored as given.
      /// </summary>
      [XmlElement("NumberOfFileProperties")]
      public Int32 NoOfFileProps;

      [XmlElement("FileProperties")]
      public FileProperty[] FileProps;

      [XmlElement("ExpectedException")]
      public String ExpectedEx;

      [XmlElement("ResultProperties")]
      public ProviderPropertyResult[] ResultProperties;

      public GetFilePropObject()
      {
      }

      /// <summary>
      /// resultProperties is optional and stays null when omitted, which the serializers store as a
      /// null entry.
      /// </summary>
      public GetFilePropObject(String path, List<SerializableKeyValuePair<string, string>> properties,
         Int32 numberOfFileProps, FileProperty[] fileProps, String expectedException, ProviderPropertyResult[] resultProperties = null)
      {
         FilePath = path;
         Props = properties;
         NoOfFileProps = numberOfFileProps;
         FileProps = fileProps;
         ExpectedEx = expectedException;
         ResultProperties = resultProperties;
      }

      #region Serialization
      /// <summary>
      /// Serialization logic to deserialize GetFilePropObject objects
      /// </summary>
      private GetFilePropObject(SerializationInfo info, StreamingContext context)
      {
         FilePath = (String)info.GetValue("FilePath", typeof(String));
         // The key is "ProviderProperty", the XML element name, not the field name Props, and
         // GetObjectData uses the same key.
         Props = (List<SerializableKeyValuePair<string, string>>)info.GetValue("ProviderProperty", typeof(List<SerializableKeyValuePair<string, string>>));
         NoOfFileProps = (Int32)info.GetValue("NumberOfFileProperties", typeof(Int32));
         FileProps = (FileProperty[])info.GetValue("FileProperties", typeof(FileProperty[]));
         ExpectedEx = (String)info.GetValue("ExpectedException", typeof(String));
         // GetValue throws if a key is absent, so data written without ResultProperties cannot be
         // read back by this constructor.
         ResultProperties = (ProviderPropertyResult[])info.GetValue("ResultProperties", typeof(ProviderPropertyResult[]));
      }

      //use when serializing
      #region ISerializable Members

      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("FilePath", FilePath, typeof(String));
         info.AddValue("ProviderProperty", Props, typeof(List<SerializableKeyValuePair<string, string>>));
         info.AddValue("NumberOfFileProperties", NoOfFileProps, typeof(Int32));
         info.AddValue("FileProperties", FileProps, typeof(FileProperty[]));
         info.AddValue("ExpectedException", ExpectedEx, typeof(String));
         info.AddValue("ResultProperties", ResultProperties, typeof(ProviderPropertyResult[]));
      }

      #endregion

      #endregion
   }

   /// <summary>
   /// Class for updating File Properties of input file.
   /// </summary>
   [Serializable]
   public sealed class UpdateFilePropObject : ISerializable
   {
      [XmlElement("FilePath")]
      public String FilePath;

      [XmlElement("ProviderProperty")]
      public List<SerializableKeyValuePair<string, string>> Props;

      /// <summary>
      /// Update cases carry FilePropertyIn input values, while GetFilePropObject carries
      /// FileProperty values to compare against.
      /// </summary>
      [XmlElement("FileProperties")]
      public FilePropertyIn[] FileProps;

      [XmlElement("Exception")]
      public String Exception;

      [XmlElement("ResultProperties")]
      public ProviderPropertyResult[] ResultProperties;

      /// <summary>
      /// Required by XmlSerializer, as with the other record types here.
      /// </summary>
      public UpdateFilePropObject()
      {
      }

      public UpdateFilePropObject(String path, List<SerializableKeyValuePair<string, string>> properties,
         FilePropertyIn[] fileProps, String exception, ProviderPropertyResult[] resultProperties = null)
      {
         FilePath = path;
         Props = properties;
         FileProps = fileProps;
         Exception = exception;
         ResultProperties = resultProperties;
      }

      #region Serialization
      /// <summary>
      /// Serialization logic to deserialize UpdateFilePropObject objects
      /// </summary>
      private UpdateFilePropObject(SerializationInfo info, StreamingContext context)
      {
         FilePath = (String)info.GetValue("FilePath", typeof(String));
         Props = (List<SerializableKeyValuePair<string, string>>)info.GetValue("ProviderProperty", typeof(List<SerializableKeyValuePair<string, string>>));
         FileProps = (FilePropertyIn[])info.GetValue("FileProperties", typeof(FilePropertyIn[]));
         // The key is "Exception" here, whereas GetFilePropObject stores its exception text under
         // "ExpectedException".
         Exception = (String)info.GetValue("Exception", typeof(String));
         ResultProperties = (ProviderPropertyResult[])info.GetValue("ResultProperties", typeof(ProviderPropertyResult[]));
      }

      //use when serializing
      #region ISerializable Members
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("FilePath", FilePath, typeof(String));
         info.AddValue("ProviderProperty", Props, typeof(List<SerializableKeyValuePair<string, string>>));
         info.AddValue("FileProperties", FileProps, typeof(FilePropertyIn[]));
         info.AddValue("Exception", Exception, typeof(String));
         info.AddValue("ResultProperties", ResultProperties, typeof(ProviderPropertyResult[]));
      }
      #endregion

      #endregion
   }

   /// <summary>
   /// Class for getting custom File Properties of multiple input files.
   /// </summary>
   [Serializable]
   public sealed class UpdatedFilePropResultObjectList : ISerializable
   {
      /// <summary>
      /// Like GetFilePropObjectList, this only wraps an array whose items are written as repeated
      /// UpdatedFilePropResultObject elements.
      /// </summary>
      [XmlElement("UpdatedFilePropResultObject")]
      public UpdatedFilePropResultObject[] UpdatedFilePropResultObjs;

      //use when serializing
      #region ISerializable Members
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("UpdatedFilePropResultObject", UpdatedFilePropResultObjs, typeof(UpdatedFilePropResultObject[]));
      }
      #endregion
   }

   /// <summary>
   /// Class for getting custom File Properties of input file.
   /// </summary>
   [Serializable]
   public sealed class UpdatedFilePropResultObject : ISerializable
   {
      [XmlElement("FilePath")]
      public String FilePath;

      /// <summary>
      /// The field is named Name, but both the XML element and the serialization key are
      /// "ProviderName".
      /// </summary>
      [XmlElement("ProviderName")]
      public String Name;

      [XmlElement("ProviderProperty")]
      public List<SerializableKeyValuePair<string, string>> Props;

      [XmlElement("Exception")]
      public String Exception;

      [XmlElement("ResultProperties")]
      public ProviderPropertyResult[] ResultProperties;

      [XmlElement("UpdatedFileProperties")]
      public UpdatedFileProperty[] UpdatedFileProperties;

      #region Serialization
      /// <summary>
      /// Default constructor
      /// </summary>
      public UpdatedFilePropResultObject()
      {
      }

      /// <summary>
      /// Serialization logic to deserialize UpdatedFilePropResultObject objects
      /// </summary>
      private UpdatedFilePropResultObject(SerializationInfo info, StreamingContext context)
      {
         FilePath = (String)info.GetValue("FilePath", typeof(String));
         Name = (String)info.GetValue("ProviderName", typeof(String));
         Props = (List<SerializableKeyValuePair<string, string>>)info.GetValue("ProviderProperty", typeof(List<SerializableKeyValuePair<string, string>>));
         // The constructor reads the keys in a different order from the one GetObjectData writes
         // them in. That is harmless, because SerializationInfo looks values up by name.
         UpdatedFileProperties = (UpdatedFileProperty[])info.GetValue("UpdatedFileProperties", typeof(UpdatedFileProperty[]));
         Exception = (String)info.GetValue("Exception", typeof(String));
         ResultProperties = (ProviderPropertyResult[])info.GetValue("ResultProperties", typeof(ProviderPropertyResult[]));
      }

      //use when serializing
      #region ISerializable Members
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("FilePath", FilePath, typeof(String));
         info.AddValue("ProviderName", Name, typeof(String));
         info.AddValue("ProviderProperty", Props, typeof(List<SerializableKeyValuePair<string, string>>));
         info.AddValue("UpdatedFileProperties", UpdatedFileProperties, typeof(Service.Contracts.UpdatedFileProperty[]));
         info.AddValue("Exception", Exception, typeof(String));
         info.AddValue("ResultProperties", ResultProperties, typeof(ProviderPropertyResult[]));
      }
      #endregion

      #endregion
   }

   /// <summary>
   /// Class for creating custom File Property Definition of input file.
   /// </summary>
   [Serializable]
   public sealed class CreateCustomPropDefObject : ISerializable
   {
      [XmlElement("FilePath")]
      public String FilePath;

      [XmlElement("PropDisplayName")]
      public String PropDisplayName;

      /// <summary>
      /// XmlSerializer writes an enum field as the member's name, so renaming an enum member breaks
      /// existing XML files.
      /// </summary>
      [XmlElement("PropertyDataType")]
      public FileProperties.DataTypeEnum PropertyDataType;

      [XmlElement("Exception")]
      public String Exception;

      /// <summary>
      /// Typed as object, so XmlSerializer records the runtime type with an xsi:type attribute,
      /// which lets primitive values such as strings or integers round-trip.
      /// </summary>
      [XmlElement("Value")]
      public object Value;

      public CreateCustomPropDefObject()
      {
      }

      public CreateCustomPropDefObject(String path, String displayName, FileProperties.DataTypeEnum dataType, object val, String exception)
      {
         FilePath = path;
         PropDisplayName = displayName;
         PropertyDataType = dataType;
         Value = val;
         Exception = exception;
      }

      #region Serialization
      /// <summary>
      /// Serialization logic to deserialize CreateCustomPropDefObject objects
      /// </summary>
      private CreateCustomPropDefObject(SerializationInfo info, StreamingContext context)
      {
         FilePath = (String)info.GetValue("FilePath", typeof(String));
         PropDisplayName = (String)info.GetValue("PropDisplayName", typeof(String));
         PropertyDataType = (FileProperties.DataTypeEnum)info.GetValue("PropertyDataType", typeof(FileProperties.DataTypeEnum));
         // Read back as object with no cast, so the value keeps whatever runtime type was stored.
         this.Value = info.GetValue("Value", typeof(object));
         Exception = (String)info.GetValue("Exception", typeof(String));
      }

      //use when serializing
      #region ISerializable Members
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("FilePath", FilePath, typeof(String));
         info.AddValue("PropDisplayName", PropDisplayName, typeof(String));
         info.AddValue("PropertyDataType", PropertyDataType, typeof(FileProperties.DataTypeEnum));
         // Stored as object, so a value of a type the formatter cannot serialize makes
         // serialization fail at this point.
         info.AddValue("Value", Value, typeof(object));
         info.AddValue("Exception", Exception, typeof(String));
      }
      #endregion

      #endregion
   }

}
