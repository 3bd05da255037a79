/*
 * Sorts file versions newest first: a higher revision Order comes before a lower one, and within
 * the same Order a higher VersionNumber comes first.
 */
using System;
using System.Collections.Generic;

namespace Connectivity.Services.Document
{
	public class FileReversionAndVersionDescendingComparer : System.Collections.Generic.IComparer<FileVersion>
	{
		#region IComparer<FileVersion> Members

		public int Compare(FileVersion x, FileVersion y)
		{
			if (y.RevisionInfo.Order != x.RevisionInfo.Order)
			{
				return y.RevisionInfo.Order.CompareTo(x.RevisionInfo.Order);
			}
			else
			{
				return y.VersionNumber.CompareTo(x.VersionNumber);
			}
		}
		#endregion
	}
}
