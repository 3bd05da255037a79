using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/", IsNullable=false)]
public class FilePropertyCfg {

	private FilePropertyCfgPropertyConfiguration propertyConfigurationField;

	private FilePropertyCfgAdd[] settingsField;

	/// <remarks/>
	public FilePropertyCfgPropertyConfiguration PropertyConfiguration {
		get {
			return this.propertyConfigurationField;
		}
		set {
			this.propertyConfigurationField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlArrayItemAttribute("add", IsNullable=false)]
	public FilePropertyCfgAdd[] Settings {
		get {
			return this.settingsField;
		}
		set {
			this.settingsField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgPropertyConfiguration {

	private FilePropertyCfgPropertyConfigurationUnknownPropertySet unknownPropertySetField;

	private FilePropertyCfgPropertyConfigurationPropertySet[] knownPropertySetsField;

	private FilePropertyCfgPropertyConfigurationCustomProperties customPropertiesField;

	/// <remarks/>
	public FilePropertyCfgPropertyConfigurationUnknownPropertySet UnknownPropertySet {
		get {
			return this.unknownPropertySetField;
		}
		set {
			this.unknownPropertySetField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlArrayItemAttribute("PropertySet", IsNullable=false)]
	public FilePropertyCfgPropertyConfigurationPropertySet[] KnownPropertySets {
		get {
			return this.knownPropertySetsField;
		}
		set {
			this.knownPropertySetsField = value;
		}
	}

	/// <remarks/>
	public FilePropertyCfgPropertyConfigurationCustomProperties CustomProperties {
		get {
			return this.customPropertiesField;
		}
		set {
			this.customPropertiesField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgPropertyConfigurationUnknownPropertySet {

	private FilePropertyCfgPropertyConfigurationUnknownPropertySetDataType[] dataTypesField;

	private FilePropertyCfgPropertyConfigurationUnknownPropertySetDefaultFilePropDefAttributes defaultFilePropDefAttributesField;

	private bool supportedField;

	/// <remarks/>
	[System.Xml.Serialization.XmlArrayItemAttribute("DataType", IsNullable=false)]
	public FilePropertyCfgPropertyConfigurationUnknownPropertySetDataType[] DataTypes {
		get {
			return this.dataTypesField;
		}
		set {
			this.dataTypesField = value;
		}
	}

	/// <remarks/>
	public FilePropertyCfgPropertyConfigurationUnknownPropertySetDefaultFilePropDefAttributes DefaultFilePropDefAttributes {
		get {
			return this.defaultFilePropDefAttributesField;
		}
		set {
			this.defaultFilePropDefAttributesField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public bool supported {
		get {
			return this.supportedField;
		}
		set {
			this.supportedField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgPropertyConfigurationUnknownPropertySetDefaultFilePropDefAttributes {

	private string rwField;

	private bool canCreateNewField;

	private string displayNameSuffixField;

	private string classificationField;

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string rw {
		get {
			return this.rwField;
		}
		set {
			this.rwField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public bool canCreateNew {
		get {
			return this.canCreateNewField;
		}
		set {
			this.canCreateNewField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string displayNameSuffix {
		get {
			return this.displayNameSuffixField;
		}
		set {
			this.displayNameSuffixField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string classification {
		get {
			return this.classificationField;
		}
		set {
			this.classificationField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgPropertyConfigurationPropertySetDefaultFilePropDefAttributes {

	private string rwField;

	private bool canCreateNewField;

	private bool canCreateNewFieldSpecified;

	private string displayNameSuffixField;

	private string classificationField;

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string rw {
		get {
			return this.rwField;
		}
		set {
			this.rwField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public bool canCreateNew {
		get {
			return this.canCreateNewField;
		}
		set {
			this.canCreateNewField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool canCreateNewSpecified {
		get {
			return this.canCreateNewFieldSpecified;
		}
		set {
			this.canCreateNewFieldSpecified = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string displayNameSuffix {
		get {
			return this.displayNameSuffixField;
		}
		set {
			this.displayNameSuffixField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string classification {
		get {
			return this.classificationField;
		}
		set {
			this.classificationField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgPropertyConfigurationPropertySetFilePropDef {

	private string idField;

	private string dataTypeField;

	private string rwField;

	private bool canRemoveField;

	private bool canRemoveFieldSpecified;

	private bool canCreateNewField;

	private bool canCreateNewFieldSpecified;

	private string displayNameField;

	private string classificationField;

	private string globalKeyField;

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string id {
		get {
			return this.idField;
		}
		set {
			this.idField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string dataType {
		get {
			return this.dataTypeField;
		}
		set {
			this.dataTypeField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string rw {
		get {
			return this.rwField;
		}
		set {
			this.rwField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public bool canRemove {
		get {
			return this.canRemoveField;
		}
		set {
			this.canRemoveField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool canRemoveSpecified {
		get {
			return this.canRemoveFieldSpecified;
		}
		set {
			this.canRemoveFieldSpecified = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public bool canCreateNew {
		get {
			return this.canCreateNewField;
		}
		set {
			this.canCreateNewField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool canCreateNewSpecified {
		get {
			return this.canCreateNewFieldSpecified;
		}
		set {
			this.canCreateNewFieldSpecified = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string displayName {
		get {
			return this.displayNameField;
		}
		set {
			this.displayNameField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string classification {
		get {
			return this.classificationField;
		}
		set {
			this.classificationField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string globalKey {
		get {
			return this.globalKeyField;
		}
		set {
			this.globalKeyField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://AutodeskDM/Schemas/Design/Jalvirex/01/04/2010/")]
public class FilePropertyCfgPropertyConfigurationCustomProperties {

	private bool supportedField;

	private string propSetIdField;

	private string dataTypesField;

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public bool supported {
		get {
			return this.supportedField;
		}
		set {
			this.supportedField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string propSetId {
		get {
			return this.propSetIdField;
		}
		set {
			this.propSetIdField = value;
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute]
	public string dataTypes {
		get {
			return this.dataTypesField;
		}
		set {
			this.dataTypesField = value;
		}
	}
}
