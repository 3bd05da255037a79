using Autodesk.DataManagement.Addin.Framework.Currency;

namespace Autodesk.DataManagement.Addin.Framework.Services
{
	/// <summary>
	/// A DocId type that uses a simple string.
	/// </summary>
	public class StringDocumentId : IDocumentId
	{
		/// <summary>
		/// The id is stored as given; null or empty is accepted.
		/// </summary>
		public StringDocumentId( string id )
		{
			Id = id;
		}

		public string Id { get; private set; }
	}
}
