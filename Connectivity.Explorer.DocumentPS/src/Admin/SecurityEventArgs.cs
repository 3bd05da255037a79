using System;
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary> Asks the subscribers before an edit starts; one that sets Restricted stops it. </summary>
    public class PreCheckEventArgs : EventArgs
    {
        public bool Restricted { get; set; }

        /// <summary> The states of the transition about to be edited; a state not saved yet has a negative id. </summary>
        public long FromStateId { get; set; }

        public long ToStateId { get; set; }
    }

    /// <summary> The transition the user edited in the transitions tab. </summary>
    public class SelectedTransitionArgs : EventArgs
    {
        public SelectedTransitionArgs(LifecycleTransition selectedTransition)
        {
            SelectedTransition = selectedTransition;
        }

        public LifecycleTransition SelectedTransition { get; private set; }
    }

    /// <summary> A state's choice to pass its security to the files linked to items, with the ACL to pass. </summary>
    public class ItemFileSecurityEventArgs : EventArgs
    {
        public ItemFileSecurityEventArgs(ItemFileSecurityType itemFileSecurity, List<Ace> acl)
        {
            ItemFileSecurity = itemFileSecurity;
            ACL = acl;
        }

        public ItemFileSecurityType ItemFileSecurity { get; private set; }
        public List<Ace> ACL { get; private set; }
    }

    /// <summary> A state's choice to pass its security to the files of folders, with the ACL to pass. </summary>
    public class FolderFileSecurityEventArgs : EventArgs
    {
        public FolderFileSecurityEventArgs(FolderFileSecurityType folderFileSecurity, List<Ace> acl)
        {
            FolderFileSecurity = folderFileSecurity;
            ACL = acl;
        }

        public FolderFileSecurityType FolderFileSecurity { get; private set; }
        public List<Ace> ACL { get; private set; }
    }
}
