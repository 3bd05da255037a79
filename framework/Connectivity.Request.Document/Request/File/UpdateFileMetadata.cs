/*
 * Writes one piece of a local file's metadata straight to disk, without calling the vault. Execute
 * switches on the stored mode: UpdateLocalTime sets the file's last-write time, and any other mode
 * writes the value as the part number through the property-set wrapper. Result is set to success
 * only after the switch, so a throw leaves it null.
 */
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
        /// <summary>
        /// The property set that the part number is written into; below it is paired with property
        /// id "5".
        /// </summary>
        private const string DesignTrackingSetId = "{32853F0F-3444-11D1-9E93-0060B03C1CA6}";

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
                    // The value must be a DateTime, or the cast throws InvalidCastException.
                    System.IO.File.SetLastWriteTime(m_localPath, (DateTime)m_value);
                    break;
                default:
                    // The part number is the design tracking set's property 5, written in place (a
                    // read-only local copy stays read-only).
                    System.IO.FileAttributes attributes = System.IO.File.GetAttributes(m_localPath);
                    // Only the read-only flag is cleared, so that the file can be opened for
                    // writing; the saved attributes are restored afterwards.
                    System.IO.File.SetAttributes(m_localPath, attributes & ~System.IO.FileAttributes.ReadOnly);
                    FBPWrapper.PropertyMgr properties = new FBPWrapper.PropertyMgr();
                    bool opened = properties.OpenFile(m_localPath, true) == FBPWrapper.OpenFileResult.OpenFileResult_Successful;
                    if (opened)
                        properties.WriteBack(new global::Common.ManagedUtils.PropertyUtil.FilePropertyData(DesignTrackingSetId, "5", "Part Number",
                            JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.DataTypeEnum.String, m_value), false);
                    // The wrapper is closed and the original attributes are restored before the
                    // code decides whether to throw, so a file that could not be opened still gets
                    // its read-only flag back.
                    properties.Close();
                    System.IO.File.SetAttributes(m_localPath, attributes);
                    if (!opened)
                        throw new System.IO.IOException("The part number of " + m_localPath + " cannot be written.");
                    break;
            }
            Result = new Connectivity.ContentSourceProperties.Currency.PropertyWriteResult(Connectivity.ContentSourceProperties.Currency.ResultEnum.SUCCESS);
        }
    }
}
