using System.Xml.Serialization;

namespace Autodesk.Civil.RalroNor
{

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ProjectInfoShortcuts {
    
    private ProjectInfoShortcutsShortcut[] shortcutField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Shortcut", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ProjectInfoShortcutsShortcut[] Shortcut {
        get {
            return this.shortcutField;
        }
        set {
            this.shortcutField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ProjectInfoShortcutsShortcut {
    
    private ProjectInfoShortcutsShortcutDwgRelPath[] dwgRelPathField;
    
    private ProjectInfoShortcutsShortcutCriteria[] criteriaField;
    
    private string nameField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DwgRelPath", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ProjectInfoShortcutsShortcutDwgRelPath[] DwgRelPath {
        get {
            return this.dwgRelPathField;
        }
        set {
            this.dwgRelPathField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Criteria", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ProjectInfoShortcutsShortcutCriteria[] Criteria {
        get {
            return this.criteriaField;
        }
        set {
            this.criteriaField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ProjectInfoShortcutsShortcutCriteria {
    
    private ProjectInfoShortcutsShortcutCriteriaFile[] fileField;
    
    private ProjectInfoShortcutsShortcutCriteriaObject[] objectField;
    
    private ProjectInfoShortcutsShortcutCriteriaDisplayProperties[] displayPropertiesField;
    
    private ProjectInfoShortcutsShortcutCriteriaVault[] vaultField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("File", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ProjectInfoShortcutsShortcutCriteriaFile[] File {
        get {
            return this.fileField;
        }
        set {
            this.fileField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Object", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ProjectInfoShortcutsShortcutCriteriaObject[] Object {
        get {
            return this.objectField;
        }
        set {
            this.objectField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DisplayProperties", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ProjectInfoShortcutsShortcutCriteriaDisplayProperties[] DisplayProperties {
        get {
            return this.displayPropertiesField;
        }
        set {
            this.displayPropertiesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Vault", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ProjectInfoShortcutsShortcutCriteriaVault[] Vault {
        get {
            return this.vaultField;
        }
        set {
            this.vaultField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ProjectInfoShortcutsShortcutCriteriaObject {
    
    private string typeField;
    
    private string useTypeField;
    
    private string nameField;
    
    private string useNameField;
    
    private string versionField;
    
    private string useVersionField;
    
    private string handleLowField;
    
    private string handleHighField;
    
    private string useHandleField;
    
    private string parentHandleHighField;
    
    private string parentHandleLowField;
    
    private string visableField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string useType {
        get {
            return this.useTypeField;
        }
        set {
            this.useTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string useName {
        get {
            return this.useNameField;
        }
        set {
            this.useNameField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string useVersion {
        get {
            return this.useVersionField;
        }
        set {
            this.useVersionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string handleLow {
        get {
            return this.handleLowField;
        }
        set {
            this.handleLowField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string handleHigh {
        get {
            return this.handleHighField;
        }
        set {
            this.handleHighField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string useHandle {
        get {
            return this.useHandleField;
        }
        set {
            this.useHandleField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string parentHandleHigh {
        get {
            return this.parentHandleHighField;
        }
        set {
            this.parentHandleHighField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string parentHandleLow {
        get {
            return this.parentHandleLowField;
        }
        set {
            this.parentHandleLowField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string visable {
        get {
            return this.visableField;
        }
        set {
            this.visableField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ProjectInfoShortcutsShortcutCriteriaDisplayProperties {
    
    private string layerField;
    
    private string useLayerField;
    
    private string colorField;
    
    private string useColorField;
    
    private string lineTypeField;
    
    private string useLineTypeField;
    
    private string lineWeightField;
    
    private string useLineWeightField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string layer {
        get {
            return this.layerField;
        }
        set {
            this.layerField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string useLayer {
        get {
            return this.useLayerField;
        }
        set {
            this.useLayerField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string color {
        get {
            return this.colorField;
        }
        set {
            this.colorField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string useColor {
        get {
            return this.useColorField;
        }
        set {
            this.useColorField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string lineType {
        get {
            return this.lineTypeField;
        }
        set {
            this.lineTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string useLineType {
        get {
            return this.useLineTypeField;
        }
        set {
            this.useLineTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string lineWeight {
        get {
            return this.lineWeightField;
        }
        set {
            this.lineWeightField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string useLineWeight {
        get {
            return this.useLineWeightField;
        }
        set {
            this.useLineWeightField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ProjectInfoShortcutsShortcutCriteriaVault {
    
    private string parentXMLFilenameField;
    
    private string objectDescriptionField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string parentXMLFilename {
        get {
            return this.parentXMLFilenameField;
        }
        set {
            this.parentXMLFilenameField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string objectDescription {
        get {
            return this.objectDescriptionField;
        }
        set {
            this.objectDescriptionField = value;
        }
    }
}

}
