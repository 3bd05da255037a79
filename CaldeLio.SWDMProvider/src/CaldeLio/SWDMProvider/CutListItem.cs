/*
 * Holds one cut list entry's folder name, subfolder flag, name and quantity, all fixed at
 * construction.
 */
using System.Collections.Generic;

namespace CaldeLio.SWDMProvider
{
    /// <summary>
    /// One entry of a weldment cut list with its custom properties.
    /// </summary>
    public class CutListItem
    {
        public CutListItem(string childFolderName, bool isSubFolder, string name, int quantity)
        {
            ChildFolderName = childFolderName;
            IsSubFolder = isSubFolder;
            Name = name;
            Quantity = quantity;
        }

        public string ChildFolderName { get; private set; }

        public bool IsSubFolder { get; private set; }

        public string Name { get; private set; }

        public int Quantity { get; private set; }

        /// <summary>
        /// Starts empty and stays writable; the document's cut list reader adds each readable
        /// custom property after creating the item.
        /// </summary>
        public IList<CustomProperty> Properties { get; } = new List<CustomProperty>();
    }
}
