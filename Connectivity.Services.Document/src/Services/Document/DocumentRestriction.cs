/*
 * Describes why a document or folder operation is blocked. It holds a reason code, optional format
 * parameters and the file name, plus the raw server restriction when built from a server response.
 * Message turns the code into a resource key and fills it with the parameters.
 */
using System;

using Connectivity.Proxies.Document;

using _DSP=Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{

	public class DocumentRestriction
	{
		private DocumentRestriction.Reason m_overrideCode;
		private System.Object[] m_overrideParams;
		private _DSP.DocRestric m_serverState;
		private string m_fileName= string.Empty;

		/// <summary>
		/// Casts the server's numeric Code to Reason, so a server value with no matching enum
		/// member keeps its number instead of failing.
		/// </summary>
		internal DocumentRestriction(string fileName, _DSP.DocRestric state)
		{
			m_serverState = state;
			m_overrideCode = (DocumentRestriction.Reason)m_serverState.Code;
			m_overrideParams = m_serverState.Params;
			m_fileName = fileName;
		}

		protected DocumentRestriction() { ; }

		/// <summary>
		/// Restrictions built on the client carry no parameters and no server state, so Params and
		/// ServerState stay null.
		/// </summary>
		public DocumentRestriction(string fileName, DocumentRestriction.Reason code)
		{
			m_overrideCode = code;
			m_fileName = fileName;
		}

		public DocumentRestriction.Reason Code
		{
			get { return m_overrideCode; }
		}

		public object[] Params
		{
			get { return m_overrideParams; }
		}

		public string FileName
		{
			get { return m_fileName; }
		}

		internal _DSP.DocRestric ServerState
		{
			get { return m_serverState; }
			set { m_serverState = value; }
		}

		public enum Reason
		{
			/// <summary>
			/// Members without explicit values count up from 0, so
			/// MoveFolderFolderFileNameCollision is 17. Renumbering changes both the server-code
			/// mapping and the resource keys.
			/// </summary>
			FileDependantParents = 0,
			FileCheckedOut,
			FileOldVersion,
			FileLinkedToItem,
			FileAttachedToItem,
			FileParentSameName,
			FolderIsRoot,
			BadFolderId,
			MoveFolderExists,
			MoveFolderDescendentCheckedOut,
			MoveFolderChildRootInvalid,
			MoveFolderLibraryRelationshipInvalid,
			MoveFolderConcurrent,
			FileStatusTrackingDisabled,
			FileStatusChildNotUpToDate,
			MoveFolderDestinationIsDescendant,
			MoveFolderDestinationIsSelf,
			MoveFolderFolderFileNameCollision,
			FolderIsAMemberFolder = 5000,
			FileIsCloaked = 5001,
			FileIsCheckedOut = 5002
		}

		public string Message
		{
			get
			{
				// The key comes from the numeric value, e.g. FileIsCloaked gives
				// "documentRestriction_5001".
				string resourceName = "documentRestriction_" + ((int)this.m_overrideCode).ToString();

				// Without parameters the resource text is returned unformatted, so braces in it
				// are not read as placeholders.
				if (m_overrideParams != null)
				{
					return string.Format(ResourceUtil.GetString(resourceName), m_overrideParams);
				}

				return ResourceUtil.GetString(resourceName);
			}
			
		}
	}
}
