namespace Connectivity.Application.VaultBase
{
    public partial class ApplicationClass
    {
        /// <summary>
        /// The vault signed in to (its connection); null when signed out. The vault is no node of
        /// the explorer tree, so the top nodes (the item master, the change orders) have no parent.
        /// </summary>
        public object ActiveVault
        {
            get { return Connection; }
        }
    }
}
