using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Proxies.Document
{
	/// <summary>
	/// The design-representation attachments the job handlers add to and remove from a source
	/// file version, called under the job's connection.
	/// </summary>
	public partial class DocumentServiceMethods
	{
		private static readonly DocumentServiceMethods s_instance = new DocumentServiceMethods();

		public static DocumentServiceMethods Instance
		{
			get { return s_instance; }
		}

		public void AddDesignRepresentationFileAttachment(Connection Connection, long parentVersionId, FileAssocParam fileAssocParam)
		{
			Connection.WebServiceManager.DocumentService.AddDesignRepresentationFileAttachment(parentVersionId, fileAssocParam);
		}

		public void RemoveDesignRepresentationFileAttachment(Connection Connection, long parentVersionId, long fileId)
		{
			Connection.WebServiceManager.DocumentService.RemoveDesignRepresentationFileAttachment(parentVersionId, fileId);
		}
	}
}
