// Stand-in for the licence entitlement service the Basic edition asks before sign-in. No licence
// service runs here, so the check always refuses (the licence check stays in force).
using System;

namespace Connectivity.Common.Vault
{
    public class EntitlementUtil
    {
        public enum EntitlementStatus
        {
            SUCCESS,
            FAILED,
            SHUTDOWN,
        }

        private readonly IntPtr m_owner;

        /// <param name="owner"> The window that owns any warning the check shows. </param>
        public EntitlementUtil(IntPtr owner)
        {
            m_owner = owner;
        }

        /// <summary> Asks the entitlement service; with no service to ask, the entitlement fails. </summary>
        public EntitlementStatus CheckFeatureEntitlement()
        {
            return EntitlementStatus.FAILED;
        }

        /// <summary> Whether the bundled 3ds Max installation is present; there is none here. </summary>
        public bool Is3DSMAXInstalled()
        {
            return false;
        }
    }
}
