using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> One permission of an access-control entry: the permission id and whether it is granted. </summary>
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

    /// <summary> An access-control entry: a user or group and its permissions. </summary>
    public class Ace
    {
        public Ace()
        {
            AccessPermissions = new List<AccessPermission>();
        }

        public long GroupUserId { get; set; }
        public List<AccessPermission> AccessPermissions { get; set; }

        public Ace Copy()
        {
            return new Ace
            {
                GroupUserId = GroupUserId,
                AccessPermissions = AccessPermissions.Select(p => new AccessPermission(p.Id, p.Value)).ToList()
            };
        }

        /// <summary> True when both lists hold the same users with the same permissions, in any order. </summary>
        public static bool CompareTwoAceList(List<Ace> first, List<Ace> second)
        {
            if (first == null || second == null)
                return first == second;
            if (first.Count != second.Count)
                return false;
            foreach (Ace ace in first)
            {
                Ace other = second.FirstOrDefault(a => a.GroupUserId == ace.GroupUserId);
                if (other == null || other.AccessPermissions.Count != ace.AccessPermissions.Count)
                    return false;
                if (ace.AccessPermissions.Any(p => !other.AccessPermissions.Any(o => o.Id == p.Id && o.Value == p.Value)))
                    return false;
            }
            return true;
        }
    }

    /// <summary> An access-control list. </summary>
    public class Acl
    {
        public Acl(long id, List<Ace> aces)
        {
            Id = id;
            Aces = aces ?? new List<Ace>();
        }

        public long Id { get; set; }
        public List<Ace> Aces { get; set; }
    }

    public static class ACLExtensionMethods
    {
        public static List<Ace> DeepCopy(this IEnumerable<Ace> aces)
        {
            return aces == null ? new List<Ace>() : aces.Select(a => a.Copy()).ToList();
        }
    }
}
