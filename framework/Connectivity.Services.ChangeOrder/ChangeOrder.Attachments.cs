using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.Document;

namespace Connectivity.Services.ChangeOrder
{
    public partial class ChangeOrder
    {
        /// <summary> The versions of the files attached to the order, for the comment dialogs. </summary>
        public List<FileVersion> AttachedFileVerList(Connection connection)
        {
            if (AttachedFileVersionIds == null || AttachedFileVersionIds.Count == 0)
                return new List<FileVersion>();
            return DocServices.Instance.GetFileVersionsByIDs(connection, AttachedFileVersionIds.ToArray());
        }

        /// <summary> Takes the comments board of a form that added comments to this order. </summary>
        public void SetMsgBoard(MessageBoard messageBoard)
        {
            m_messageBoard = messageBoard;
        }
    }
}
