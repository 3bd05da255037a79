using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;
using VdfIEntity = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity;
using FileIteration = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration;

namespace Connectivity.Services.Document
{
	/// <summary>
	/// The members later callers use: a version is an entity whose properties the requests read,
	/// with its entity master id and the client framework's entity of this version.
	/// </summary>
	public partial class FileVersion : Connectivity.Request.Foundation.Currency.IEntity
	{
		public long EntityMasterId
		{
			get { return MasterId; }
		}

		/// <summary> This version as the client framework's file iteration, read through the connection. </summary>
		public VdfIEntity ConvertToVdfIEntity(Connection Connection)
		{
			return new FileIteration(Connection, Connection.WebServiceManager.DocumentService.GetFileById(VersionId));
		}

		/// <summary> A link's reference id, whether its path changed, and the child's expected path. </summary>
		public partial class Dependency
		{
			public Dependency(FileVersion parent, FileVersion child, bool manualAdd, string linkType, string refId, bool pathChanged, string childPath)
				: this(parent, child, manualAdd, linkType)
			{
				RefId = refId;
				PathChanged = pathChanged;
				ChildPath = childPath;
			}

			public string RefId { get; set; }

			public bool PathChanged { get; set; }

			public string ChildPath { get; set; }
		}
	}
}
