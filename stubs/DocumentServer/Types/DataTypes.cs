// Stand-in for the document server's web-service data types (Autodesk.Connectivity.WebServices):
// only the members the callers read and the stand-in fills.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public partial class Folder
    {
        public long Id { get; set; }
        public long ParId { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string FullUncName { get; set; }
        public DateTime CreateDate { get; set; }
        public long CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        public int NumClds { get; set; }
        public bool IsLib { get; set; }
        public bool Cloaked { get; set; }
        public bool Locked { get; set; }
    }

    /// <summary>One version of a file; MasterId groups the versions of one file.</summary>
    public partial class File
    {
        public long Id { get; set; }
        public long MasterId { get; set; }
        public long FolderId { get; set; }
        public string Name { get; set; }
        public int VerNum { get; set; }
        public string VerName { get; set; }
        public int MaxCkInVerNum { get; set; }
        public string Comm { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime ModDate { get; set; }
        public DateTime CkInDate { get; set; }
        public long CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        public int FileSize { get; set; }
        public int Cksum { get; set; }
        public bool Hidden { get; set; }
        public bool Locked { get; set; }
        public bool CheckedOut { get; set; }
        public long CkOutUserId { get; set; }
        public string CkOutSpec { get; set; }
        public string CkOutMach { get; set; }
        public DateTime CkOutDate { get; set; }
        public bool Cloaked { get; set; }
        public bool IsOnSite { get; set; }
    }

    public partial class FileArray
    {
        public File[] Files { get; set; }
    }

    public partial class FileFolder
    {
        public File File { get; set; }
        public Folder Folder { get; set; }
    }

    public partial class Label
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Comm { get; set; }
        public long FolderId { get; set; }
        public DateTime CreateDate { get; set; }
        public long CreateUserId { get; set; }
        public string CreateUserName { get; set; }
    }

    public partial class PropDef
    {
        public long Id { get; set; }
        public string SysName { get; set; }
        public string DispName { get; set; }
        public DataType Typ { get; set; }
        public bool IsSys { get; set; }
        public bool IsAct { get; set; }
    }

    public partial class PropDefInfo
    {
        public PropDef PropDef { get; set; }
        public EntClassCtntSrcPropCfg[] EntClassCtntSrcPropCfgArray { get; set; }
    }

    /// <summary>The mappings of a property of an entity class to content-source properties, each with its direction.</summary>
    public partial class EntClassCtntSrcPropCfg
    {
        public string EntClassId { get; set; }
        public CtntSrcPropDef[] CtntSrcPropDefArray { get; set; }
        public MappingDirection[] MapDirectionArray { get; set; }
    }

    /// <summary>A property of a content source, named by its moniker (property set id!property id).</summary>
    public partial class CtntSrcPropDef
    {
        public long CtntSrcId { get; set; }
        public string DispName { get; set; }
        public string Moniker { get; set; }
        public DataType Typ { get; set; }
    }

    public enum MappingDirection
    {
        Read = 0,
        Write = 1,
        ReadAndWrite = 2,
        None = 3,
    }

    public partial class PropInst
    {
        public long EntityId { get; set; }
        public long PropDefId { get; set; }
        public object Val { get; set; }
        public DataType ValTyp { get; set; }
    }

    public enum DataType
    {
        String = 0,
        Numeric = 1,
        Bool = 2,
        DateTime = 3,
        Image = 4,
    }

    public partial class KnowledgeVault
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }

    public partial class JobParam
    {
        public string Name { get; set; }
        public string Val { get; set; }
    }

    public enum JobStatus
    {
        Ready = 0,
        Running = 1,
        Success = 2,
        Failure = 3,
    }

    public partial class Job
    {
        public long Id { get; set; }
        public string Typ { get; set; }
        public string Descr { get; set; }
        public int Priority { get; set; }
        public JobStatus StatusCode { get; set; }
        public string StatusMsg { get; set; }
        public long VaultId { get; set; }
        public JobParam[] ParamArray { get; set; }
        public DateTime CreateDate { get; set; }
        public long CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        public string ClientName { get; set; }
        public DateTime ReserveDate { get; set; }
    }

    /// <summary>The user and ticket a service call is made under.</summary>
    public partial class SecurityHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }

    public enum CheckoutFileOptions
    {
        Master = 0,
        Branch = 1,
    }
}
