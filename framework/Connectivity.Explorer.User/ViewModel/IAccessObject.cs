using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Connectivity.Explorer.User.ViewModel
{
    /// <summary> A user or a group that an access-control entry names. </summary>
    public interface IAccessObject
    {
        long Id { get; }

        string Name { get; }

        bool IsGroup { get; }

        Image Image { get; }
    }

    public class UserAccessObject : IAccessObject
    {
        public UserAccessObject(Connectivity.Request.Vault.Currency.User user)
        {
            User = user;
        }

        public Connectivity.Request.Vault.Currency.User User { get; private set; }

        public long Id { get { return User.Id; } }

        public string Name { get { return User.Name; } }

        public bool IsGroup { get { return false; } }

        public Image Image { get { return null; } }

        public static List<IAccessObject> ToAccessObjects(IEnumerable<Connectivity.Request.Vault.Currency.User> users)
        {
            return users.Select(u => (IAccessObject)new UserAccessObject(u)).ToList();
        }
    }

    public class GroupAccessObject : IAccessObject
    {
        public GroupAccessObject(Connectivity.Request.Vault.Currency.Group group)
        {
            Group = group;
        }

        public Connectivity.Request.Vault.Currency.Group Group { get; private set; }

        public long Id { get { return Group.Id; } }

        public string Name { get { return Group.Name; } }

        public bool IsGroup { get { return true; } }

        public Image Image { get { return null; } }

        public static List<IAccessObject> ToAccessObjects(IEnumerable<Connectivity.Request.Vault.Currency.Group> groups)
        {
            return groups.Select(g => (IAccessObject)new GroupAccessObject(g)).ToList();
        }
    }
}
