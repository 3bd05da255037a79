/*
 * Represents one checked-in file version by wrapping a File object and reading most values from
 * its server state. Work that needs the server, such as downloads, BOM data, and dependency or
 * path lookups, is passed to DocServices.Instance with this version sent as a one-element batch.
 * Identity rests on VersionId: Equals and GetHashCode use it, and the nested Dependency hashes
 * through them. Nested types model dependency links, link restrictions, virtual paths and the
 * direction of a dependency query.
 */
using Connectivity.Proxies.Document;
using Connectivity.Proxies.Document.DocumentServiceProxy;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Connectivity.Services.Document
{
	public partial class FileVersion : IComparable
	{
		/// <summary>
		/// Replaced as a whole by RefreshState and by the File setter rather than being updated
		/// field by field.
		/// </summary>
		private File m_file;
		/// <summary>
		/// Stays null until the BOMData property first loads it or a caller assigns it.
		/// </summary>
		private BOMData m_bomData = null;

		public FileVersion(Connectivity.Proxies.Document.DocumentServiceProxy.File fileProxy)
		{
			m_file = new File(fileProxy);
		}

		public FileVersion Clone()
		{
			// Builds a new File wrapper from the current server state, and the copy starts with no
			// cached BOM data.
			return new FileVersion(m_file.ServerState);
		}

		internal File FileServerState
		{
			get
			{
				return m_file;
			}
			set
			{
				m_file = value;
			}
		}
		public override bool Equals(object obj)
		{
			// Instances of different runtime types are never equal. Otherwise two instances are
			// equal when their VersionId values match, whatever else differs.
			if (obj == null || obj.GetType() != GetType())
			{
				return false;
			}

			return ((FileVersion)obj).VersionId == VersionId;
		}

		public override int GetHashCode()
		{
			return VersionId.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}

		public string Name
		{
			get
			{
				// A cloaked file shows a localized placeholder instead of its real name, and
				// ToString and VersionName pass that placeholder on.
				if (m_file.Cloaked)
				{
					return ResourceUtil.GetString("cloaked");
				}

				return m_file.Name;
			}
		}

		public File File
		{
			get
			{
				return m_file;
			}
			set
			{
				// Goes through FileServerState, so this setter swaps the whole wrapper just as
				// RefreshState does.
				FileServerState = value;
			}
		}

		public FileRevisionInfo RevisionInfo
		{
			get
			{
				return m_file.RevisionInfo;
			}
		}

		public FileLifecycleInfo LifecycleInfo
		{
			get
			{
				return m_file.LifecycleInfo;
			}
		}

		public FileCategoryInfo CategoryInfo
		{
			get
			{
				return m_file.CategoryInfo;
			}
		}

		public int VersionNumber
		{
			get
			{
				return m_file.ServerState.VerNum;
			}
		}

		public long Checksum
		{
			get
			{
				return m_file.ServerState.Cksum;
			}
		}

		public DateTime CreateDate
		{
			get
			{
				return m_file.ServerState.CreateDate;
			}
		}

		public DateTime CheckInDate
		{
			get
			{
				return m_file.ServerState.CkInDate;
			}
		}

		public DateTime LastModDate
		{
			get
			{
				return m_file.ServerState.ModDate;
			}
		}

		public long CreateUserId
		{
			get
			{
				return m_file.ServerState.CreateUserId;
			}
		}

		public string CreateUserName
		{
			get
			{
				return m_file.ServerState.CreateUserName;
			}
		}

		public string Comment
		{
			get
			{
				return m_file.ServerState.Comm;
			}
		}

		/// <summary>
		/// Returns VersionId, not MasterId, as EntityIterationId does below.
		/// </summary>
		public long Id
		{
			get
			{
				return VersionId;
			}
		}

		public long VersionId
		{
			get
			{
				return m_file.ServerState.Id;
			}
		}

		public long EntityIterationId
		{
			get
			{
				return VersionId;
			}
		}

		/// <summary> The file name this version was checked in under. </summary>
		public string VersionName
		{
			get
			{
				return Name;
			}
		}

		public long MasterId
		{
			get
			{
				return m_file.MasterId;
			}
		}

		public FileClassification FileClass
		{
			get
			{
				return m_file.ServerState.FileClass;
			}
			set
			{
				m_file.ServerState.FileClass = value;
			}
		}

		public DesignVisualizationAttachmentStatus FileAttachmentStatus
		{
			get
			{
				// Casts the raw server value to the enum, so a number with no matching member
				// becomes an unnamed enum value and does not raise an error.
				return (DesignVisualizationAttachmentStatus)m_file.ServerState.DesignVisAttmtStatus;
			}
		}

		public long FileSize
		{
			get
			{
				return m_file.ServerState.FileSize;
			}
		}

		public bool OnSite
		{
			get
			{
				return m_file.ServerState.IsOnSite;
			}
			// Only code in this assembly can change the flag, and it is written into the server
			// state rather than kept here.
			internal set
			{
				m_file.ServerState.IsOnSite = value;
			}
		}

		/// <summary>
		/// Makes no server call, so this stays null until BOMData has been read or set.
		/// </summary>
		public BOMData GetCacheBOMData()
		{
			return m_bomData;
		}

		public BOMData GetBOMData()
		{
			// Asks the service each time and leaves the cache alone.
			return DocServices.Instance.GetBOMDataById(VersionId);
		}

		public BOMData BOMData
		{
			get
			{
				// Loads on first read: the service result's server state is wrapped in a new
				// BOMData and kept, so later reads make no call.
				if (m_bomData == null)
				{
					BOM serverBOMData = GetBOMData().ServerState;
					m_bomData = new BOMData(serverBOMData);
				}
				return m_bomData;
			}
			set
			{
				m_bomData = value;
			}
		}

		//Use this method update original file instance with the state of another file version
		public void RefreshState(FileVersion refreshedFileVer)
		{
			// Afterwards both instances refer to the same File object, so this version takes on
			// the other's id, name and revision data. Cached BOM data is left as it was.
			FileServerState = refreshedFileVer.FileServerState;
		}

		public void DownloadFileVersion(string downloadToPath, DocumentServiceMethods.IMultiSiteSyncProvider askToAllowSynch)
		{
			DocServices.Instance.DownloadFileVersion(this, downloadToPath, askToAllowSynch);
		}

		public void DownloadFileVersion(string downloadToPath, string fileName, DocumentServiceMethods.IMultiSiteSyncProvider askToAllowSynch)
		{
			DocServices.Instance.DownloadFileVersion(this, downloadToPath, fileName, askToAllowSynch);
		}

		public List<Path> GetPathsByDependencies(DependencyRelationEnum relations, bool getlatest, File.Attributes fileAttribs, bool releasedBiased)
		{
			// Sends this version as a one-element batch and takes the first inner list, giving an
			// empty list when the service returns none. The query always recurses, and relations
			// picks the direction.
			List<List<Path>> associations = DocServices.Instance.GetPathAssociations(new FileVersion[] { this }, relations, true, getlatest, fileAttribs, releasedBiased);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Path>();
		}

		public List<Path> GetChildPaths(bool recurse, bool getLatest, File.Attributes fileAttribs, bool releasedBiased)
		{
			List<List<Path>> associations = DocServices.Instance.GetPathAssociations(new FileVersion[] { this }, DependencyRelationEnum.Children, recurse, getLatest, fileAttribs, releasedBiased);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Path>();
		}

		public List<Dependency> GetChildDependencies(File.Attributes fileAttribs)
		{
			// Covers direct children of this exact version only: the query is not recursive, not
			// resolved to latest and not released-biased.
			List<List<Dependency>> associations = DocServices.Instance.GetDependencyAssociations(new FileVersion[] { this }, DependencyRelationEnum.Children, false, false, fileAttribs, false);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Dependency>();
		}

		public List<Dependency> GetChildDependencies(bool recurse, bool getLatest, File.Attributes fileAttribs, bool releasedBiased)
		{
			List<List<Dependency>> associations = DocServices.Instance.GetDependencyAssociations(new FileVersion[] { this }, DependencyRelationEnum.Children, recurse, getLatest, fileAttribs, releasedBiased);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Dependency>();
		}

		public List<Dependency> GetParentDependencies(File.Attributes fileAttribs)
		{
			List<List<Dependency>> associations = DocServices.Instance.GetDependencyAssociations(new FileVersion[] { this }, DependencyRelationEnum.Parents, false, false, fileAttribs, false);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Dependency>();
		}

		public List<Dependency> GetParentDependencies(bool recurse, bool getLatest, File.Attributes fileAttribs, bool releasedBiased)
		{
			List<List<Dependency>> associations = DocServices.Instance.GetDependencyAssociations(new FileVersion[] { this }, DependencyRelationEnum.Parents, recurse, getLatest, fileAttribs, releasedBiased);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Dependency>();
		}

		public List<DependencyRestriction> GetChildDependencyRestrictions(Dependency[] dependencies)
		{
			return DocServices.Instance.GetChildDependencyRestrictions(this, dependencies);
		}

		public List<Dependency> GetAllFileVersionDependencies(File.Attributes fileAttribs)
		{
			// Walks every relation recursively for this exact version, without resolving links to
			// latest.
			List<List<Dependency>> associations = DocServices.Instance.GetDependencyAssociations(new FileVersion[] { this }, DependencyRelationEnum.All, true, false, fileAttribs, false);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Dependency>();
		}
		public List<Dependency> GetLatestAllFileDependencies(File.Attributes fileAttribs, bool releasedBiased)
		{
			// Compared with ==, so hidden files are excluded only when the attributes equal Hidden
			// exactly.
			bool excludeHidden = (fileAttribs == File.Attributes.Hidden);
			// Keyed by MasterId, while GetRevisionAllFileDependencies below keys on VersionId with
			// otherwise identical arguments.
			List<List<Dependency>> associations = DocServices.Instance.GetLatestFileDependencyAssociations(new long[] { MasterId }, FileAssociationTypeEnum.All, true, FileAssociationTypeEnum.All, true, false, excludeHidden, releasedBiased);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Dependency>();
		}

		public List<Dependency> GetRevisionAllFileDependencies(File.Attributes fileAttribs, bool releasedBiased)
		{
			bool excludeHidden = (fileAttribs == File.Attributes.Hidden);
			List<List<Dependency>> associations = DocServices.Instance.GetRevisionFileDependencyAssociations(new long[] { VersionId }, FileAssociationTypeEnum.All, true, FileAssociationTypeEnum.All, true, false, excludeHidden, releasedBiased);
			if (associations.Count > 0)
			{
				return associations[0];
			}

			return new List<Dependency>();
		}

		public bool AreLinksLatest(bool releasedBiased)
		{
			// The two calls differ only in getLatest and releasedBiased, so they fetch the same
			// recursive child links as stored and as resolved to latest.
			List<FileVersion.Dependency> currentLinks = GetChildDependencies(true, false, File.Attributes.Hidden, false);
			List<FileVersion.Dependency> currentLatestLinks = GetChildDependencies(true, true, File.Attributes.Hidden, releasedBiased);
			if (currentLinks.Count != currentLatestLinks.Count)
			{
				return false;
			}
			else
			{
				// Acts as a set of child ids, and the value 1 is never read. Example: current
				// children 10 and 11 and latest children 10 and 12 have equal counts, but 12 is
				// not in the set, so the result is false.
				Dictionary<long, long> currentChildSet = new Dictionary<long, long>();
				foreach (FileVersion.Dependency link in currentLinks)
				{
					currentChildSet[link.Child.Id] = 1L;
				}

				foreach (FileVersion.Dependency link in currentLatestLinks)
				{
					if (!currentChildSet.ContainsKey(link.Child.Id))
					{
						return false;
					}
				}
			}
			return true;
		}

		public FileVersion GetAssociatedDWFFileVersion()
		{
			FileVersion dwfFile = null;
			// For a version named gear, looks for a child named gear.dwf or gear.dwfx, ignoring
			// case.
			string dwfName = Name + ".dwf";
			string dwfxName = Name + ".dwfx";

			List<Dependency> depends = GetChildDependencies(File.Attributes.Hidden);
			foreach (Dependency dep in depends)
			{
				// Only direct children classified as design visualization are checked, and the
				// first matching name wins. The result is null when no child matches.
				if (dep.Child.FileClass == FileClassification.DesignVisualization)
				{
					if (String.Compare(dwfName, dep.Child.Name, true) == 0 || String.Compare(dwfxName, dep.Child.Name, true) == 0)
					{
						dwfFile = dep.Child;
						break;
					}
				}
			}

			return dwfFile;
		}

		//Given a SortedList of FileVersions, return the FileVersion that has the latestVersionNumber
		public static FileVersion GetLatestVersionFromList(SortedList fileVersions)
		{
			FileVersion latestFileVer = null;
			// Example: keys 1, 3 and 2 give 3, and the value stored under key 3 is returned. An
			// empty list gives -1 and so null, and a value that is not a FileVersion also gives
			// null through the as cast.
			int maxVersionNumber = FileVersion.GetLatestVersionNumberFromList(fileVersions);

			if (maxVersionNumber != -1)
			{
				latestFileVer = fileVersions[maxVersionNumber] as FileVersion;
			}

			return latestFileVer;
		}

		public static int GetLatestVersionNumberFromList(SortedList fileVersions)
		{
			int versionNumber = -1;
			// Each key is cast to int, so a key of any other type throws InvalidCastException.
			foreach (int fileVerNumber in fileVersions.Keys)
			{
				if (fileVerNumber > versionNumber)
					versionNumber = fileVerNumber;
			}
			return versionNumber;
		}

		public int CompareTo(object obj)
		{
			FileVersion otherVersion = obj as FileVersion;
			if (otherVersion != null)
			{
				// Orders by version number through subtraction: versions 5 and 3 give 2, so 5
				// sorts after 3. Null or a non-FileVersion argument throws ArgumentException.
				return VersionNumber - otherVersion.VersionNumber;
			}
			else
				throw new ArgumentException();
		}

		/// <summary>
		/// Wraps a FileAssocRestric record holding a reason code, text, file id and file name. The
		/// record either comes from the server or is built locally by the second constructor.
		/// </summary>
		public class DependencyRestriction
		{
			public enum Reason
			{
				HasCircularDependency = 1,
				IsCheckedOut = 2,
				IsAutoAttached = 3
			}

			private FileAssocRestric m_fileAssocRestricProxy;
			public DependencyRestriction(FileAssocRestric state)
			{
				m_fileAssocRestricProxy = state;
			}

			public DependencyRestriction(Reason code, string info, long fileId, string name)
			{
				m_fileAssocRestricProxy = new FileAssocRestric();
				m_fileAssocRestricProxy.Code = (int)code;
				m_fileAssocRestricProxy.Info = info;
				m_fileAssocRestricProxy.FileId = fileId;
				m_fileAssocRestricProxy.FileName = name;
			}

			public Reason Code
			{
				get
				{
					// Casts the stored int back, so a code outside 1 to 3 becomes an unnamed
					// Reason value.
					return (DependencyRestriction.Reason)m_fileAssocRestricProxy.Code;
				}
			}

			public string Info
			{
				get
				{
					return m_fileAssocRestricProxy.Info;
				}
			}

			/// <summary>
			/// Returns the record's FileId.
			/// </summary>
			public long Version
			{
				get
				{
					return m_fileAssocRestricProxy.FileId;
				}
			}

			public string Name
			{
				get
				{
					return m_fileAssocRestricProxy.FileName;
				}
			}
		}

		public partial class Dependency
		{
			private FileVersion m_parent;
			private FileVersion m_child;
			/// <summary>
			/// Decides which pair of arrays ConvertToIdArrays puts this link into.
			/// </summary>
			private bool m_manualAdd;
			private string m_linkType;
			/// <summary>
			/// The constructor does not set this, so it starts false and changes only through
			/// CorrectRevision. It takes part in Equals.
			/// </summary>
			private bool m_correctRev;

			public Dependency(FileVersion parent, FileVersion child, bool manualAdd, string linkType)
			{
				m_parent = parent;
				m_child = child;
				m_manualAdd = manualAdd;
				m_linkType = linkType;
			}

			public FileVersion Parent
			{
				get
				{
					return m_parent;
				}
			}

			public FileVersion Child
			{
				get
				{
					return m_child;
				}
			}

			public bool IsManulAdd
			{
				get
				{
					return m_manualAdd;
				}
			}

			public string LinkType
			{
				get
				{
					return m_linkType;
				}
			}

			public bool CorrectRevision
			{
				get
				{
					return m_correctRev;
				}
				set
				{
					m_correctRev = value;
				}
			}

			#region object override

			public override Int32 GetHashCode()
			{
				// XOR of the parent and child version hashes, so a link and its reverse share a
				// hash. Equals then tells them apart by comparing parent with parent and child
				// with child.
				return (m_parent.GetHashCode() ^ m_child.GetHashCode());
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}

				Dependency dep = obj as Dependency;
				if (dep == null)
				{
					return false;
				}

				// Parent and child are matched by hash code, which for FileVersion comes from
				// VersionId. Link type is not compared, so links that differ only in link type are
				// equal.
				return (m_parent.GetHashCode() == dep.m_parent.GetHashCode()
					&& m_child.GetHashCode() == dep.m_child.GetHashCode()
					&& m_manualAdd == dep.m_manualAdd
					&& m_correctRev == dep.m_correctRev);
			}

			/// <summary>
			/// Splits links into two pairs of index-aligned arrays, each child id beside its link
			/// type. Manually added links go to the attach arrays and all others to the depend
			/// arrays. Example: A (manual, type x) and B (not manual, type y) give attach ids
			/// [A.Child.Id] with sources [x], and depend ids [B.Child.Id] with sources [y]. A null
			/// input gives four empty arrays.
			/// </summary>
			public static void ConvertToIdArrays(Dependency[] fileVersionDependencies, out long[] dependFileIds, out string[] dependFileSources, out long[] attachFileIds, out string[] attachFileSources)
			{
				List<long> dependFileIdsList = new List<long>();
				List<string> dependFileSourcesList = new List<string>();
				List<long> attachFileIdsList = new List<long>();
				List<string> attachFileSourcesList = new List<string>();

				if (fileVersionDependencies != null)
				{
					for (int i = 0; i < fileVersionDependencies.Length; i++)
					{
						Dependency dependency = fileVersionDependencies[i];
						if (dependency.IsManulAdd)
						{
							attachFileIdsList.Add(dependency.Child.Id);
							attachFileSourcesList.Add(dependency.LinkType);
						}
						else
						{
							dependFileIdsList.Add(dependency.Child.Id);
							dependFileSourcesList.Add(dependency.LinkType);
						}
					}
				}

				dependFileIds = dependFileIdsList.ToArray();
				dependFileSources = dependFileSourcesList.ToArray();
				attachFileIds = attachFileIdsList.ToArray();
				attachFileSources = attachFileSourcesList.ToArray();
			}

			#endregion
		}

		public class Path
		{
			private FileVersion m_fileVersion;
			private string m_path;

			public Path(FileVersion fileVersion, string path)
			{
				m_fileVersion = fileVersion;
				m_path = path;
			}

			#region Properties
			public File File
			{
				get
				{
					return FileVersion.File;
				}
			}

			public FileVersion FileVersion
			{
				get
				{
					return m_fileVersion;
				}
			}

			public string VirtualPath
			{
				get
				{
					return m_path;
				}
			}
			#endregion

			#region Object override
			public override bool Equals(object obj)
			{
				if (obj == null || obj.GetType() != GetType())
				{
					return false;
				}

				// Equality goes through the hash of the underlying File, so two Path objects whose
				// Files hash alike are equal whatever their VirtualPath values.
				return obj.GetHashCode() == GetHashCode();
			}

			public override int GetHashCode()
			{
				return m_fileVersion.File.GetHashCode();
			}
			#endregion
		}

		/// <summary>
		/// Children (1) and Parents (2) combine to All (3), and AllLinks is All | Related, 3 | 4 =
		/// 7. Aliases share these values, so switch cases cannot tell them apart, and ToString may
		/// return any name that shares a value.
		/// </summary>
		public enum DependencyRelationEnum
		{
			None = -1,
			Children = 1,
			Parents = 2,
			All = 3,
			Dependency = Children,
			Related = 4,
			// The names the add-in's later callers give the same directions.
			ChildOnly = Children,
			GetChildren = Children,
			RequiredChildren = Children,
			ParentOnly = Parents,
			ParentAndChild = All,
			ALL = All,
			AllLinks = All | Related,
		}
	}
}
