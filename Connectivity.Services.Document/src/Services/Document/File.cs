using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

using DocProxy = Connectivity.Proxies.Document.DocumentServiceProxy;
using Connectivity.Proxies.Document;
using Connectivity.Services.Foundation;
namespace Connectivity.Services.Document
{
    /// <summary>
    /// Client-side wrapper around one file's server state. Equality and hashing use MasterId only,
    /// so two instances holding different versions of the same file compare equal.
    /// </summary>
    public partial class File
    {
        private DocProxy.File m_serverState = null;
        private FilePath m_filePath = null;
        private FileVersion m_fileVersion = null;  // shorthand for above
        private FileRevisionInfo m_revisionInfo = null;
        private FileLifecycleInfo m_lifecycleInfo = null;
        private FileCategoryInfo m_categoryInfo = null;
        private Folder[] m_parentFolders = null;

        /// <summary>
        /// The proxy is assumed non-null; nearly every property dereferences it without a check.
        /// </summary>
        public File(DocProxy.File fileProxy)
        {
            ResetServerState(fileProxy);
        }

        /// <summary> The file version the server returned from a web-service call, read again through this service. </summary>
        public File(Autodesk.Connectivity.WebServices.File apiObject)
            : this(Connectivity.Proxies.Document.DocumentServiceMethods.GetFileById(Connectivity.Proxies.Utils.CommonProxyInfo.Instance.SecurityContext, apiObject.Id))
        {
        }
        /// <summary>
        /// Clones this file so calling methods can check 
        /// for changes by comparing the return value to this
        /// instance of File.
        /// Note that the clone's server state is the same, but 
        /// cached information like FilePath and FileVersion will not be
        /// copied.
        /// </summary>
        /// <returns>cloned file</returns>
        public File Clone()
        {
            // Only the proxy reference is passed on, so the clone shares the same server state
            // object, while the FilePath and the lazily built version and info objects start out
            // empty.
            return new File(m_serverState);
        }
        public DocProxy.File ServerState { get { return this.m_serverState; } }

        /// <summary>
        /// Any change of server state invalidates every object derived from it, so the next read
        /// rebuilds them from the new proxy. m_filePath is not cleared here and survives the reset.
        /// </summary>
        internal void ResetServerState(DocProxy.File serverState)
        {
            m_serverState = serverState;
            // don't preserve anything when ServerState changes
            m_fileVersion = null;
            m_revisionInfo = null;
            m_lifecycleInfo = null;
            m_categoryInfo = null;
            // Clearing this forces the next ParentFolders read to go back to the server.
            m_parentFolders = null;
        }

        /// <summary>
        /// Reset the file server state & associated objects
        /// </summary>
        /// <param name="refreshedFile"></param>
        public void ResetServerState(File refreshedFile)
        {
            // Reads the other file's private state directly, so both instances end up sharing one
            // proxy object.
            this.ResetServerState(refreshedFile.m_serverState);
        }

        public override bool Equals(object obj)
        {
            // The GetType comparison already excludes subclasses, so only exact File instances can
            // compare equal.
            if (obj == null || obj.GetType()!= this.GetType() || (!(obj is File)))
            {
                return false;
            }
            else
            {
                return ((obj as File).MasterId == this.MasterId);
            }
        }
        public override int GetHashCode()
        {
            // Hashing MasterId keeps GetHashCode consistent with Equals, so different versions of
            // one file share a dictionary slot.
            return this.MasterId.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// If this file is cloaked, a localized placeholder
        /// is returned instead of the file's real name.
        /// </summary>
        public string Name 
        { 
            get 
            {
                // A cloaked file never exposes its real name through Name or ToString, so code
                // that needs the stored name must read ServerState.Name.
                if (this.Cloaked)
                    return Connectivity.Proxies.Document.ResourceUtil.GetString("cloaked");
                
                return m_serverState.Name; 
            }
        }
        public bool Hidden { get { return m_serverState.Hidden; } }
        public DateTime CreateDate { get { return m_serverState.CreateDate; } }

        public bool Cloaked { get { return this.m_serverState.Cloaked; } }
        /// <summary> The names later callers give: cloaked, and checked out or cloaked. </summary>
        public bool IsCloaked { get { return Cloaked; } }
        public bool IsCheckedOutOrCloaked { get { return CheckedOut || Cloaked; } }
        public bool Locked { get { return m_serverState.Locked; } }
        public long Id { get { return MasterId; } }
        public long MasterId { get { return m_serverState.MasterId; } }
        /// <summary> The id of this file's version (iteration). </summary>
        public long EntityIterationId { get { return m_serverState.Id; } }
        /// <summary>
        ///  Returns true if the file is currently checked out
        /// </summary>
        public bool CheckedOut { get { return m_serverState.CheckedOut; } }
        public long CheckedOutFolderId { get { return m_serverState.CkOutFolderId; } }
        public string CheckedOutMachine { get { return m_serverState.CkOutMach; } }
        public string CheckedOutSpec { get { return m_serverState.CkOutSpec; } }
        public bool NeedsUpdating { get { return m_serverState.FileStatus == DocProxy.FileStatus.NeedsUpdating; } }
        public int MaxCheckedInVersionNumber { get { return m_serverState.MaxCkInVerNum; } }

        /// <summary>
        /// Returns a friendly string for the file's status
        /// </summary>
        public string FileStatusString
        {
            get
            {
                // if it's checked out, we should only return a lifecycle status if we're looking at the most most recent version
                // if it's *not* checked out, we should only display a lifecycle status if we're looking at the latest version
                if ((!m_serverState.CheckedOut && (m_serverState.VerNum == m_serverState.MaxCkInVerNum)) ||
                    (m_serverState.CheckedOut && (m_serverState.VerNum > m_serverState.MaxCkInVerNum)))
                {
                    return m_serverState.FileStatus.ToString();
                }

                return string.Empty;
            }
        }
        public DocProxy.FileStatus FileStatus
        {
            get { return this.m_serverState.FileStatus; }
        }

        public DesignVisualizationAttachmentStatus DesignVisualizationAttachmentStatus
        {
            get { return (DesignVisualizationAttachmentStatus)this.m_serverState.DesignVisAttmtStatus; }
        }

        public FilePath FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }
        /// <summary>
        /// Gets the latest version of this file.
        /// (If the file is checked out, this returns the latest uncheckedout version.)
        /// </summary>
        public FileVersion FileVersion
        {
            get
            {
                // Built once from the current proxy, and rebuilt only after ResetServerState
                // clears it.
                if (m_fileVersion == null)
                {
                    m_fileVersion = new FileVersion(m_serverState);
                }
                return m_fileVersion;
            }
            set
            {
                // The setter swaps in the version's file state first, because that reset clears
                // m_fileVersion. Assigning the version before the reset would lose it again.
                ResetServerState(value.File.m_serverState);
                m_fileVersion = value;
            }
        }

        public FileRevisionInfo RevisionInfo
        {
            get
            {
                if (m_revisionInfo == null)
                {
                    m_revisionInfo = new FileRevisionInfo(m_serverState);
                }
                return m_revisionInfo;
            }
        }
        public FileLifecycleInfo LifecycleInfo
        {
            get
            {
                if (m_lifecycleInfo == null)
                {
                    m_lifecycleInfo = new FileLifecycleInfo(m_serverState);
                }
                return m_lifecycleInfo;
            }
        }
        public FileCategoryInfo CategoryInfo
        {
            get
            {
                if (m_categoryInfo == null)
                {
                    m_categoryInfo = new FileCategoryInfo(m_serverState);
                }
                return m_categoryInfo;
            }
        }

        public Folder[] ParentFolders
        {
            get
            {
                // The first read makes a server call. Later reads return the cached array until
                // the server state is reset.
                if (m_parentFolders == null)
                    m_parentFolders = DocServices.Instance.GetParentFolders(this);
                return m_parentFolders;
            }
            set
            {
                // A value is accepted only while nothing is cached, so an existing cached array is
                // never overwritten through this setter.
                if (m_parentFolders == null)
                    m_parentFolders = value;
            }
        }

        public bool HasCachedParentFolders { get { return m_parentFolders != null; } }

        public long CheckedOutUserId { get { return this.m_serverState.CkOutUserId; } }
        

        public List<FileVersion> GetVersions()
        {
            List<FileVersion> result = DocServices.Instance.GetFileVersions(this);
            // Sorting relies on FileVersion's own ordering. GetUncheckedoutVersions depends on
            // this order to drop the last entry.
            result.Sort();
            return result;
        }

        /// <summary>
        /// Gets the requested property value for the latest version of this file.
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns></returns>
        public object GetPropertyValue(long propertyId)
        {
            object obj = null;
            ArrayList propertyList = DocServices.Instance.GetProperties(new long[] { this.FileVersion.Id }, new long[] { propertyId });
            // Any result count other than exactly one, or an item that is not a PropertyItem,
            // returns null. Null is therefore both "no value" and "not found".
            if (propertyList.Count == 1)
            {
                PropertyItem propItem = propertyList[0] as PropertyItem;
                if (propItem != null)
                {
                    obj = propItem.Value;
                }
            }
            return obj;
        }

        public List<DeleteRestriction> GetDeleteRestrictions()
        {
            return DocServices.Instance.GetFileDeleteRestrictions(this);
        }

        public void ShareFile(Folder destinationFolder)
        {
            DocServices.Instance.ShareFile(this, destinationFolder);
        }

        /// <summary>
        /// Move a file from one folder to another folder; the file must not be checked out.
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="destinationFolder"></param>
        public void MoveFile(Folder sourceFolder, Folder destinationFolder)
        {
            DocServices.Instance.MoveFile(this, sourceFolder, destinationFolder);
        }



        #region "Client File Operations"

        /// <summary>
        /// If the file is checked out, provides the most recent uncheckedout version.  If the
        /// file isn't checked out, provides the latest version.
        /// </summary>
        public void GetLatestFileVersion()
        {
            // The server is asked only when the file is not checked out, or when the cached
            // version differs from the highest checked-in version. A checked-out file already
            // showing that version keeps it.
            if (!this.CheckedOut || this.FileVersion.VersionNumber != this.MaxCheckedInVersionNumber)
                this.FileVersion = DocServices.Instance.GetLatestFileVersion(this);
        }

        public FileVersion GetFileVersion(int versionNumber)
        {
            // Setting FileVersion replaces this file's server state with the fetched version's
            // state, so the whole object now reflects that version.
            this.FileVersion = DocServices.Instance.GetFileVersion(this, versionNumber);

            return this.FileVersion;
        }

        /// <summary> As GetFileVersion, in the form later callers use: the signed-in connection first. </summary>
        public FileVersion GetFileVersion(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection, int versionNumber)
        {
            return GetFileVersion(versionNumber);
        }

        public void CheckoutLatestFileVersion(Folder containingFolder, string machineName,
            string localSpec, string comment, string downloadPath, DocumentServiceMethods.IMultiSiteSyncProvider askToAllowSynch)
        {
            FileVersion fileVersion = DocServices.Instance.CheckoutLatestFileVersion(containingFolder, this,
                machineName, localSpec, comment, downloadPath, askToAllowSynch);
            //  reset the File object to the new File object in the returned FileVersion
            if (fileVersion != null)
            {
                this.FileVersion = fileVersion;
                // Repeats the state assignment that the FileVersion setter has already made.
                this.m_serverState = this.FileVersion.File.m_serverState;
            }
        }

        public void CheckoutFileForLifeCycleChange(Folder containingFolder, string machineName,
                string localSpec, string comment, DocumentServiceMethods.IMultiSiteSyncProvider askToAllowSynch)
        {
            FileVersion fileVersion = DocServices.Instance.CheckoutFileForLifeCycleChange(containingFolder,
                this, machineName, localSpec, comment, askToAllowSynch);
            // There is no null check here. A null result throws inside the setter, which
            // dereferences value.File.
            this.FileVersion = fileVersion;
            // Hey! we did something; reset.
            this.m_serverState = this.FileVersion.File.m_serverState;
        }

        public void UndoCheckout(string downloadToPath)
        {
            FileVersion fileVersion = DocServices.Instance.UndoCheckout(this, downloadToPath);
            this.FileVersion = fileVersion;
            // Hey! we did something; reset.
            this.m_serverState = this.FileVersion.File.m_serverState;
        }

        /// <summary>  
        /// Returns versions in increasing order with the version at index[0] being the earliest
        /// version and the last index being the latest (or most recent) version.
        /// Prior to checking out a file, the latest version is the most recent version (when not synchronizing).
        /// After checking out a file, the latest version in the list is actually the most recent
        /// *unchecked out* version.
        /// </summary>
        /// <returns></returns>
        public List<FileVersion> GetUncheckedoutVersions()
        {
            List<FileVersion> result = this.GetVersions();
            // If the file is checked out, then we curtail the version list to account for the versions
            // that the file is checked out from, leaving the original versions plus the latest unchecked out version.
            if (this.CheckedOut)
                result.RemoveAt(result.Count - 1);
            return result;
        }


        public void CheckinFileVersionWithDependencies(string comment, bool keepCheckedOut,
            string fullPathFileName, FileVersion.Dependency[] fileVersionDependencies,
            BOMData bomData,
            bool incRevision,
            bool copyBOMForward,
            bool breakDwfLinks)
        {
                // The checked-in version replaces this file's state, so later reads see the
                // post-check-in server data.
                this.FileVersion = DocServices.Instance.CheckinFileWithDependencies(this, comment, keepCheckedOut,
                fullPathFileName, fileVersionDependencies, null, bomData, incRevision, copyBOMForward, breakDwfLinks);
            this.m_serverState = this.FileVersion.File.m_serverState;
        }

        public FileVersion GetLatestUncheckedoutVersion()
        {
            List<FileVersion> versions = this.GetUncheckedoutVersions();
            // Throws when the file has no unchecked-out versions, since Count - 1 is then -1.
            return versions[versions.Count - 1];
        }

        #endregion

        /// <summary>
        /// Attributes for files are limited to "None" and "Hidden"
        /// </summary>
        public enum Attributes
        {
            None = 0,
            // The name the family loader gives None.
            NONE = None,
            Hidden = 1,
            LibraryFile = 2,
            IsAttached = 4,
            // A later member: the file is held as a dependency (the sheet adder asks for these).
            Dependency = 8,
            // Later members: the linked versions exactly as recorded, and links to the barrier
            // file that marks a drawing with embedded Inventor references.
            ExactVersion = 16,
            BarrierFileAvailable = 32,
            // Asked by pack-and-go: only the visualization files among the links.
            IsVisualizationFile = 64,
            All = Hidden | LibraryFile | IsAttached,
            // The name later callers give IsAttached.
            AttachedInfo = IsAttached,
            // The names later callers give the visibility setting that shows hidden files.
            Normal = Hidden,
            Show = Hidden,
            // The name later callers give the setting that shows hidden (temporary) files for the
            // length of one change.
            Temporary = Hidden
        }

        /// <summary>
        /// Codes describe reasons for not being able to rename files
        /// </summary>
        public enum FileRenameRestrictionCode
        {
            DependentParent = 1,
            DuplicateNameInFolder = 2,
            FileCheckedOut = 3,
            LinkedToItem = 4,
            AttachedToItem = 5,
            GlobalUniqueNameRequired = 6,
            ReleasedDependentParent = 7,
            FileNameInvalid = 8,
        }


        /// <summary>
        /// Rename setting which can be specified with file rename
        /// </summary>
        public enum RenameSettings
        {
            None = 0,
            UseNamingScheme = 1
        }

        public class DeleteRestriction
        {
            public enum Reason
            {
                HasDependents = 1,
                IsCheckedOut = 2,
                IsLinkedToParentItem = 3,
                IsAttachedToParentItem = 4,
                FileIsLabeled = 5,
                IsAttachedToChangeOrder = 7,
                IsAttachedToForumMessage = 8,
                /// <summary>
                /// Values 6 and 9 are not defined here. Casting an unlisted server code still
                /// succeeds, but matches no named member.
                /// </summary>
                IsReleased = 10,	// File is released
            }

            private DocProxy.FileDelRestric m_serverState;

            internal DeleteRestriction(DocProxy.FileDelRestric state)
            {
                this.m_serverState = state;
            }

            public Reason Code { get { return (Reason)m_serverState.Code; } }
            public string Info { get { return m_serverState.Info; } }
        }

        public class Property
        {
            public Property()
            {
            }
        }

        /// <summary>
        /// Encapsulates the rename operation restrictions on a file object
        /// </summary>
        public class RenameRestriction
        {
            private DocProxy.FileRenameRestric m_serverState;

            internal RenameRestriction(DocProxy.FileRenameRestric state)
            {
                this.m_serverState = state;
            }

            public long FileId { get { return m_serverState.FileId; } }
            /// <summary>
            /// The server code is cast without validation, so an unknown value becomes an unnamed
            /// enum value.
            /// </summary>
            public FileRenameRestrictionCode Code { get { return (FileRenameRestrictionCode)m_serverState.Code; } }
            public string Info { get { return m_serverState.Info; } }
        }

        /// <summary>
        /// Class is to encapsulate the server file search conditions by property or by find files in (FILE_FIND_IN)
        /// </summary>
        public class SearchCondition
        {
            private DocProxy.SrchCond m_serverState;
            
            /// <summary>
            /// Creates an empty search condition
            /// </summary>
            public SearchCondition()
            {
                // A fresh proxy is created so that every setter writes into an existing object.
                m_serverState = new DocProxy.SrchCond();
            }

            internal DocProxy.SrchCond ServerState
            {
                get
                {
                    return this.m_serverState;
                }
            }

            /// <summary>
            /// Specify the type of property by this ID. A search condition can be targeted to search (single property, all properties, all properties and content) 
            /// by specifying a PropType
            /// </summary>
            public long PropertyDefinitionID
            {
                get { return m_serverState.PropDefId; }
                set { m_serverState.PropDefId = value; }
            }

            public string PropertyID
            {
                // This property and the other string stubs never reach the server state. Their
                // setters discard the value and their getters return an empty string.
                get { return ""; }
                set { }
            }

            public string PropertySetID
            {
                get { return ""; }
                set { }
            }

            /// <summary>
            /// Use FileSrchOper to specify a search operator, also we have an object called SearchOperator to enhance this behaviour
            /// </summary>
            public long SearchOperator
            {
                get { return m_serverState.SrchOper; }
                set { m_serverState.SrchOper = value; }
            }

            /// <summary>
            /// SearchString specifies a phrase that the search engine will try to match.
            /// </summary>
            public string SearchText
            {
                get { return m_serverState.SrchTxt; }
                set { m_serverState.SrchTxt = value; }
            }

            public string ValueType
            {
                get { return ""; }
                set { }
            }

            /// <summary>
            /// Lets the caller specify whether the search condition will be a "All named properties", "All properties including content", or just search a single property.
            /// </summary>
            public PropertySearchType PropSearchType
            {
                get
                {
                    // Any server value other than the two "all" types maps to SingleProperty.
                    if (m_serverState.PropTyp == DocProxy.PropertySearchType.AllProperties)
                    {
                        return PropertySearchType.AllProperties;
                    }
                    else if (m_serverState.PropTyp == DocProxy.PropertySearchType.AllPropertiesAndContent)
                    {
                        return PropertySearchType.AllPropertiesAndContent;
                    }

                    return PropertySearchType.SingleProperty;
                }
                set
                {
                    if (value == PropertySearchType.AllProperties)
                    {
                        m_serverState.PropTyp = DocProxy.PropertySearchType.AllProperties;
                    }
                    else if (value == PropertySearchType.AllPropertiesAndContent)
                    {
                        m_serverState.PropTyp = DocProxy.PropertySearchType.AllPropertiesAndContent;
                    }
                    else
                    {
                        m_serverState.PropTyp = DocProxy.PropertySearchType.SingleProperty;
                    }
                }
            }

            public enum PropertySearchType
            {
                /// <summary>
                /// Used when the search is for a single named property. It can be any custom or system property.
                /// </summary>
                SingleProperty = 0,
                /// <summary>
                ///  Used when the search is for any named property on a file. This must be a custom property.
                /// </summary>
                AllProperties,
                /// <summary>
                /// Used when the search is for any property of any kind on the file, and if content searches are enabled (and supported) on the server, then on the content of the file.
                /// </summary>
                AllPropertiesAndContent
            }

        }
        
    }
}
