using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> Writes one piece of metadata of a local file. </summary>
    public partial class UpdateFileMetadata : RequestBase
    {
        private readonly Connection m_connection;
        private readonly PropertyUpdateMode m_mode;
        private readonly string m_localPath;
        private readonly object m_value;

        public UpdateFileMetadata(Connection connection, PropertyUpdateMode mode, string localPath, object value)
        {
            m_connection = connection;
            m_mode = mode;
            m_localPath = localPath;
            m_value = value;
        }

        public override void Execute(RequestContext context)
        {
            switch (m_mode)
            {
                case PropertyUpdateMode.UpdateLocalTime:
                    System.IO.File.SetLastWriteTime(m_localPath, (DateTime)m_value);
                    break;
                default:
                    // The part number is written into the design file by its CAD host, which is
                    // not installed on this machine.
                    throw new NotSupportedException("No CAD host is installed to write the part number of " + m_localPath + ".");
            }
            Result = new Connectivity.ContentSourceProperties.Currency.PropertyWriteResult(Connectivity.ContentSourceProperties.Currency.ResultEnum.SUCCESS);
        }
    }
}
