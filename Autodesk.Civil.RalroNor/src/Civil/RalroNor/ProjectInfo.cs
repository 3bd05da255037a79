// The root of the data-shortcut XML and the two element classes that xsd-generated-classes.cs
// names and does not hold, in the same generated form: only what the parser and its callers use.
using System.Xml.Serialization;

namespace Autodesk.Civil.RalroNor
{

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class ProjectInfo {

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Shortcuts", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ProjectInfoShortcuts[] Items { get; set; }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ProjectInfoShortcutsShortcutDwgRelPath {

    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value { get; set; }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ProjectInfoShortcutsShortcutCriteriaFile {

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name { get; set; }
}
}
