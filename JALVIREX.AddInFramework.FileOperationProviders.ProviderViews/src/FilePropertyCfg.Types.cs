using System.Xml.Serialization;

// Element types of the FilePropertyCfg schema that FilePropertyCfg.Designer.cs uses and does not hold.

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgAdd {
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string key { get; set; }

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string value { get; set; }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgPropertyConfigurationUnknownPropertySetDataType {
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string name { get; set; }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgPropertyConfigurationPropertySet {
	/// <remarks/>
	public FilePropertyCfgPropertyConfigurationPropertySetDefaultFilePropDefAttributes DefaultFilePropDefAttributes { get; set; }

	/// <remarks/>
	[System.Xml.Serialization.XmlArrayItemAttribute("FilePropDef", IsNullable=false)]
	public FilePropertyCfgPropertyConfigurationPropertySetFilePropDef[] FilePropDefs { get; set; }

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string id { get; set; }

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string name { get; set; }
}
