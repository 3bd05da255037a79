// Stand-in for the document server's association, bill-of-materials and security data types
// (Autodesk.Connectivity.WebServices): file associations a check-in names, the file associations
// the server reports, a file's bill of materials, and the roles, permissions and groups of users.
namespace Autodesk.Connectivity.WebServices
{
    public enum AssociationType { None, Dependency, Attachment }

    public enum AssociationRelationEnum { None, Parents, Children, All }

    /// <summary>A child named when a file is added or checked in.</summary>
    public partial class FileAssocParam
    {
        public long CldFileId { get; set; }
        public string RefId { get; set; }
        public string Source { get; set; }
        public AssociationType Typ { get; set; }
        public string ExpectedVaultPath { get; set; }
    }

    /// <summary>An association between two file versions.</summary>
    public partial class FileAssoc
    {
        public long Id { get; set; }
        public File ParFile { get; set; }
        public File CldFile { get; set; }
        public AssociationType Typ { get; set; }
        public string Source { get; set; }
        public string RefId { get; set; }
    }

    /// <summary>A file's bill of materials, kept with the file version as given.</summary>
    public partial class BOM
    {
        public string SchmId { get; set; }
        public int SchmVer { get; set; }
        public BOMComp[] CompArray { get; set; }
    }

    public partial class BOMComp
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long XRefId { get; set; }
    }

    public partial class Role
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Descr { get; set; }
    }

    public partial class Permis
    {
        public long Id { get; set; }
        public string Descr { get; set; }
    }

    public partial class User
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }

    public partial class Group
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }

    public partial class GroupInfo
    {
        public Group Group { get; set; }
        public User[] Users { get; set; }
        public Group[] Groups { get; set; }
        public Role[] Roles { get; set; }
    }
}
