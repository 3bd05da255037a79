/*
 * Holds a version as Major, Minor and ServicePack numbers plus a display string, which start at -1
 * and null; Dispose releases nothing.
 */
using System;

namespace InventorFileReferenceManager
{
	public class SoftwareVersion : IDisposable
	{
		public int Major;
		public int Minor;
		public int ServicePack;
		public string DisplayVersion;

		public SoftwareVersion()
		{
			Major = -1;
			Minor = -1;
			ServicePack = -1;
			DisplayVersion = null;
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
