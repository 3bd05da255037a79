/*
 * Answers where a file version stands in its revision history by comparing the proxy's own ids
 * with the maximum ids held in its revision record (FileRev). Every flag is false when that record
 * is missing. The Get methods ask DocServices.Instance for a version history or a single version
 * and pick from it, using the same flags or the same stored ids. What they return therefore
 * depends on what the service returns.
 */
using Connectivity.Proxies.Document.DocumentServiceProxy;
using System.Collections.Generic;

namespace Connectivity.Services.Document
{
	public class FileRevisionInfo
	{
		private Connectivity.Proxies.Document.DocumentServiceProxy.File m_fileProxy;

		public FileRevisionInfo(Connectivity.Proxies.Document.DocumentServiceProxy.File fileProxy)
		{
			m_fileProxy = fileProxy;
		}

		public string RevisionLabel
		{
			get
			{
				// With no revision record the label is empty, while the id properties fall back to
				// -1.
				return m_fileProxy.FileRev == null ? string.Empty : m_fileProxy.FileRev.Label;
			}
		}

		/// <summary> The id of the file's revision; -1 when it has no revision record. </summary>
		public long RevisionId
		{
			get
			{
				return m_fileProxy.FileRev == null ? -1 : m_fileProxy.FileRev.RevId;
			}
		}

		public long RevSchemaId
		{
			get
			{
				return m_fileProxy.FileRev == null ? -1 : m_fileProxy.FileRev.RevDefId;
			}
		}

		/// <summary>
		/// The four tip flags of tip and historical revisions combine two tests. The revision is
		/// the tip when RevId equals MaxRevId and historical when it does not. The version is the
		/// tip version when its id equals MaxFileId and the tip released version when its id equals
		/// MaxConsumeFileId. The Current variants below skip the revision test. Example: RevId 7,
		/// MaxRevId 9, id 30 and MaxFileId 30 make IsTipVersionOfHistoricalRevision and
		/// IsTipVersionOfCurrentRevision true.
		/// </summary>
		public bool IsTipVersionOfTipRevision
		{
			get
			{
				if (m_fileProxy.FileRev != null && m_fileProxy.FileRev.RevId == m_fileProxy.FileRev.MaxRevId && m_fileProxy.Id == m_fileProxy.FileRev.MaxFileId)
				{
					return true;
				}

				return false;
			}
		}

		public bool IsTipReleasedOfTipRevision
		{
			get
			{
				if (m_fileProxy.FileRev != null && m_fileProxy.FileRev.RevId == m_fileProxy.FileRev.MaxRevId && m_fileProxy.Id == m_fileProxy.FileRev.MaxConsumeFileId)
				{
					return true;
				}

				return false;
			}
		}

		public bool IsTipVersionOfHistoricalRevision
		{
			get
			{
				if (m_fileProxy.FileRev != null && m_fileProxy.FileRev.RevId != m_fileProxy.FileRev.MaxRevId && m_fileProxy.Id == m_fileProxy.FileRev.MaxFileId)
				{
					return true;
				}

				return false;
			}
		}

		public bool IsTipReleasedOfHistoricalRevision
		{
			get
			{
				if (m_fileProxy.FileRev != null && m_fileProxy.FileRev.RevId != m_fileProxy.FileRev.MaxRevId && m_fileProxy.Id == m_fileProxy.FileRev.MaxConsumeFileId)
				{
					return true;
				}

				return false;
			}
		}

		public bool IsTipVersionOfCurrentRevision
		{
			get
			{
				if (m_fileProxy.FileRev != null && m_fileProxy.Id == m_fileProxy.FileRev.MaxFileId)
				{
					return true;
				}

				return false;
			}
		}

		public bool IsTipReleasedOfCurrentRevision
		{
			get
			{
				if (m_fileProxy.FileRev != null && m_fileProxy.Id == m_fileProxy.FileRev.MaxConsumeFileId)
				{
					return true;
				}

				return false;
			}
		}

		public bool IsTipRevision
		{
			get
			{
				if (m_fileProxy.FileRev != null && m_fileProxy.FileRev.RevId == m_fileProxy.FileRev.MaxRevId)
				{
					return true;
				}

				return false;
			}
		}

		public bool HasReleasedVersion
		{
			get
			{
				// A MaxConsumeFileId of -1 means no released version, and
				// GetTipReleasedOfCurrentRevision tests the same value.
				if (m_fileProxy.FileRev != null && m_fileProxy.FileRev.MaxConsumeFileId != -1)
				{
					return true;
				}

				return false;
			}
		}

		public FileVersion GetTipVersionOfTipRevision()
		{
			FileVersion result = null;

			// Fetches the whole history of this file and returns the entry whose own flags mark it
			// as the tip version of the tip revision, or null when no entry does.
			List<FileVersion> fileVersions = DocServices.Instance.GetFilesByHistoryType(new long[] { m_fileProxy.Id }, FileHistoryTypeOptions.All);
			result = fileVersions.Find(fv => fv.RevisionInfo.IsTipVersionOfTipRevision);

			return result;
		}

		/// <summary> As GetTipVersionOfTipRevision, under the signed-in connection (the services already work on it). </summary>
		public FileVersion GetTipVersionOfTipRevision(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection)
		{
			return GetTipVersionOfTipRevision();
		}

		public FileVersion GetTipReleasedOfTipRevision()
		{
			FileVersion result = null;

			// Only consumable history is fetched, and a null or empty result gives null without
			// searching.
			List<FileVersion> releasedFileVersions = DocServices.Instance.GetFilesByHistoryType(new long[] { m_fileProxy.Id }, FileHistoryTypeOptions.AllRevisionConsumable);
			if (releasedFileVersions != null && releasedFileVersions.Count > 0)
			{
				result = releasedFileVersions.Find(fv => fv.RevisionInfo.IsTipReleasedOfTipRevision);
			}

			return result;
		}

		public FileVersion GetTipVersionOfCurrentRevision()
		{
			// Requires a revision record, since FileRev is read without a check. Returns null when
			// the service finds no version with that id.
			File latestProxy = DocServices.Instance.GetFileByVersionId(m_fileProxy.FileRev.MaxFileId);
			if (latestProxy == null)
				return null;

			return latestProxy.FileVersion;
		}

		public FileVersion GetTipReleasedOfCurrentRevision()
		{
			// Returns before any service call when there is no released version.
			if (m_fileProxy.FileRev.MaxConsumeFileId == -1)
			{
				return null;
			}

			File latestReleasedProxy = DocServices.Instance.GetFileByVersionId(m_fileProxy.FileRev.MaxConsumeFileId);
			if (latestReleasedProxy == null)
				return null;

			return latestReleasedProxy.FileVersion;
		}

		public FileVersion GetTipReleasedRevision()
		{
			List<FileVersion> releasedVersions = DocServices.Instance.GetFilesByHistoryType(new long[] { m_fileProxy.Id }, FileHistoryTypeOptions.AllRevisionConsumable);
			if (releasedVersions == null || releasedVersions.Count == 0)
			{
				return null;
			}

			// Sorts descending by revision Order, then by version number, and takes the first.
			// Example: (order 2, v3), (order 2, v5) and (order 1, v9) give order 2, v5.
			releasedVersions.Sort(new FileReversionAndVersionDescendingComparer());
			return releasedVersions[0];
		}

		//Determines the version id to operate on, depending on whether released versions are preferred
		public long GetTargetVersionId(bool releasedBiased)
		{
			// Examples with MaxFileId 45 and MaxConsumeFileId 42: releasedBiased gives 42 and
			// otherwise 45. A null revision (RevDefId 0) gives 45 either way, MaxConsumeFileId -1
			// gives 45, and a missing record gives -1.
			long latestVersionId = -1;

			if (m_fileProxy.FileRev != null)
			{
				if (!IsNullRevision)
				{
					// If the file is not null revision and has a released version and is operating in releaseBiase mode, 
					// it should returns its released version
					if (releasedBiased && HasReleasedVersion)
					{
						latestVersionId = m_fileProxy.FileRev.MaxConsumeFileId;
					}
					else
					{
						latestVersionId = m_fileProxy.FileRev.MaxFileId;
					}
				}
				else
				{
					latestVersionId = m_fileProxy.FileRev.MaxFileId;
				}
			}

			return latestVersionId;
		}

		//Used for reversion comparison:
		public float Order
		{
			get
			{
				if (m_fileProxy.FileRev != null)
				{
					return m_fileProxy.FileRev.Order;
				}
				return -1;
			}
		}

		public bool IsNullRevision
		{
			get
			{
				// A missing record counts as a null revision here, although every tip flag above
				// returns false for it.
				if (m_fileProxy.FileRev == null || m_fileProxy.FileRev.RevDefId == 0)
				{
					return true;
				}

				return false;
			}
		}
	}
}
