using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using RevAddIns = Autodesk.RevitAddIns;
using Currency = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects
{
    public class IniFile
    {
        public string path;

        /// <summary>
        /// Win32 profile functions from kernel32; path must point to the INI file they read and
        /// write.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            // The Win32 return value is discarded, so a failed write goes unreported.
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public string IniReadValue(string Section, string Key)
        {
            // The 255-character buffer caps the result: GetPrivateProfileString copies at most 254
            // characters plus the terminator and truncates longer values. A missing key gives the
            // "" default.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }
    }

    public class FileReference
    {
        /// <summary>
        /// Adding "is work shared" and "is RFA config" information into ReferenceData. 
        /// </summary>
        public const string DATAISWORKSHARED = "IsWorkShared";
        public const string DATAPATHTYPE = "PathType";
        public const string DATAREFTYPE = "ReferenceType";
        public const string DATAISRFACONFIG = "IsRFAConfig";
        public const string DATAROOTINMAPPING = "ROOTInMapping";
        public const string DATAINMAPPINGFOLDER = "InMappingFolder";

        /// <summary>
        /// Booleans are stored as "True"/"False" via Convert.ToString. Unlike the parameterless
        /// constructor, this one adds no InMappingFolder entry, so readers must not assume that key
        /// exists.
        /// </summary>
        public FileReference(int referenceType, int pathType, bool isWorkShared, bool isRFAConfig = false)
        {
            ReferenceId = String.Empty;
            FilePath = String.Empty;
            LinkPath = String.Empty;
            ResolvedPath = String.Empty;
            ReferenceData = new Dictionary<string, string>();

            ReferenceData.Add(DATAREFTYPE, referenceType.ToString());
            ReferenceData.Add(DATAPATHTYPE, pathType.ToString());
            ReferenceData.Add(DATAISWORKSHARED, Convert.ToString(isWorkShared));
            ReferenceData.Add(DATAISRFACONFIG, Convert.ToString(isRFAConfig));
        }

        /// <summary>
        /// Every key is seeded with a default: empty type strings and "False" flags. Because
        /// Dictionary.Add throws on a duplicate key, later updates to these keys must use the
        /// indexer.
        /// </summary>
        public FileReference()
        {
            ReferenceId = String.Empty;
            FilePath = String.Empty;
            LinkPath = String.Empty;
            ResolvedPath = String.Empty;
            ReferenceData = new Dictionary<string, string>();

            ReferenceData.Add(DATAREFTYPE, String.Empty);
            ReferenceData.Add(DATAPATHTYPE, String.Empty);
            ReferenceData.Add(DATAISWORKSHARED, Convert.ToString(false));
            ReferenceData.Add(DATAISRFACONFIG, Convert.ToString(false));
            ReferenceData.Add(DATAINMAPPINGFOLDER, Convert.ToString(false));
        }

        public string ReferenceId { get; set; }
        public string FilePath { get; set; }
        public string LinkPath { get; set; }
        public string ResolvedPath { get; set; }
        public Dictionary<string, string> ReferenceData { get; set; }
    }

    /// <summary>
    /// Bookmark and the hit counts are fixed at construction; only PageContent can be assigned
    /// afterwards.
    /// </summary>
    public class PageInfo
    {
        public PageInfo(int bookmark, int hitsThisPage, int totalHits)
        {
            Bookmark = bookmark;
            HitsThisPage = hitsThisPage;
            TotalHits = totalHits;
        }

        public int Bookmark { get; private set; }
        public int HitsThisPage { get; private set; }
        public int TotalHits { get; private set; }
        public List<Currency.IEntity> PageContent { get; set; }
    }

    public class RevitProductInfo
    {
        public RevitProductInfo(RevAddIns.RevitProduct revitProduct)
        {
            // A Version whose integer value is -1 gives 0. Otherwise the text of the enum value
            // after its first five characters is parsed, so a name of the form Revit2019 would
            // give 2019.
            MainVersion = Convert.ToInt32(revitProduct.Version) == -1 ? 0 : Int32.Parse(revitProduct.Version.ToString().Substring(5));
            Product = revitProduct.Product;

            if (!String.IsNullOrEmpty(revitProduct.Name))
            {
                // Finds the last "beta" in any case. The beta number is the single character five
                // positions on, which skips "beta" and one separator. For "Revit 2020 Beta 3",
                // "Beta" starts at 11, and index 16 holds '3', so BetaVersion is 3. "Beta 12"
                // reads only 1. A non-digit leaves BetaVersion at 0.
                int betaPos = revitProduct.Name.LastIndexOf("beta", StringComparison.InvariantCultureIgnoreCase);
                IsBeta = betaPos > -1;
                if (IsBeta)
                {
                    int betaVersionPos = betaPos + 5;
                    if (betaVersionPos >= 0 && betaVersionPos < revitProduct.Name.Length)
                    {
                        int betaVersion;
                        bool res = Int32.TryParse(revitProduct.Name[betaVersionPos].ToString(), out betaVersion);
                        if (res)
                        {
                            BetaVersion = betaVersion;
                        }
                    }
                }
            }

	        InstallLocation = revitProduct.InstallLocation;
        }

        public int MainVersion { get; private set; }

        public RevAddIns.ProductType Product { get; private set; }

        public bool IsBeta { get; private set; }

        public int BetaVersion { get; private set; }

        public string InstallLocation { get; private set; }

        /// <summary>
        /// Compares in this order: higher MainVersion wins, then a release beats a beta, then
        /// between two betas the higher BetaVersion wins. Remaining ties go to the lower Product
        /// enum value. If every key is equal, the result is false.
        /// </summary>
        public static bool operator >(RevitProductInfo a, RevitProductInfo b)
        {
            if (a.MainVersion > b.MainVersion)
            {
                return true;
            }
            else if (a.MainVersion < b.MainVersion)
            {
                return false;
            }

            if (!a.IsBeta && b.IsBeta)
            {
                return true;
            }
            else if (a.IsBeta && !b.IsBeta)
            {
                return false;
            }
            else if (a.IsBeta && b.IsBeta)
            {
                if (a.BetaVersion > b.BetaVersion)
                {
                    return true;
                }
                else if (a.BetaVersion < b.BetaVersion)
                {
                    return false;
                }
            }

            if (a.Product < b.Product)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Defined as the negation of &gt;, so two products equal on every key give true for both a
        /// &lt; b and b &lt; a.
        /// </summary>
        public static bool operator <(RevitProductInfo a, RevitProductInfo b)
        {
            return !(a > b);
        }
    }

    [Serializable]
    public class FolderMapping
    {
        public FolderMapping()
        {
            MappingList = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Pairs of mapped folders; the constructor starts the list empty rather than null.
        /// </summary>
        public List<KeyValuePair<string, string>> MappingList { get; set; }
    }

    public class RevitServer
    {
        public string Name { get; set; }
        public string BaseUri { get; set; }
        public bool IsConnected { get; set; }
        public bool IsCentralServer { get; set; }
        public string CentralServerName { get; set; }     
    }

    /// <summary>
    /// Adds created/modified timestamps and the last modifier to the base model's name, path and KB
    /// sizes.
    /// </summary>
    public class RevitServerFile : RevitServerModel
    {
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public string LastModifiedBy { get; set; }
    }

    public class RevitServerFolder
    {
        public string Name { get; set; }
        public string RevitServerPath { get; set; }
        public bool HasChildren { get; set; }
        public int Size { get; set; }
    }

    public class RevitServerModel
    {
        public string Name { get; set; }
        public string RevitServerPath { get; set; }
        /// <summary>
        /// The size is measured in KB
        /// </summary>
        public int ModelSize { get; set; }
        /// <summary>
        /// The size is measured in KB
        /// </summary>
        public int SupportSize { get; set; }
    }

    public class RevitServerFolderContent
    {
        public string Name { get; set; }
        public int Size { get; set; }
        public string FolderPath { get; set; }
        public List<RevitServerModel> FileList { get; set; }
        public List<RevitServerFolder> FolderDataList { get; set; }

        /// <summary>
        /// Starts with an empty name, zero size and empty lists so callers can add to FileList and
        /// FolderDataList straight away; FolderPath is left null.
        /// </summary>
        public RevitServerFolderContent()
        {
            Name = String.Empty;
            Size = 0;
            FileList = new List<RevitServerModel>();
            FolderDataList = new List<RevitServerFolder>();
        }
    }
    public class RevitServerPath
    {
        public string RevitServer { get; set; }
        public string Path { get; set; }
        public override string ToString()
        {
            return String.Format(@"RSN://{0}{1}", RevitServer, Path == "/" ? String.Empty : Path);
        }
    }
    public class RevitServerTreeNode
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public int Size { get; set; }
        private RevitServerTreeNode m_parentNode { get; set; }
        public List<RevitServerTreeNode> Children { get; set; }
        public TreeNodeType TreeNodeType { get { return m_treeNodeTpye; } }
        public RevitServerTreeNode Parent { get { return m_parentNode; } }
        private TreeNodeType m_treeNodeTpye { get; set; }
        /// <summary>
        /// The parent and node type are fixed here and cannot be changed. The new node is not added
        /// to the parent's Children; the caller must add it.
        /// </summary>
        public RevitServerTreeNode(RevitServerTreeNode parentFolder, TreeNodeType treeNodeTpye) 
        {
            m_parentNode = parentFolder;
            m_treeNodeTpye = treeNodeTpye;
            Children = new List<RevitServerTreeNode>();
        }
    }

    [Serializable]
    public class RevitSheet
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string SheetNumber { get; set; }

        public string FullSheetName
        {
            get
            {
                // SheetNumber "A101" with Name "Plan" gives "Sheet: A101 - Plan"; null parts
                // become empty text.
                return "Sheet: " + SheetNumber + " - " + Name;
            }
        }
    }
}
