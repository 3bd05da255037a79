/*
 * Wraps server results for purging file versions. Restriction exposes a purge restriction's fields
 * and turns its numeric code into display text. Status reports whether one file was purged. Each
 * property reads the stored server object on demand, apart from the three extra restriction
 * strings. Callers fill those in through setters, and RestrictionText appends them to the resource
 * text.
 */
using Connectivity.Proxies.Document;
using Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{
	public class Purge
	{
		#region Inner Types

		public class Restriction
		{
			public Restriction(FileDelRestricEx serverObject)
			{
				m_filePurgeRestricProxy = serverObject;
			}

			#region Properties
			public string Param
			{
				get { return m_filePurgeRestricProxy.Param; }
			}

			public string Param2
			{
				get { return m_filePurgeRestricProxy.Param2; }
			}

			public long FileMasterId
			{
				get { return m_filePurgeRestricProxy.MasterId; }
			}

			public long FileVersionId
			{
				get { return m_filePurgeRestricProxy.FileId; }
			}

			public int FileVersionNumber
			{
				get { return m_filePurgeRestricProxy.VerNum; }
			}

			public int Code
			{
				get { return m_filePurgeRestricProxy.Code; }
			}

			public string RestrictionText
			{
				get
				{
					// Code 7 yields an empty string. Any code not listed, such as 2 or 6, falls
					// through to the unknown text. For codes 1, 3, 4 and 5, the appended part
					// comes from the matching setter: dependent files for 1, links for 3 and 4,
					// and labels for 5.
					switch (Code)
					{
						case 1:
							return ResourceUtil.GetString("purgeRestrictionParentDependency") + this.m_restrictionDependentFiles;
						case 3:
							return ResourceUtil.GetString("purgeRestrictionItemsLinked") + this.m_restrictionLinks;
						case 4:
							return ResourceUtil.GetString("purgeRestrictionItemsAttached") + this.m_restrictionLinks;
						case 5:
							return ResourceUtil.GetString("purgeRestrictionFileLabeled") + this.m_restrictionLabel;
						case 7:
							return string.Empty;
						case 8:
							return ResourceUtil.GetString("purgeRestrictionLatestVersion");
						case 9:
							return ResourceUtil.GetString("purgeRestrictionRevisionSetting");
						case 10:
							return ResourceUtil.GetString("purgeRestrictionNullRevision");
					}
					return ResourceUtil.GetString("purgeRestrictionUnknown");
				}
			}

			public string RestrictionLinks
			{
				get { return this.m_restrictionLinks; }
				set { this.m_restrictionLinks = value; }
			}

			public string RestrictionDependentFiles
			{
				get { return this.m_restrictionDependentFiles; }
				set { this.m_restrictionDependentFiles = value; }
			}

			public string RestrictionLabels
			{
				get { return this.m_restrictionLabel; }
				set { this.m_restrictionLabel = value; }
			}

			#endregion;

			private FileDelRestricEx m_filePurgeRestricProxy;
			/// <summary>
			/// These start empty, so RestrictionText shows only the resource text until a caller
			/// sets them.
			/// </summary>
			private string m_restrictionDependentFiles = string.Empty;
			private string m_restrictionLabel = string.Empty;
			private string m_restrictionLinks = string.Empty;
		}

		public class Status
		{
			public Status(FileDelStatus serverState)
			{
				m_serverState = serverState;
			}

			#region Properties
			public File File
			{
				get
				{
					// The File wrapper is built on first access, and the same instance is returned
					// afterward.
					if (m_file == null)
					{
						m_file = new File(m_serverState.File);
					}

					return m_file;
				}
			}

			public bool SuccessfullyPurged
			{
				// Only server code 1 counts as success. Any other code reads as false.
				get { return m_serverState.Code == 1; }
			}

			#endregion;

			private File m_file;

			private FileDelStatus m_serverState;
		}

		#endregion;
	}
}
