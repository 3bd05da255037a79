using System.Collections.Generic;

namespace DynamoService
{
    /// <summary>
    /// A contained class for resolving all the links in a revit file. The path given in the case of Revit Links (Direct File Links) updation should be the actual shared path,
    /// for cases such as link being to the resolved central file, or when scm specific directory files are to be found , as in the case of DM and PDM.
    /// </summary>
    [System.Serializable]
    public class RevitResolveInfo
    {
        /// <summary>
        /// A map which holds all the links (Original path of the link in rvt file) and PathAndLinkType(Resolved path of the link and its type).
        /// Based on the enum used for the result, calls are made on Revit API. 
        /// Remark:- In the case of Failure Result, the resolved path of the link that comes in RevitResolveInfo will be used for storing the result error code.
        /// Remark:- link type is only applicable for desktop users.
        /// </summary>
        public Dictionary<string, PathAndLinkType> RefMap
        {
            // The setter accepts null, which replaces the empty dictionary created at
            // construction.
            get { return m_refMap; }
            set { m_refMap = value; }
        }
        /// <summary>
        /// Starts empty, so a new instance sent to UpdateLinks carries no links to update.
        /// </summary>
        private Dictionary<string, PathAndLinkType> m_refMap = new Dictionary<string, PathAndLinkType>();

        public RevitResolveInfo()
        { }

        /// <summary>
        /// Nested and serializable so each map value can cross the pipe as its own object.
        /// </summary>
        [System.Serializable]
        public class PathAndLinkType
        {
            // Link type for revit gallery links (viz links)
            private const string REVITVIZLINKTYPE = "Revit";

            public PathAndLinkType()
            {
                Path = "";
                // New entries default to the Revit link type, unresolved (NOT_PROCESSED) with an
                // empty path.
                LinkType = REVITVIZLINKTYPE;
                ResultDescription = "";
                Result = ResultEnum.NOT_PROCESSED;
            }

            /// <summary>
            /// Gets or sets the file path.
            /// </summary>
            /// <value>
            /// The file path.
            /// </value>
            public string Path { set; get; }

            /// <summary>
            /// Gets or sets the type of the link.
            /// </summary>
            /// <value>
            /// The type of the link.
            /// </value>
            public string LinkType { get; set; }
            /// <summary>
            /// Gets or sets the result description.
            /// </summary>
            /// <value>
            /// The result description.
            /// </value>
            public string ResultDescription { get; set; }
            /// <summary>
            /// Gets or sets the result.
            /// </summary>
            /// <value>
            /// The result.
            /// </value>
            public ResultEnum Result { get; set; }
        }

        /// <summary>
        /// Enum for the various results that are possible during updation
        /// </summary>
        public enum ResultEnum
        {
            /// <summary>
            /// Explicit values keep these numbers stable on both sides of the pipe; reordering or
            /// renumbering would make the two sides read results differently.
            /// </summary>
            NOT_PROCESSED = 0,
            SUCCESS = 1,
            FAILURE = 2,
            NOT_NEEDED = 3
        }
    };

    /// <summary>
    /// Class for passing the sheet info
    /// </summary>
    [System.Serializable]
    public class RevitSheetsInfo
    {
        private long m_Id;
        private string m_SheetNumber;
        private string m_Name;

        /// <summary>
        /// Constructor
        /// </summary>
        public RevitSheetsInfo()
        {
            // -1 marks a sheet that has not been filled in yet, since real ids come from the
            // helper.
            m_Id = -1;
            m_SheetNumber = "";
            m_Name = "";
        }

        /// <summary>
        /// Get or set the ID
        /// </summary>
        public long Id
        {
            set { m_Id = value; }
            get { return m_Id; }
        }

        /// <summary>
        /// Get or set the sheet number
        /// </summary>
        public string SheetNumber
        {
            set { m_SheetNumber = value; }
            get { return m_SheetNumber; }
        }

        /// <summary>
        /// Get or set name
        /// </summary>
        public string Name
        {
            set { m_Name = value; }
            get { return m_Name; }
        }
    }

    /// <summary>
    /// Class for passing the link info.
    /// </summary>
    [System.Serializable]
    public class RevitLinksInfo
    {
        /// <summary>
        /// -1 marks the numeric fields as not set. LinkPath gets no default and stays null.
        /// </summary>
        public RevitLinksInfo(){
            ReferenceId = "";
            FilePath = "";
            ReferenceType = -1;
            PathType = -1;
            IsWorkShared = false;
            CentralPath = "";
            Status = -1;
        }

        /// <summary>
        /// Get or Set Reference Id 
        /// </summary>
        public string ReferenceId { get; set; }

        /// <summary>
        /// Get or Set File path
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Get or Set Reference Type
        /// </summary>
        public int ReferenceType { get; set; }

        /// <summary>
        /// Get or Set Path Type
        /// </summary>
        public int PathType { get; set; }

        /// <summary>
        /// Get or Set Link Path
        /// </summary>
        public string LinkPath { get; set; }

        /// <summary>
        /// Get or Set IsWorkShared
        /// </summary>
        public bool IsWorkShared { get; set; }

        /// <summary>
        /// Get or Set CentralPath
        /// </summary>
        public string CentralPath { get; set; }

        /// <summary>
        /// Get or Set Status
        /// </summary>
        public int Status { get; set; }
    }

    /// <summary>
    ///  A class depicting the error occured during the link path computation.
    /// </summary>
    [System.Serializable]
    public class RevitLinkError
    {
        /// <summary>
        /// Gets or sets the link information.
        /// </summary>
        /// <value>
        ///  An object of RevitLinksInfo
        /// </value>
        public RevitLinksInfo LinkInfo { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        public RevitLinkErrorCodeEnum ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        public System.Exception Exception { get; set; }

        /// <summary>
        /// Explicit values, with UnknownError as 0, so an error code left unset reads as
        /// UnknownError.
        /// </summary>
        public enum RevitLinkErrorCodeEnum
        {
            UnknownError = 0,
            Invalid = 1,
            DoesNotExist = 2
        }
    }
}
