/*
 * Plain data holder that pairs a file version with its version number, its related item revision,
 * and pinned and cloaked flags.
 */
using Connectivity.Services.Document;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class FileAssociateOfCO
	{
		private bool m_pinned = false;
		private bool m_fileCloaked;
		private FileVersion m_file;
		private ItemRevision m_itemRev;
		/// <summary>
		/// Stays 1 when the parameterless constructor is used.
		/// </summary>
		private long m_fileVersionNumber = 1;

		public FileAssociateOfCO()
		{

		}

		public FileAssociateOfCO(FileVersion fv, long versionNumber, ItemRevision itemRev, bool pinned, bool fileCloaked)
		{
			this.m_file = fv;
			this.m_fileVersionNumber = versionNumber;
			this.m_itemRev = itemRev;
			this.m_pinned = pinned;
			this.m_fileCloaked = fileCloaked;
		}
		public long VersionNumber
		{
			get { return m_fileVersionNumber; }
			set { m_fileVersionNumber = value; }
		}
		public bool IsPinned
		{
			get { return m_pinned; }
			set { m_pinned = value; }
		}
		/// <summary>
		/// Read-only, and set only by the full constructor; otherwise it stays false.
		/// </summary>
		public bool FileCloaked
		{
			get { return m_fileCloaked; }
		}
        
		public FileVersion FileVer
		{
			get { return m_file; }
			set { m_file = value; }
		}

		public ItemRevision ItemRev
		{
			get { return m_itemRev; }
			set { m_itemRev = value; }
		}
	}
}
