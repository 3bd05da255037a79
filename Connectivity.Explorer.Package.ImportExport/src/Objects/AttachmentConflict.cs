/*
 * Exposes the IsSame flag of one server attachment conflict as a read-write property. Several
 * wrappers can sit over the same server object, and a change made through any of them is seen by
 * all.
 */
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Package.ImportExport.Forms;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Explorer.Framework;
namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    public class AttachmentConflict
    {
        private AttmtConflict m_attmtConflictServerState;
        /// <summary>
        /// Thin wrapper; IsAttachmentSame writes through to the server conflict object.
        /// </summary>
        public AttachmentConflict(AttmtConflict serverState)
        {
            m_attmtConflictServerState = serverState;
        }

        public bool IsAttachmentSame
        {
            get { return m_attmtConflictServerState.IsSame; }
            set { m_attmtConflictServerState.IsSame = value; }
        }
    }
}
