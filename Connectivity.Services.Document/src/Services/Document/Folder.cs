using System;
using Connectivity.Proxies.Document;
using Connectivity.Proxies.Document.DocumentServiceProxy;
using System.Collections.Generic;
using Connectivity.Proxies.Admin;

namespace Connectivity.Services.Document
{
	/// <summary>
	/// Wraps a folder proxy returned by the vault service. Equality and hashing use only Id, so two
	/// instances of the same folder compare equal even if one holds a stale name or child count.
	/// </summary>
	public partial class Folder
	{
		#region constants & member variables
		private const string VaultRoot = "$";
		private Proxies.Document.DocumentServiceProxy.Folder m_folderProxy;
		#endregion

		/// <summary>
		/// Starts with no cached parent. GetParentFolder fetches it on first use.
		/// </summary>
		public Folder(Proxies.Document.DocumentServiceProxy.Folder folderProxy)
		{
			RefreshStateInternal(folderProxy);
		}

		/// <summary>
		/// The clone shares the same proxy object, so later in-place edits such as a rename or an
		/// added child show through both instances.
		/// </summary>
		public Folder Clone()
		{
			return new Folder(m_folderProxy);
		}

		#region private functions
		/// <summary>
		/// Clears the cached parent because the new server state may carry a different ParId.
		/// </summary>
		private void RefreshStateInternal(Proxies.Document.DocumentServiceProxy.Folder serverState)
		{
			m_folderProxy = serverState;
			m_parentFolder = null;
		}
		#endregion

		#region Services class friendly functions

		/// <summary>
		/// Takes another wrapper's state into this one, so callers holding this instance see the
		/// refreshed data without swapping references.
		/// </summary>
		public void RefreshStateInternal(Folder refreshedFolder)
		{
			RefreshStateInternal(refreshedFolder.m_folderProxy);
		}

		#endregion

		#region Overrides
		public override bool Equals(object obj)
		{
			// GetType() comparison rejects subclasses, so a derived instance never equals a plain
			// Folder with the same Id.
			if (obj == null || obj.GetType() != GetType() || !(obj is Folder))
			{
				return false;
			}

			return (obj as Folder).Id == Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		public override String ToString()
		{
			return Name;
		}
		#endregion

		#region Properties

		public String Name
		{
			get { return m_folderProxy.Name; }
		}

		public String FullName
		{
			get { return m_folderProxy.FullName; }
		}

		public Int64 Id
		{
			get { return m_folderProxy.Id; }
		}

		/// <summary> The folder's id, by the name later callers give it. </summary>
		public Int64 EntityIterationId
		{
			get { return Id; }
		}

		public Int64 ParentId
		{
			get { return m_folderProxy.ParId; }
		}

		public bool Cloaked
		{
			get { return m_folderProxy.Cloaked; }
		}

		public bool Locked { get { return m_folderProxy.Locked; } }

		public int NumberOfChildren
		{
			get { return m_folderProxy.NumClds; }
		}

		public Int64 CreateUserId
		{
			get { return m_folderProxy.CreateUserId; }
		}

		public String CreateUserName
		{
			get { return m_folderProxy.CreateUserName; }
		}

		public String FullUncName
		{
			get { return m_folderProxy.FullUncName; }
		}

		public bool IsLibrary
		{
			get { return m_folderProxy.IsLib; }
		}

		/// <summary>
		/// The root is detected by its full path being exactly "$", not by ParentId.
		/// </summary>
		public bool IsVaultRoot
		{
			get { return FullName == Folder.VaultRoot; }
		}

		#endregion

		#region Parent folder functions

		/// <summary>
		/// Dev use only, a service that uses this class to cache the attached parent folder
		/// </summary>
		/// <param name="parentFolder"></param>
		public void SetParentFolder(Folder parentFolder)
		{
			m_parentFolder = parentFolder;
		}

		private Folder m_parentFolder;

		/// <summary>
		/// Returns the parent folder object
		/// </summary>
		/// <returns></returns>
		public Folder GetParentFolder()
		{
			// A ParentId of -1 marks a folder with no parent, so null is returned without calling
			// the service.
			if (ParentId == -1)
			{
				return null;
			}

			// The cache is reused only while its Id still matches ParentId. A parent set through
			// SetParentFolder for a different Id is replaced by a service lookup.
			if (m_parentFolder == null || m_parentFolder.Id != this.ParentId)
			{
				m_parentFolder = FolderServices.Instance.GetFolder(ParentId);
			}

			return m_parentFolder;
		}

		#endregion

		// Create a new folder
		public Folder AddFolder(String name, bool isLib)
		{
			// The local child count is bumped only when the service returns a folder. The rest of
			// the proxy is not refreshed.
			Folder newFolder = FolderServices.Instance.AddFolder(this, name, isLib);

			if (newFolder != null)
			{
				m_folderProxy.NumClds++;
			}

			return newFolder;
		}

		/// <summary>
		/// Update the folder name
		/// </summary>
		/// <param name="newName"></param>
		/// <returns></returns>
		public Folder UpdateFolderName(String newName)
		{
			Folder newFolder = FolderServices.Instance.UpdateFolderName(this, newName);

			if (newFolder != null)
			{
				// update myself
				m_folderProxy.Name = newFolder.m_folderProxy.Name;
				// FullName and FullUncName are copied along with Name because both embed the
				// folder's own name. The cached parent and child folders keep their old paths.
				m_folderProxy.FullName = newFolder.m_folderProxy.FullName;
				m_folderProxy.FullUncName = newFolder.m_folderProxy.FullUncName;

				// return also
				return this;
			}

			// A null result means the rename did not happen, and this instance is left unchanged.
			return null;
		}

		/// <summary>
		/// Return the list of folders under this one
		/// </summary>
		/// <returns></returns>
		public List<Folder> GetFolders()
		{
			return FolderServices.Instance.GetFolders(this, false);
		}

		/// <summary>
		/// Return the list of folders under this one, recursively if required
		/// </summary>
		/// <param name="recurse">Return this folder and all under this one</param>
		/// <returns></returns>
		public List<Folder> GetFolders(bool recurse)
		{
			return FolderServices.Instance.GetFolders(this, recurse);
		}

		/// <summary>
		/// Return the list of files within this folder
		/// </summary>
		/// <param name="fileAttribs">Attributes for the returned data</param>
		/// <returns></returns>
		public List<File> GetFiles(File.Attributes fileAttribs)
		{
			return FolderServices.Instance.GetFiles(this, fileAttribs);
		}

		/// <summary>
		/// Return the list of file versions within this folder (single query as opposed to getting all files then querying version info)
		/// </summary>
		/// <param name="fileAttribs">Attributes for the returned data</param>
		/// <returns></returns>
		public List<FileVersion> GetLatestFileVersions(File.Attributes fileAttribs)
		{
			return FolderServices.Instance.GetLatestFileVersions(this, fileAttribs);
		}

		/// <summary>
		/// Delete this folder.  Use GetDeleteRestrictions first
		/// </summary>
		/// <param name="bUnconditional"></param>
		public void Delete(bool bUnconditional)
		{
			// The unconditional path is chosen by the caller. This class does not check
			// GetDeleteRestrictions itself.
			if (bUnconditional)
				FolderServices.Instance.DeleteFolderUnconditional(this);
			else
				FolderServices.Instance.DeleteFolder(this);
		}

		/// <summary>
		/// Delete a file within this folder
		/// </summary>
		/// <param name="bUnconditional"></param>
		public void DeleteFile(File file, bool bUnconditional)
		{
			if (bUnconditional)
				FolderServices.Instance.DeleteFileUnconditional(this, file);
			else
				FolderServices.Instance.DeleteFile(this, file);
		}

		public class DeleteRestriction
		{
			/// <summary>
			/// Values mirror the server's integer codes and are cast directly from them. Value 7 is
			/// unused here, so an unlisted server code casts to an unnamed enum value.
			/// </summary>
			public enum Reason
			{
				HasDependents = 1,
				IsCheckedOut = 2,
				RootFolder = 3,
				Linked = 4,
				Attached = 5,
				FileIsLabeled = 6,
				FileIsAttachedToChangeOrder = 8,
				FileIsAttachedToForumMessage = 9,
				FileIsReleased = 10,
			};

			// properties
			public Reason Code
			{
				get { return (Reason)m_serverState.Code; }
			}
			public String Info
			{
				// Info and File are swapped relative to the proxy names: the file name comes from
				// Info and the text from Info2.
				get { return m_serverState.Info2; }
			}
			public String File
			{
				get { return m_serverState.Info; }
			}
			public bool CanOverride
			{
				// Only HasDependents, IsCheckedOut, FileIsLabeled, FileIsReleased, and any
				// unlisted code count as overridable.
				get
				{

					// cannot override any system restrictions
					return (
						m_serverState.Code != (int)Reason.RootFolder && 
						m_serverState.Code != (int)Reason.Linked && 
						m_serverState.Code != (int)Reason.Attached &&
						m_serverState.Code != (int)Reason.FileIsAttachedToChangeOrder &&
						m_serverState.Code != (int)Reason.FileIsAttachedToForumMessage);
				}
			}

			// services
			internal FolderDelRestric ServerState
			{
				get { return m_serverState; }
				set { m_serverState = value; }
			}

			/// <summary>
			/// Lets subclasses build the server state themselves and assign it through ServerState.
			/// </summary>
			protected DeleteRestriction()
			{
			}
			internal DeleteRestriction(Proxies.Document.DocumentServiceProxy.FolderDelRestric state)
			{
				m_serverState = state;
			}

			// private members
			private Proxies.Document.DocumentServiceProxy.FolderDelRestric m_serverState;

		};

		/// <summary>
		/// Presents a rename failure as a delete restriction with code Linked, so CanOverride is
		/// always false for it.
		/// </summary>
		public class RenameFactoryRestriction : DeleteRestriction
		{
			public RenameFactoryRestriction(string folderName, string message)
				: base()
			{
				FolderDelRestric deleteRestriction = new FolderDelRestric();
				deleteRestriction.Code = (int)DeleteRestriction.Reason.Linked;
				deleteRestriction.Info = folderName;
				deleteRestriction.Info2 = message;
				ServerState = deleteRestriction;
			}
		}

		// Get a list of restrictions for performing the delete action
		public List<DeleteRestriction> GetDeleteRestrictions()
		{
			return FolderServices.Instance.GetFolderDeleteRestrictions(this);
		}

		// Determine any restrictions placed on the folder for renaming
		public List<DocumentRestriction> GetRenameRestrictions(String newName)
		{
			return FolderServices.Instance.GetFolderRenameRestrictions(this, newName);
		}

		// Get the folder by path
		public Folder GetFolderByPath(String folderPath)
		{
			// Looks up by absolute path through the service. It does not resolve relative to this
			// folder.
			return FolderServices.Instance.GetFolderByPath(folderPath);
		}

		// Update the UNC path to the folder
		public bool UpdateFolderUNCPath(String uncPath)
		{
			return FolderServices.Instance.UpdateFolderUNCPath(this, uncPath);
		}

		public File AddFile(String fullPathFileName,
			String comment, Int64[] dependFileIds, 
			String[] dependSources, Int64[] attachFileIds, String[] attachSources, 
			BOMData bomData, Proxies.Document.DocumentServiceProxy.FileClassification fileClass, bool hidden)
		{
			return FolderServices.Instance.AddFile(this,
				fullPathFileName, comment, dependFileIds, dependSources, attachFileIds, attachSources, 
				bomData, fileClass, hidden);
		}
	}
}
