using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Package.ImportExport.Forms;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    public class ItemConflict
    {
        private Autodesk.Connectivity.WebServices.ItemConflict m_itemConflictServerState;
        public ItemConflict(Autodesk.Connectivity.WebServices.ItemConflict serverState)
        {
            m_itemConflictServerState = serverState;
        }

        /// <summary>
        /// A method to check if one conflict type is on.
        /// </summary>
        /// <param name="typ">ItemConflictTyp to be checked.</param>
        /// <returns>True if the specified conflict type is on, otherwise false.</returns>
        private bool GetConflict(ItemConflictTyp typ)
        {
            // ConflictTyp is a flag set; each check tests one bit, so several conflicts can be on
            // at once.
            return ((m_itemConflictServerState.ConflictTyp & typ) > 0);
        }

        /// <summary>
        /// Gets a value indicating whether the item number of PkgItem is valid or not.
        /// </summary>
        public bool IsItemNumberValid
        {
            // Each Is...Valid property is the negation of its conflict bit, so true means that
            // conflict flag is off.
            get { return !GetConflict(ItemConflictTyp.InvalidItemNumber); }
        }

        /// <summary>
        /// Gets a value indicating whether the item corresponding to the tip revision already exists or not.
        /// </summary>
        public bool ItemExists
        {
            get { return m_itemConflictServerState.ItemExists; }
        }

        /// <summary>
        /// Gets a value indicating whether the unit of measure is valid or not.
        /// </summary>
        public bool IsUoMValid
        {
            get { return !GetConflict(ItemConflictTyp.UomMismatched); }
        }

        /// <summary>
        /// Gets a value indicating whether the item type is valid or not.
        /// </summary>
        public bool IsItemTypeValid
        {
            get { return !GetConflict(ItemConflictTyp.ItemTypMismatched); }
        }

        /// <summary>
        /// Gets a value indicating whether the revision number of PkgItem is valid or not.
        /// </summary>
        public bool IsRevisionValid
        {
            get { return !GetConflict(ItemConflictTyp.InvalidRevisionNumber); }
        }

        /// <summary>
        /// Conflict is if this attribute is false AND
        /// the item exists, so no conflict if either are true:
        /// </summary>
        public bool IsRevisionGE
        {
            get { return m_itemConflictServerState.IsRevGE; }
        }

        /// <summary>
        /// Gets a value indicating whether the lifecycle state is valid or not.
        /// </summary>
        public bool IsStateValid
        {
            get { return !GetConflict(ItemConflictTyp.StatusMismatched); }
        }

        /// <summary>
        /// Gets a value indicating whether the item title is valid or not.
        /// </summary>
        public bool IsTitleValid
        {
            get { return !GetConflict(ItemConflictTyp.TitleMismatched); }
        }

        /// <summary>
        /// Gets a value indicating whether the item description is valid or not.
        /// </summary>
        public bool IsDescriptionValid
        {
            get { return !GetConflict(ItemConflictTyp.DescriptionMismatched); }
        }

        /// <summary>
        /// Return to the Server State ItemConflict object.
        /// </summary>
        /// <returns>ItemConflict object.</returns>
        public Autodesk.Connectivity.WebServices.ItemConflict GetServerState()
        {
            return m_itemConflictServerState;
        }
    }
}
