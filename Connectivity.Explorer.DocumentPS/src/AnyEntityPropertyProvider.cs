/*
 * Combines the given property providers under the IExplorerObject type, and grids built on it keep
 * their layout in a WhereUsedGridState.
 */
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.DocumentPS
{
	public class AnyEntityPropertyProvider : MultiPropertyProvider
	{
		public AnyEntityPropertyProvider(IList<PropertyProvider> providers) : base(typeof(IExplorerObject))
		{
			foreach (PropertyProvider provider in providers)
			{
				Providers.Add(provider);
			}
		}

		public override Type GetPersistentGridStateType(string context)
		{
			return typeof(WhereUsedGridState);
		}
	}
}
