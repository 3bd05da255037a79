/*
 * Holds a plot list that can be saved to and loaded from XML under the PlotList root, with its
 * sources, pages and the vault name it was saved from. Editing operations set a dirty flag, and
 * Save clears that flag once the file is written. Removed and excluded pages are tracked in a
 * separate disabled list. A temporary directory for the job is created on demand and deleted by
 * Clean.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.BatchPlot
{
	[XmlRoot("PlotList")]
	public class VaultPrintJob : PrintJob, ICloneable
	{
		private const string VIRTUAL_ROOT_NAME = "$";

		private bool m_dirty = false;
		private string m_tempDir = string.Empty;
		private string m_savedPath = string.Empty;
		private string m_vaultName = string.Empty;

		private List<Page> m_removedPages = new List<Page>();

		private List<PlotSource> m_sources = new List<PlotSource>();

		//constructor
		public VaultPrintJob() : base() {}


		public VaultPrintJob(string name) : base(name) {}


		#region properties

		[XmlElement]
		public string VaultName
		{
			get{ return m_vaultName; }
			set{ m_vaultName = value; }
		}

		
		[XmlArray]
		[XmlArrayItem("Page", typeof(VaultPage))]
		public override List<Page> Pages
		{
			get{ return base.Pages; }
			set{ m_pages = value; }
		}


		[XmlIgnore]
		public List<Page> DisabledPages
		{
			get{ return m_removedPages;}
			set{ m_removedPages = value; }
		}


		public List<PlotSource> Sources
		{
			get{ return m_sources; }
			set{ m_sources = value; }
		}


		[XmlIgnore]
		public string TemporaryDirectory
		{
			get
			{
				// The directory name comes from a new GUID on first access and is then reused for
				// the life of the job, including by Clean.
				if(string.IsNullOrEmpty(m_tempDir))
				{
					m_tempDir = GetTemporaryDir();
				}

				return m_tempDir;
			}
		}


		[XmlIgnore]
		public string SavedPath
		{
			get{ return m_savedPath; }
		}


		[XmlIgnore]
		public bool Dirty
		{
			get{ return m_dirty; }
			internal set{ m_dirty = value; }
		}

	
		#endregion

	
		#region public methods

		public void Save(string filePath)
		{
			// The vault name is taken from the current connection at save time, so it is written
			// into the file.
			m_vaultName = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.Vault;
			// Serialize reports its own errors and does not rethrow, so the path and the clean
			// state below are recorded only when writing succeeded.
			if (!Serialize(filePath, this)) return;
			m_savedPath = filePath;
			m_dirty = false;
		}


		public static VaultPrintJob Load(string filePath)
		{
			// Deserialize throws when the file is missing or cannot be read as a plot list, so
			// callers see an exception in those cases rather than null.
			VaultPrintJob job = VaultPrintJob.Deserialize(filePath);
			if(job != null)
			{
				job.m_savedPath = filePath;
			}

			return job;
		}


		public void Remove(List<PlotSource> sources)
		{
			if(sources == null || sources.Count == 0) return;

			foreach(PlotSource src in sources)
			{
				// Pages are collected from every target of the source before the source is
				// dropped, so they still go through the page Remove below and land in the disabled
				// list.
				List<Page> removedPages = new List<Page>();

				foreach(PlotFile pf in src.Targets)
				{
					foreach(Page p in pf.Pages)
					{
						removedPages.Add(p);
					}
				}

				m_sources.Remove(src);
				Remove(removedPages);
			}
		}


		public override void Remove(List<Page> pages)
		{
			if(pages == null || pages.Count == 0) return;
			
			m_removedPages.AddRange(pages);

			base.Remove(pages);

			this.m_dirty = true; 
		}
		
		
		public override void MoveUp(int[] selectedRows)
		{
			base.MoveUp(selectedRows);
			this.m_dirty = true;
		}

		
		public override void MoveDown(int[] selectedRows)
		{
			base.MoveDown(selectedRows);
			this.m_dirty = true;
		}


		public override void Rename(string newPrintJobName)
		{
			// Renaming to the same name is ignored and does not mark the job dirty.
			if(this.m_name != newPrintJobName)
			{
				base.Rename(newPrintJobName);
				this.m_dirty = true;
			}
		}


		private void DeleteDirectory(string targetDir)
		{
			string[] files = Directory.GetFiles(targetDir);
			string[] dirs = Directory.GetDirectories(targetDir);
	
			foreach(string file in files)
			{
				// remove read only attribute
				File.SetAttributes(file, FileAttributes.Normal);

				File.Delete(file);
			}

			foreach(string dir in dirs)
			{
				this.DeleteDirectory(dir);
			}

			// Directory.Delete is non-recursive here, so it succeeds only after the files and
			// subdirectories above are gone.
			Directory.Delete(targetDir, false);
		}
				

		public override void Clean()
		{
			try
			{
				// Any failure in the base cleanup or in deleting the directory is swallowed, so
				// Clean does not throw to its caller.
				base.Clean();

				if(Directory.Exists(this.TemporaryDirectory))
				{
					this.DeleteDirectory(this.TemporaryDirectory);
				}
			}
			catch(Exception)
			{
				// clean up failed
			}
		}


		public void SetDirty()
		{
			this.m_dirty = true;
		}


		public void Exclude(List<VaultPage> pages)
		{
			if(pages != null && pages.Count > 0)
			{
				bool excluded = false;
				foreach(VaultPage p in pages)
				{
					// Pages that are already excluded are skipped, and the job becomes dirty only
					// if at least one page changed.
					if(!p.Excluded)
					{
						p.Excluded = true;
						this.m_removedPages.Add(p);
						excluded = true;
					}
				}

				if(excluded)
				{
					this.m_dirty = true;
				}
			}
		}


		public void Include(List<VaultPage> pages)
		{
			if(pages != null && pages.Count > 0)
			{
				bool included = false;
				foreach(VaultPage p in pages)
				{
					if(p.Excluded)
					{
						p.Excluded = false;
						this.m_removedPages.Remove(p);
						included = true;
					}
				}

				if(included)
				{
					this.m_dirty = true;
				}
			}
		}
		#endregion

		#region private methods

		private string GetTemporaryDir()
		{
			return Connectivity.Common.FileSystemRequest.GetTemporaryDirectory(Guid.NewGuid().ToString()).FullName;
		}


		private static VaultPrintJob Deserialize(string filePath)
		{
			VaultPrintJob job = null;

			if (System.IO.File.Exists(filePath) == false)
				throw new Exception(string.Format(Properties.Resources.PlotListLoadingError, filePath, Properties.Resources.SpecifiedFileNotExist));

			using (System.IO.Stream fs = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(VaultPrintJob));
					job = serializer.Deserialize(fs) as VaultPrintJob;
				}
				catch
				{
					// Any serializer failure is replaced by a generic invalid-file error.
					throw new Exception(Properties.Resources.InvalidPlotListFile);
				}
			}

			return job;
		}


		private bool Serialize(string filePath, VaultPrintJob job)
		{
			try
			{
				using (System.IO.Stream fs = File.Create(filePath))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(VaultPrintJob));
					serializer.Serialize(fs, job);
				}
				return true;
			}
			catch(Exception e)
			{
				// Errors are shown to the user here and reported as false instead of being thrown.
				Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError( e, null );
				return false;
			}
		}
		#endregion

		#region ICloneable
		/// <summary>
		/// Copies the job by writing it to clone.xml in a new temporary directory and reading it
		/// back, so only XML-serialized members carry over. Ignored members such as the disabled
		/// pages, saved path and dirty flag start fresh. On failure the error is shown and null is
		/// returned.
		/// </summary>
		public object Clone()
		{
			VaultPrintJob ret = null;
			try
			{
				string tmpDir = GetTemporaryDir();
				Directory.CreateDirectory(tmpDir);

				string tmpFile = tmpDir + "\\clone.xml";
				Serialize(tmpFile, this);

				ret = Deserialize(tmpFile);

				File.Delete(tmpFile);
			}
			catch (Exception e)
			{
				Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError( e, null );
			}

			return ret;
		}
		#endregion
	}
}
