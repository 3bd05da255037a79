/*
 * Change order row shown in the context of a file, carrying the file version that links to it.
 */
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Requests;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class FileLinkedChangeOrder : ChangeOrderExplorerObject
	{
		public FileLinkedChangeOrder(FileVersion fv, ChangeOrder linkedCO) : base(linkedCO)
		{
			this.FileVersion = fv;
		}

		/// <summary>
		/// Set only by the constructor; FileLinkedChangeOrderPropertyProvider reads it to fetch the
		/// file's Revision and State(Ver) values for this row.
		/// </summary>
		public FileVersion FileVersion { get; private set; }
	}
}
