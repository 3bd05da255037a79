/*
 * Represents one object the user asked to plot, plus the plotable files derived from it. The
 * constructor captures the object, its identity and its factory type name. SetTargetFiles then
 * asks the object for its target file versions and expands each one into referenced plot files. It
 * sorts these into PlotFile targets or a cloaked list, and the cloaked list is turned into
 * restriction reasons. Identity, factory type, targets and settings go to XML; the live object,
 * cloaked files and restrictions do not.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Connectivity.Common.BatchPlot;
using Connectivity.Services.Document;

using CFILE = Connectivity.Explorer.BatchPlot.PlotFile;
using System.IO;

namespace Connectivity.Explorer.BatchPlot
{
	public class PlotSource
	{
		private IPlotable m_source;
		
		private PlotableObjectIdentity m_identity;
		private string m_factoryType = string.Empty;

		private List<PlotFile> m_targets = new List<PlotFile>();
		TargetObjectSettings m_targetSettings = new TargetObjectSettings();
		PlotableObjectSettings m_settings = new PlotableObjectSettings();

		private List<FileVersion> m_cloakedFiles = new List<FileVersion>();
		private List<Connectivity.Explorer.Framework.RestrictionsDialog.IRestrictionReasonPair> m_restrictions = new List<Connectivity.Explorer.Framework.RestrictionsDialog.IRestrictionReasonPair>();

		/// <summary>
		/// -1 means not yet counted, so the getter falls back to Targets.Count;
		/// PlotFile.ApplicablePagesCount raises or lowers it as files gain or lose pages.
		/// </summary>
		private int m_applicableTargersCount = -1;

		private bool m_valid = true; 

		public PlotSource()
		{
		}

		public PlotSource(IPlotable source)
		{
			// A null source leaves every field at its default, so Source stays null and
			// SetTargetFiles later returns without doing anything.
			if(source == null) return;

			m_source = source;
			if(source.FactoryType != null)
			{
				// The type is kept as an assembly-qualified name string so it can be written to
				// XML.
				m_factoryType = source.FactoryType.AssemblyQualifiedName;
			}

			m_identity = source.PlotIdentity;
		}

		[XmlIgnore]
		public IPlotable Source
		{
			get{ return m_source; }
			set{ m_source = value; }
		}

        public bool IsItemAssociation 
        { 
            get; 
            set; 
        }
		
		public string FactoryType
		{
			get{ return m_factoryType; }
			set{ m_factoryType = value; }
		}

		public PlotableObjectIdentity Identity
		{
			get{ return m_identity; }
			set{ m_identity = value; }
		}
		
		[XmlArray]
		[XmlArrayItem("PlotFile", typeof(PlotFile))]
		public List<PlotFile> Targets
		{
			get{ return m_targets; }
			set { m_targets = value; }
		}

		public int ApplicableTargetCount
		{
			get
			{
				if(m_applicableTargersCount == -1)
				{
					m_applicableTargersCount = this.Targets.Count;
				}

				return m_applicableTargersCount;
			}

			set{ m_applicableTargersCount = value; }
		}

		[XmlIgnore]
		public bool Valid
		{
			get{ return m_valid; }
			set{ m_valid = value; }
		}
		
		public TargetObjectSettings TagertSettings
		{
			get { return m_targetSettings; }
			set { m_targetSettings = value; }
		}

		public PlotableObjectSettings Settings
		{
			get{ return m_settings; }
			set{ m_settings = value; }
		}

		[XmlIgnore]
		public List<Connectivity.Explorer.Framework.RestrictionsDialog.IRestrictionReasonPair> Restrictions
		{
			get{ return m_restrictions; }
			set{ m_restrictions = value; }
		}

		[XmlIgnore]
		public List<FileVersion> CloarkedFiles
		{
			get{ return m_cloakedFiles; }
			set{ m_cloakedFiles = value; }
		}

		public void SetTargetFiles(bool force)
		{
			if(force)
			{
				m_targets.Clear();
			}

			// Without force, an already filled target list is kept, so repeated calls do not query
			// the source again.
			if(m_source == null || m_targets.Count > 0) return;

			
			List<FileVersion> coreFiles = m_source.GetTargetFileVersions(m_targetSettings);
			if(coreFiles == null || coreFiles.Count == 0) return;

			foreach(FileVersion file in coreFiles)
			{
				#region UNC cloaked files
				// if the core file is cloaked, store it in the cloaked files list
				if( file.File.Cloaked )
				{
					if(!m_cloakedFiles.Contains(file))
					{
						m_cloakedFiles.Add( file );
					}
				}
				// if the core file isn't cloaked, check if any referenced files are cloaked. 
				else
				{
					// Each entry is treated as a plot file (the key) together with the files it
					// references (the value).
					Dictionary<FileVersion, List<FileVersion>> refFileVersions = FileVersionUtil.GetReferencedFiles(new List<FileVersion>{file}, false, m_targetSettings.SourceSettings);
					foreach ( KeyValuePair<FileVersion, List<FileVersion>> refFileVersion in refFileVersions )
					{
						List<FileVersion> downloadFiles = null;
						// For DWF and DWFX the download list holds only the file itself; the
						// extension is lowered first, so the comparison ignores case.
						if ( Path.GetExtension(refFileVersion.Key.Name).ToLower().CompareTo(".dwf") == 0 || Path.GetExtension(refFileVersion.Key.Name).ToLower().CompareTo(".dwfx") == 0  )
						{
							downloadFiles = new List<FileVersion>();
							downloadFiles.Add( refFileVersion.Key);
						}
						else if ( Path.GetExtension(refFileVersion.Key.Name).ToLower().CompareTo(".idw") == 0 )
						{
							// For an IDW the list is the first IPJ among its references, if any,
							// followed by the IDW itself. For example, A.idw referencing proj.ipj
							// and part.ipt gives proj.ipj then A.idw.
							downloadFiles = new List<FileVersion>();
							foreach ( FileVersion childFileVersion in refFileVersion.Value )
							{
								if ( Path.GetExtension(childFileVersion.Name).ToLower().CompareTo(".ipj") == 0 )
								{
									downloadFiles.Add(childFileVersion);
									break;
								}
							}
							downloadFiles.Add(refFileVersion.Key);
						}
						else
						{
							// Any other file type uses its full reference list as the download
							// list.
							downloadFiles = refFileVersion.Value;
						}

						FileVersion plotFile = refFileVersion.Key;

						// if the plot file is cloaked, store it in the cloaked files list
						if( plotFile.File.Cloaked )
						{
							if(!this.m_cloakedFiles.Contains(plotFile))
							{
								this.m_cloakedFiles.Add(plotFile);
							}
						}
						else
						{
							// if the plot file isn't cloaked, check for any dependencies or children (e.g. ipj for idw) that are cloaked.
							bool containsCloakedFiles = false;
							// A single cloaked dependency is enough to withhold the whole plot
							// file.
							foreach(FileVersion dfile in downloadFiles)
							{
								if( dfile.File.Cloaked )
								{
									containsCloakedFiles = true;
									break;
								}
							}
							// if so, store the plot file in the cloaked files list
							if( containsCloakedFiles )
							{
								if(!this.m_cloakedFiles.Contains(plotFile))
								{
									this.m_cloakedFiles.Add( plotFile );
								}
							}
							// if not, create a PlotFile to be printed.
							else
							{
								// Each PlotFile gets this source as its owner so that changes to
								// its page count can update ApplicableTargetCount.
								PlotFile tf = new PlotFile(plotFile, downloadFiles, this);
								m_targets.Add(tf);
							}
						}
					}
				}
				#endregion  
			}
			// Every file in the cloaked list gets an access-denied restriction entry named after
			// that file.
			if(this.m_cloakedFiles.Count > 0)
			{
				string mm = string.Empty;
				string reason = Connectivity.Explorer.BatchPlot.Properties.Resources.RestrictionForRelatedFileAccessDenied;
				foreach(FileVersion cloakedFile in this.m_cloakedFiles)
				{
					mm = cloakedFile.Name;
					m_restrictions.Add(new Connectivity.Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(mm, reason));
				}
			}

		}

	}
}
