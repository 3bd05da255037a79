using System.Collections.Generic;

namespace Connectivity.Services.Foundation
{
    /// <summary>One permission of an access control entry, allowed or denied.</summary>
    public class AccessPermission
    {
        public AccessPermission(long id, bool value)
        {
            Id = id;
            Value = value;
        }

        public long Id { get; set; }
        public bool Value { get; set; }
    }

    /// <summary>The permissions of one user or group.</summary>
    public class Ace
    {
        public long GroupUserId { get; set; }
        public List<AccessPermission> AccessPermissions { get; set; }
    }

    /// <summary>An access control list: its id and entries.</summary>
    public class Acl
    {
        public Acl(long id, List<Ace> aces)
        {
            Id = id;
            Aces = aces;
        }

        public long Id { get; set; }
        public List<Ace> Aces { get; set; }
    }

    /// <summary>How a changed access control list reaches the entities below.</summary>
    public enum PropagateType
    {
        None = 0,
        Replace = 1,
        Merge = 2,
    }
}
