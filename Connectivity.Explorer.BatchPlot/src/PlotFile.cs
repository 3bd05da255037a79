/*
 * Represents one file version chosen for plotting, together with the files to download alongside
 * it, its pages, and a back reference to the PlotSource that produced it. Only the version and
 * master ids and the pages list are written to XML; the version object, download list and source
 * link are marked to be ignored and are not restored from XML. The applicable page count feeds the
 * source's applicable target count, and Revisions builds the revision text shown for the file.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Connectivity.Common.BatchPlot;
using Connectivity.Services.Document;



namespace Connectivity.Explorer.BatchPlot
{
	public class PlotFile
	{
		private FileVersion m_plotFile;
		private long m_versionId;
		private long m_masterId;

		private PlotSource m_plotSource;
		
		private List<FileVersion> m_downloadFiles = new List<FileVersion>();

		private List<VaultPage> m_pages = new List<VaultPage>();
		private List<VaultPage> m_referredPages = new List<VaultPage>();

		/// <summary>
		/// -1 means not yet computed; the getter then takes the current page count.
		/// </summary>
		private int m_applicablePagesCount = -1;
		private bool m_discoverPages = true;

		public PlotFile():base()
		{
		}
		

		public PlotFile( FileVersion plotFile, List<FileVersion> downloadFiles, PlotSource source ) : this()
		{
			m_plotFile = plotFile;
			m_versionId = plotFile.VersionId;
			m_masterId = plotFile.MasterId;
			
			m_downloadFiles = downloadFiles;
			m_plotSource = source;
		}

		[XmlIgnore]
		public FileVersion FileVersion
		{
			get
			{	
				return m_plotFile;
			}
		}

		public long VersionId
		{
			get{ return m_versionId; }
			set{ m_versionId = value; }
		}

		public long MasterId
		{
			get{ return m_masterId; }
			set{ m_masterId = value; }
		}

		[XmlIgnore]
		public bool DiscoverPages
		{
			get{ return m_discoverPages; }
			set{ m_discoverPages = value; }
		}

		[XmlArray]
		[XmlArrayItem("Page", typeof(VaultPage))]
		public List<VaultPage> Pages
		{
			get{ return m_pages; }
			set{ m_pages = value; }
		}
		
		[XmlIgnore]
		public List<VaultPage> ReferredPages
		{
			get{ return m_referredPages; }
		}

		public int ApplicablePagesCount
		{
			get
			{
				if(m_applicablePagesCount == -1)
				{
					m_applicablePagesCount = m_pages.Count;
				}
				
				return m_applicablePagesCount;
			}
			set
			{
				// Only a change between zero and a positive count touches the source's tally:
				// going from 0 to 3 adds one applicable target, going from 2 to 0 removes one, and
				// 2 to 5 leaves it alone.
				if(m_applicablePagesCount == 0 && value > 0)
				{				
					m_plotSource.ApplicableTargetCount += 1;
				}
				else if(m_applicablePagesCount > 0 && value == 0)
				{
					m_plotSource.ApplicableTargetCount -= 1;
				}

				m_applicablePagesCount = value;

			}
			
		}

		[XmlIgnore]
		public List<FileVersion> DownloadFiles
		{
			get{ return m_downloadFiles; }
		}


		[XmlIgnore]
		public string Revisions
		{
			get
			{
				string ret = string.Empty;
				string txt = string.Empty;
				if (m_plotSource.IsItemAssociation)
					return string.Empty;

				// Check for LATEST related files
				if (this.m_plotSource.TagertSettings.SourceSettings.Latest)
				{
					ret = Properties.Resources.RevisionsForLatest;
				}
				else if (m_plotFile.File.RevisionInfo.IsNullRevision && m_plotFile.File.RevisionInfo.IsTipRevision)
				{
					// A null revision that is also the tip shows no label, while a null revision
					// that is not the tip shows the generic null-revision name.
					ret = string.Empty;
				}
				else if (m_plotFile.File.RevisionInfo.IsNullRevision)
				{
					ret = Autodesk.DataManagement.Client.Framework.Vault.Resource.NullRevisionDisplayName;
				}
				else
				{
					ret = m_plotFile.File.RevisionInfo.RevisionLabel;
				}

				if (((Connectivity.Request.Foundation.Currency.ILifecycleInfo)m_plotFile.File.LifecycleInfo).IsConsumable)
				{
					txt = Properties.Resources.RevisionsForReleasedBiased;
				}
				else
				{
					txt = Properties.Resources.RevisionsForNonReleasedBiased;
				}

				// The version number is included only when this version is neither the tip version
				// nor the tip released version of its revision; otherwise the shorter format
				// without it is used.
				if (m_plotFile.RevisionInfo.IsTipVersionOfCurrentRevision == false &&
					m_plotFile.RevisionInfo.IsTipReleasedOfCurrentRevision == false)
				{
					return string.Format(Properties.Resources.RevisionsVersionFormat, ret, m_plotFile.VersionNumber, txt).Trim();
				}
				else
				{
					return string.Format(Properties.Resources.RevisionsFormat, ret, txt).Trim();
				}
			}
		}


		[XmlIgnore]
		public PlotSource PlotSource
		{
			get{ return m_plotSource; }
			set{ m_plotSource = value; }
		}

	}
}
