/*
 * Adapts one Ace and its user or group to a grid row: each permission column property passes one
 * of four ids, and GetPermission and SetPermission translate between AccessPermission entries with
 * that id and the allow, deny and blank texts from Resource.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Connectivity.Explorer.User.ViewModel;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// One row of the security grid: an access-control entry and the user or group it names. Each
    /// permission column shows "allow", "deny" or blank (no permission entry), and edits write
    /// straight into the wrapped Ace.
    /// </summary>
    internal class AceWrapper
    {
        /// <summary>
        /// These ids are matched against AccessPermission.Id in the wrapped entry's list, one per
        /// column property.
        /// </summary>
        public const long ReadPermissionId = 1;
        public const long ModifyPermissionId = 2;
        public const long DeletePermissionId = 3;
        public const long DownloadPermissionId = 4;

        public AceWrapper(Ace ace, IAccessObject groupUser)
        {
            AceValue = ace;
            GroupUserValue = groupUser;
        }

        public Ace AceValue { get; private set; }

        public IAccessObject GroupUserValue { get; private set; }

        /// <summary>
        /// ImageToUse and Name read through GroupUserValue on every get, so a null groupUser throws
        /// when the grid asks for them.
        /// </summary>
        public Image ImageToUse { get { return GroupUserValue.Image; } }

        public string Name { get { return GroupUserValue.Name; } }

        public string Read
        {
            get { return GetPermission(ReadPermissionId); }
            set { SetPermission(ReadPermissionId, value); }
        }

        public string Modify
        {
            get { return GetPermission(ModifyPermissionId); }
            set { SetPermission(ModifyPermissionId, value); }
        }

        public string Delete
        {
            get { return GetPermission(DeletePermissionId); }
            set { SetPermission(DeletePermissionId, value); }
        }

        public string Download
        {
            get { return GetPermission(DownloadPermissionId); }
            set { SetPermission(DownloadPermissionId, value); }
        }

        /// <summary> A new entry allows reading and leaves the other permissions blank. </summary>
        public static List<AccessPermission> GetDefaultAccessPermission()
        {
            return new List<AccessPermission> { new AccessPermission(ReadPermissionId, true) };
        }

        private string GetPermission(long id)
        {
            // Only the first entry with the id counts; for example an entry (2, false) makes
            // Modify show the deny text.
            AccessPermission permission = AceValue.AccessPermissions.FirstOrDefault(p => p.Id == id);
            if (permission == null)
                return Resource.Transition_ACE_Blank;
            return permission.Value ? Resource.Transition_ACE_Allow : Resource.Transition_ACE_Deny;
        }

        private void SetPermission(long id, string value)
        {
            // Removing every entry with the id first keeps at most one per id after the write; any
            // value other than the allow or deny text, such as the blank text or null, leaves the
            // permission absent, which reads back as blank.
            AceValue.AccessPermissions.RemoveAll(p => p.Id == id);
            if (value == Resource.Transition_ACE_Allow)
                AceValue.AccessPermissions.Add(new AccessPermission(id, true));
            else if (value == Resource.Transition_ACE_Deny)
                AceValue.AccessPermissions.Add(new AccessPermission(id, false));
        }
    }
}
