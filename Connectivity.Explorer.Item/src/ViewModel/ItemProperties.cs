using System.Linq;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item.ViewModel
{
    /// <summary>
    /// Contains the view of item properties or values and their
    /// respective states
    /// </summary>
    public class ItemProperties
    {
        // Private members
        private ItemSecurityProperties m_securityProperties;

        #region Public Properties

        /// <summary>
        /// Holds the visibility and readonly properties of an item
        /// and some of its' presentation properties
        /// </summary>
        /// <value>
        /// An IEntitySecurityProperties object
        /// </value>
        public Connectivity.Explorer.Document.ViewModel.IEntitySecurityProperties
            EntitySecurityProperties { get { return this.m_securityProperties; } }

        /// <summary>
        /// The item object from which we derive all security properties
        /// </summary>
        /// <value>An ItemRevision object</value>
        public ItemRevision Item { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The security view is built once from the revision passed in here. Assigning Item later
        /// does not rebuild EntitySecurityProperties, so the two can drift apart.
        /// </summary>
        public ItemProperties(ItemRevision itemRev)
        {
            // Item must be set before the security properties are created, because they are
            // derived from it.
            this.Item = itemRev;
            m_securityProperties = new ItemSecurityProperties(this.Item);
        }

        #endregion
    }
}
