/*
 * Supplies a where-used property provider that combines a caller-given list of property providers
 * over IExplorerObject. It ties every grid it serves to one grid-state type, whose reset restores
 * a fixed six-column layout.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document.Objects;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault;

namespace Connectivity.Explorer.DocumentPS
{
    public class CustomEntityWhereUsedAnyEntityPropertyProvider : MultiPropertyProvider
    {
        public CustomEntityWhereUsedAnyEntityPropertyProvider(System.Collections.Generic.IList<Connectivity.Explorer.Framework.PropertyProvider> providers) : base(typeof(IExplorerObject))
        {
			// Providers are appended in list order; an empty list leaves the composite with no
			// child providers.
			foreach(PropertyProvider prov in providers)
			{
				this.Providers.Add(prov);
			}
        }

        /// <summary>
        /// The same grid-state type is returned whatever the context string is.
        /// </summary>
        public override Type GetPersistentGridStateType(string context)
        {
            return typeof(CustomEntityWhereUsedGridState);
        }

    }

	public class CustomEntityWhereUsedGridState : Connectivity.Explorer.Document.BaseGridState
	{
		public CustomEntityWhereUsedGridState() : base()
		{
		}

		public override void Reset()
		{
			base.Reset ();
			// Clearing the columns after base.Reset replaces whatever columns the base layout set
			// with exactly these six, in this order.
			this.Columns.Clear();
			this.Columns.Add("Name");
			this.Columns.Add("Revision");
			this.Columns.Add("State(Ver)");
			this.Columns.Add("CreateUserName");
			this.Columns.Add("CheckInDate");
			this.Columns.Add("Comment");
        	base.SetDefaultColumnProperties();
		}
	}
}
