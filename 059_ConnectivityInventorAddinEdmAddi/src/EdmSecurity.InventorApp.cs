namespace Connectivity.InventorAddin.EdmAddin
{
    public partial class EdmSecurity
    {
        /// <summary>
        /// The host application handed to the add-in (SetInventorApplicationObject); the in-host
        /// reference fixer works through it.
        /// </summary>
        public Inventor.Application InventorApp
        {
            get { return m_InventorApp; }
        }
    }
}
