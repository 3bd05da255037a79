namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> One entry of a lifecycle transition's access list: a user or group and whether it may run the transition. </summary>
    public class LifecycleACE
    {
        public LifecycleACE(long groupUserId, string permission)
        {
            GroupUserId = groupUserId;
            Permission = permission;
        }

        public long GroupUserId { get; set; }

        /// <summary> "ALLOW" or "DENY" as stored; the transition editor shows it as display text. </summary>
        public string Permission { get; set; }

        public override bool Equals(object obj)
        {
            LifecycleACE other = obj as LifecycleACE;
            return other != null && other.GroupUserId == GroupUserId && other.Permission == Permission;
        }

        public override int GetHashCode()
        {
            return GroupUserId.GetHashCode() ^ (Permission ?? string.Empty).GetHashCode();
        }
    }
}
