// The document service proxy's data types that the proxy and its callers use and the part does not
// hold, in the proxy's style: only the members that are used.
namespace Connectivity.Proxies.Document.DocumentServiceProxy
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class File
    {
        /// <summary>
        /// Each member is a public read/write auto-property, which XmlSerializer maps to a child
        /// element of the same name in the type's XML namespace, so renaming a property changes the
        /// element it reads and writes. When reading, an element with no matching member is skipped
        /// rather than failing, so a reply can carry more members than this class declares.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Id and MasterId are separate values. FileDelRestricEx carries both of them plus VerNum,
        /// so a restriction can be matched back to a File record by any of them.
        /// </summary>
        public long MasterId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// VerNum and MaxCkInVerNum are value types, so a reply that omits either one leaves it at
        /// 0 rather than null.
        /// </summary>
        public int VerNum { get; set; }
        public int MaxCkInVerNum { get; set; }
        public string Comm { get; set; }
        /// <summary>
        /// DateTime is a value type. A File read without this element keeps DateTime.MinValue, and
        /// the same holds for CkInDate and ModDate, so a check for "no date" has to compare against
        /// MinValue.
        /// </summary>
        public System.DateTime CreateDate { get; set; }
        public long CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        public System.DateTime CkInDate { get; set; }
        public System.DateTime ModDate { get; set; }
        /// <summary>
        /// CheckedOut reads as false when absent. The CkOut members below it are independent
        /// properties, and nothing in this class clears or checks them against CheckedOut.
        /// </summary>
        public bool CheckedOut { get; set; }
        public long CkOutFolderId { get; set; }
        public string CkOutMach { get; set; }
        public string CkOutSpec { get; set; }
        public long CkOutUserId { get; set; }
        public int Cksum { get; set; }
        public bool Cloaked { get; set; }
        /// <summary>
        /// XmlSerializer writes enum members by name, not by number:
        /// DesignVisualizationAttachmentStatus.NotSyncronized goes on the wire as the text
        /// NotSyncronized. The spelling of each member is therefore part of the format and has to
        /// stay as it is.
        /// </summary>
        public DesignVisualizationAttachmentStatus DesignVisAttmtStatus { get; set; }
        /// <summary>
        /// FileClassification declares members 0 to 12. A name in the XML that the enum lacks makes
        /// deserialization throw instead of falling back to a default.
        /// </summary>
        public FileClassification FileClass { get; set; }
        public int FileSize { get; set; }
        /// <summary>
        /// An absent FileStatus element leaves this at 0, which is FileStatus.Unknown.
        /// </summary>
        public FileStatus FileStatus { get; set; }
        public bool Hidden { get; set; }
        public bool IsOnSite { get; set; }
        public bool Locked { get; set; }
        /// <summary>
        /// Cat, FileLfCyc and FileRev are reference types, so each stays null when its element is
        /// missing. Code reading CatId, LfCycStateName or Label has to test for null first.
        /// </summary>
        public CatInfo Cat { get; set; }
        public FileLfCyc FileLfCyc { get; set; }
        public FileRev FileRev { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class CatInfo
    {
        /// <summary>
        /// CatInfo is the type of both File.Cat and Folder.Cat, so a change here alters both
        /// serialized shapes.
        /// </summary>
        public long CatId { get; set; }
        public string CatName { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileLfCyc
    {
        /// <summary>
        /// The two ids are plain longs and read as 0 when absent. Consume reads as false.
        /// </summary>
        public long LfCycDefId { get; set; }
        public long LfCycStateId { get; set; }
        public string LfCycStateName { get; set; }
        public bool Consume { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileRev
    {
        /// <summary>
        /// Order is a long here but an int in BOMSchmOccur, so the two map to different XML schema
        /// types (xs:long and xs:int).
        /// </summary>
        public long RevId { get; set; }
        public long RevDefId { get; set; }
        public string Label { get; set; }
        public long MaxFileId { get; set; }
        public long MaxConsumeFileId { get; set; }
        public long MaxRevId { get; set; }
        public long Order { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class Folder
    {
        /// <summary>
        /// Folder is partial. Its Cat property is declared in
        /// DocumentServiceTypes.FolderCategory.cs, and the XmlType attribute on this declaration
        /// applies to the merged class, Cat included.
        /// </summary>
        public long Id { get; set; }
        public long ParId { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string FullUncName { get; set; }
        public System.DateTime CreateDate { get; set; }
        public long CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        /// <summary>
        /// NumClds is an int that reads as 0 when absent.
        /// </summary>
        public int NumClds { get; set; }
        public bool IsLib { get; set; }
        public bool Cloaked { get; set; }
        public bool Locked { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class Label
    {
        /// <summary>
        /// Label has no property typed with another class of this file. Its members are plain
        /// strings, a long, an int and a DateTime.
        /// </summary>
        public long Id { get; set; }
        public string Name { get; set; }
        public string Comm { get; set; }
        public System.DateTime CreateDate { get; set; }
        public string CreateUserName { get; set; }
        public int NumFiles { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileFolder
    {
        /// <summary>
        /// Pairs one File with one Folder. Either can come back null if its element is missing.
        /// </summary>
        public File File { get; set; }
        public Folder Folder { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FilePath
    {
        /// <summary>
        /// Path is a plain string carried next to the File. Nothing here derives it from the File's
        /// own members.
        /// </summary>
        public File File { get; set; }
        public string Path { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileArray
    {
        /// <summary>
        /// When the Files element is missing, this array stays null. A present but empty element
        /// gives a zero-length array, so callers have to handle both cases.
        /// </summary>
        public File[] Files { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FolderArray
    {
        /// <summary>
        /// Has the same null-versus-empty behaviour as FileArray.Files.
        /// </summary>
        public Folder[] Folders { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FilePathArray
    {
        /// <summary>
        /// Has the same null-versus-empty behaviour as FileArray.Files, with FilePath items.
        /// </summary>
        public FilePath[] FilePaths { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileAssoc
    {
        /// <summary>
        /// ParFile and CldFile are two full File records rather than ids, so each one carries its
        /// own nested Cat, FileLfCyc and FileRev.
        /// </summary>
        public File ParFile { get; set; }
        public File CldFile { get; set; }
        /// <summary>
        /// An absent Typ reads as 0, which is AssociationType.Dependency rather than Attachment.
        /// </summary>
        public AssociationType Typ { get; set; }
        public string Source { get; set; }
        /// <summary>
        /// CorrectRev reads as false when absent.
        /// </summary>
        public bool CorrectRev { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileAssocArray
    {
        /// <summary>
        /// Has the same null-versus-empty behaviour as FileArray.Files.
        /// </summary>
        public FileAssoc[] FileAssocs { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileAssocRestric
    {
        /// <summary>
        /// Code is a plain int with no enum behind it, so its values pass through unchecked. The
        /// same holds for Code in every restriction and status class below.
        /// </summary>
        public int Code { get; set; }
        public long FileId { get; set; }
        public string FileName { get; set; }
        public string Info { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileDelRestric
    {
        /// <summary>
        /// FileDelRestric carries only Code and Info, with no file id. Which file it concerns has
        /// to come from the context of the call.
        /// </summary>
        public int Code { get; set; }
        public string Info { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileDelRestricArray
    {
        /// <summary>
        /// Has the same null-versus-empty behaviour as FileArray.Files.
        /// </summary>
        public FileDelRestric[] FileDeleteRestrictions { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileDelRestricEx
    {
        /// <summary>
        /// Param and Param2 are free strings. This class gives them no structure.
        /// </summary>
        public int Code { get; set; }
        public long FileId { get; set; }
        public long MasterId { get; set; }
        public int VerNum { get; set; }
        public string Param { get; set; }
        public string Param2 { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileDelStatus
    {
        /// <summary>
        /// FileDelStatus holds a whole File record next to its Code, not just an id.
        /// </summary>
        public int Code { get; set; }
        public File File { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileRenameRestric
    {
        /// <summary>
        /// FileRenameRestric carries FileId but no MasterId, unlike FileDelRestricEx.
        /// </summary>
        public int Code { get; set; }
        public long FileId { get; set; }
        public string Info { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileRenameRestricArray
    {
        public FileRenameRestric[] FileRenameRestrictions { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FolderDelRestric
    {
        /// <summary>
        /// Info and Info2 are free strings, and nothing here relates them to Code.
        /// </summary>
        public int Code { get; set; }
        public string Info { get; set; }
        public string Info2 { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FolderDelRestricArray
    {
        public FolderDelRestric[] FolderDeleteRestrictions { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class DocRestric
    {
        /// <summary>
        /// Params is a string array that is null when absent. Its length and meaning depend on
        /// Code, which this class does not check.
        /// </summary>
        public int Code { get; set; }
        public string[] Params { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class DocRestricArray
    {
        /// <summary>
        /// Has the same null-versus-empty behaviour as FileArray.Files.
        /// </summary>
        public DocRestric[] Restrictions { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BlkThres
    {
        /// <summary>
        /// uint maps to xs:unsignedInt, so a negative value in the XML fails to parse. Nothing here
        /// requires WarnThres to be at most MaxThres.
        /// </summary>
        public uint WarnThres { get; set; }
        public uint MaxThres { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class NumSchm
    {
        /// <summary>
        /// SchmID is spelled with a capital D, and since element names follow property names it has
        /// to stay that way.
        /// </summary>
        public long SchmID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The four flags IsAct, IsDflt, IsInUse and IsSys each read as false when absent. This
        /// class does not enforce any rule between them.
        /// </summary>
        public bool IsAct { get; set; }
        public bool IsDflt { get; set; }
        public bool IsInUse { get; set; }
        public bool IsSys { get; set; }
        public bool ToUpper { get; set; }
        /// <summary>
        /// Because NumSchmField lists its subclasses with XmlInclude, each item comes back as the
        /// subclass named by its xsi:type. Code needs a type test or cast to reach members such as
        /// DelimVal or CodeArray.
        /// </summary>
        public NumSchmField[] FieldArray { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class CodeWord
    {
        /// <summary>
        /// A pair of strings. PredefListField.CodeArray is the only place in this file that uses
        /// it.
        /// </summary>
        public string Code { get; set; }
        public string Descr { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class PropDef
    {
        /// <summary>
        /// Id is referenced by value from PropInst.PropDefId, SrchCond.PropDefId and
        /// SrchSort.PropDefId. No object reference links them, and nothing here checks that a
        /// matching PropDef exists.
        /// </summary>
        public long Id { get; set; }
        public string SysName { get; set; }
        public string DispName { get; set; }
        public DataType Typ { get; set; }
        public bool IsSys { get; set; }
        public bool IsAct { get; set; }
        public int UsageCount { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class PropInst
    {
        public long EntityId { get; set; }
        public long PropDefId { get; set; }
        /// <summary>
        /// Val is typed object, so the serializer writes it with an xsi:type attribute and can only
        /// round-trip types it knows, such as primitives, strings and DateTime.
        /// </summary>
        public object Val { get; set; }
        /// <summary>
        /// ValTyp is a separate DataType value, and nothing in this class ties it to the runtime
        /// type of Val.
        /// </summary>
        public DataType ValTyp { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class SrchCond
    {
        public long PropDefId { get; set; }
        /// <summary>
        /// PropTyp reads as SingleProperty when absent, because that member is 0.
        /// </summary>
        public PropertySearchType PropTyp { get; set; }
        /// <summary>
        /// SrchOper is a bare long with no enum, so any value is carried as given.
        /// </summary>
        public long SrchOper { get; set; }
        public string SrchTxt { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class SrchSort
    {
        public long PropDefId { get; set; }
        /// <summary>
        /// SortAsc reads as false when absent, which sorts descending by this flag's own name.
        /// </summary>
        public bool SortAsc { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class SrchStatus
    {
        /// <summary>
        /// An absent IndxStatus reads as IndexingStatus.Unknown. TotalHits reads as 0.
        /// </summary>
        public IndexingStatus IndxStatus { get; set; }
        public int TotalHits { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class StringArray
    {
        /// <summary>
        /// Has the same null-versus-empty behaviour as FileArray.Files.
        /// </summary>
        public string[] Items { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOM
    {
        /// <summary>
        /// The nine BOM arrays hold no object references to each other. The BOM types relate only
        /// through long id members such as CompId, PropId, RefId, SchmId, ParId and CldId, and
        /// nothing here checks that those values match any Id.
        /// </summary>
        public BOMComp[] CompArray { get; set; }
        public BOMInst[] InstArray { get; set; }
        public BOMProp[] PropArray { get; set; }
        public BOMCompAttr[] CompAttrArray { get; set; }
        public BOMSchm[] SchmArray { get; set; }
        public BOMSchmOccur[] SchmOccArray { get; set; }
        public BOMRefDesig[] RefDsgArray { get; set; }
        public BOMRefDesigAttr[] RefDsgAttrArray { get; set; }
        public BOMCompRefDesig[] CompRefDsgArray { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMComp
    {
        public long Id { get; set; }
        public string UniqueId { get; set; }
        /// <summary>
        /// XRefTyp reads as Internal when absent, because that member is 0.
        /// </summary>
        public XRefTypeEnum XRefTyp { get; set; }
        public long XRefId { get; set; }
        public string Name { get; set; }
        public ComponentTypeEnum CompTyp { get; set; }
        public string BaseUOM { get; set; }
        public double BaseQty { get; set; }
        /// <summary>
        /// BOMStruct uses BOMStructureEnum, in which Normal is 0. An absent element therefore reads
        /// as Normal.
        /// </summary>
        public BOMStructureEnum BOMStruct { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMInst
    {
        public long Id { get; set; }
        public long ParId { get; set; }
        public long CldId { get; set; }
        public int Quant { get; set; }
        public double QuantOverde { get; set; }
        /// <summary>
        /// BOMStructureOverrideEnum puts Default at 0 and shifts every other name up by one. Names
        /// match on the wire, but a numeric cast does not: casting the override value Phantom (4)
        /// to BOMStructureEnum gives Reference (4).
        /// </summary>
        public BOMStructureOverrideEnum BOMStructOverde { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMProp
    {
        public long Id { get; set; }
        public string PropSetId { get; set; }
        public string PropId { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        /// <summary>
        /// PropertyTypeEnum shares values 0 to 3 with DataType but says Text where DataType says
        /// String. A numeric cast maps 0 to 0, while converting by name fails for Text.
        /// </summary>
        public PropertyTypeEnum Typ { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMCompAttr
    {
        public long Id { get; set; }
        public long CompId { get; set; }
        public long PropId { get; set; }
        /// <summary>
        /// Val is a string whatever the property's type, so any number or date arrives as text.
        /// </summary>
        public string Val { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMSchm
    {
        public long Id { get; set; }
        /// <summary>
        /// SchmTyp reads as Structured when absent, because that member is 0.
        /// </summary>
        public SchemeTypeEnum SchmTyp { get; set; }
        public long RootCompId { get; set; }
        public bool InsepAsPrt { get; set; }
        public bool InsepPrmtsPrch { get; set; }
        public bool PrchAsPrt { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMSchmOccur
    {
        public long Id { get; set; }
        public long SchmId { get; set; }
        public long ParOccurId { get; set; }
        public long CompId { get; set; }
        public int Order { get; set; }
        public string DtlId { get; set; }
        /// <summary>
        /// Order and Depth are ints that read as 0 when absent.
        /// </summary>
        public int Depth { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMRefDesig
    {
        public long Id { get; set; }
        public string Tag { get; set; }
        public string Loc { get; set; }
        /// <summary>
        /// Tag, Loc and Inst are free strings with no format enforced here.
        /// </summary>
        public string Inst { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMRefDesigAttr
    {
        public long Id { get; set; }
        public long RefId { get; set; }
        public long PropId { get; set; }
        public string Val { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class BOMCompRefDesig
    {
        public long Id { get; set; }
        public long CompId { get; set; }
        public long RefId { get; set; }
        /// <summary>
        /// Cnt is an int that reads as 0 when absent.
        /// </summary>
        public int Cnt { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class CompProp
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class CtntSrcPropDef
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileNmngDescr
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FileNmngSchm
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class SecurityHeader : System.Web.Services.Protocols.SoapHeader
    {
        /// <summary>
        /// As a SoapHeader subclass, SecurityHeader can travel in the SOAP header of a proxy call
        /// rather than in the body. Its two properties become child elements of that header.
        /// </summary>
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DelimField))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AutogenField))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FixedTxtField))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FreeTxtField))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PredefListField))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComplexField))]
    public partial class NumSchmField
    {
        /// <summary>
        /// The XmlInclude attributes above name all six subclasses. Serializing an instance of a
        /// subclass missing from that list throws, so a new field class needs its own attribute.
        /// FieldTyp is a separate value that nothing here ties to the runtime subclass.
        /// </summary>
        public FieldType FieldTyp { get; set; }
        public string Name { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class DelimField : NumSchmField
    {
        public string DelimVal { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class AutogenField : NumSchmField
    {
        /// <summary>
        /// From, To, StepSize, Len and ZeroPadding are carried as given. No member here checks
        /// their ranges or computes a number from them.
        /// </summary>
        public int From { get; set; }
        public int To { get; set; }
        public int StepSize { get; set; }
        public int Len { get; set; }
        public bool ZeroPadding { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FixedTxtField : NumSchmField
    {
        /// <summary>
        /// FixedTxtVal is the only member this subclass adds.
        /// </summary>
        public string FixedTxtVal { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class FreeTxtField : NumSchmField
    {
        public string DfltVal { get; set; }
        /// <summary>
        /// MaxLen and MinLen are plain ints, and nothing here checks that MinLen is at most MaxLen
        /// or that DfltVal fits between them.
        /// </summary>
        public int MaxLen { get; set; }
        public int MinLen { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class PredefListField : NumSchmField
    {
        public string DfltVal { get; set; }
        /// <summary>
        /// CodeArray is null when absent. Nothing here checks that DfltVal appears among the codes.
        /// </summary>
        public CodeWord[] CodeArray { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public partial class ComplexField : NumSchmField
    {
        /// <summary>
        /// ComplexField adds only Len, whose name it shares with AutogenField.Len. The two are
        /// separate properties on separate subclasses.
        /// </summary>
        public int Len { get; set; }
    }

    /// <summary>
    /// Unlike the enums in DocumentServiceProxy.cs, these enums carry no Serializable attribute.
    /// XmlSerializer does not need it, so they serialize by member name all the same.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum FileStatus
    {
        /// <summary>
        /// Unknown is 0, so it is also the value any FileStatus field holds before anything is
        /// assigned.
        /// </summary>
        Unknown = 0,
        UpToDate = 1,
        NeedsUpdating = 2,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum NumSchmType
    {
        /// <summary>
        /// Activated is 0, so a default NumSchmType means Activated, not All.
        /// </summary>
        Activated = 0,
        Deactivated = 1,
        All = 2,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum PropertyTypeEnum
    {
        /// <summary>
        /// The names Text and Number differ from DataType's String and Numeric even though the
        /// numbers match.
        /// </summary>
        Text = 0,
        Number = 1,
        Bool = 2,
        DateTime = 3,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum SchemeTypeEnum
    {
        /// <summary>
        /// Structured is 0 and therefore the default.
        /// </summary>
        Structured = 0,
        PartsOnly = 1,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum XRefTypeEnum
    {
        /// <summary>
        /// Internal is 0 and therefore the default.
        /// </summary>
        Internal = 0,
        External = 1,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum PropertySearchType
    {
        /// <summary>
        /// SingleProperty is 0 and therefore the default.
        /// </summary>
        SingleProperty = 0,
        AllProperties = 1,
        AllPropertiesAndContent = 2,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum IndexingStatus
    {
        /// <summary>
        /// Unknown is 0, so an absent status reads as Unknown rather than IndexingComplete.
        /// </summary>
        Unknown = 0,
        IndexingComplete = 1,
        IndexingInProgress = 2,
    }

}
