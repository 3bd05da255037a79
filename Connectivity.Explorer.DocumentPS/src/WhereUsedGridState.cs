/*
 * Grid layout for where-used lists: a reset restores the base defaults, replaces the columns with
 * six fixed ones, then applies default column properties.
 */
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS
{
	public class WhereUsedGridState : BaseGridState
	{
		#region Methods

		public override void Reset()
		{
			base.Reset();
			Columns.Clear();
			Columns.Add("Name");
			Columns.Add("Revision");
			Columns.Add("State(Ver)");
			Columns.Add("CreateUserName");
			Columns.Add("CheckInDate");
			Columns.Add("Comment");
			SetDefaultColumnProperties();
		}

		#endregion Methods
	}
}
