using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System;
using System.Collections.Generic;


namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils
{
	/// <summary>
	/// Common file reference utility.
	/// </summary>
	public static class FileReferenceUtility
	{
		/// <summary>
		/// Converts FileReferenceIn objects to a set of FileReference objects.
		/// </summary>
		/// <param name="list"></param>
		/// <param name="updateSupport"></param>
		/// <returns></returns>
		public static IReadOnlyCollection<FileReference> CreateFileReferenceList( IEnumerable<FileReferenceIn> list,
			UpdateSupport updateSupport )
		{
			// A null input yields an empty collection, not null.
			var refs = new List<FileReference>();
			if( list != null )
			{
				foreach( var f in list )
				{
					// Each reference gets its path as both the path and the stored path, plus its
					// own new case-insensitive metadata dictionary.
					refs.Add( new FileReference( f.RefId, f.Path, f.Path,
						updateSupport, new Dictionary<string, string>( StringComparer.InvariantCultureIgnoreCase ) ) );
				}
			}

			return refs;
		}
	}
}
