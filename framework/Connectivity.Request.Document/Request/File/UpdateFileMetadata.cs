using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> Which of a local file's metadata an <see cref="UpdateFileMetadata"/> request writes. </summary>
    public enum PropertyUpdateMode
    {
        /// <summary> The part number stored in the design file (the value is the new number). </summary>
        ChangePartNumber,
        /// <summary> The file's modification time on disk (the value is the time). </summary>
        UpdateLocalTime
    }

    /// <summary> Writes one piece of metadata of a local file. </summary>
    public class UpdateFileMetadata : RequestBase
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
        }
    }
}
