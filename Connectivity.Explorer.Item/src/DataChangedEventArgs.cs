/*
 * Packages one item data change for event handlers: the kind of change and, depending on which
 * constructor built it, lists of added or modified items, a map from items to replacement
 * revisions, or a property value. Fields are set only in constructors and exposed through
 * read-only properties. Those properties return the stored list and dictionary references
 * themselves, so handlers see the same collections the raiser passed in.
 */
using System;
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item
{
    public class DataChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves all item collections and the property value null, so handlers must null-check
        /// them for change types raised this way.
        /// </summary>
        public DataChangedEventArgs(DataChangedType type)
        {
            m_dataChangedType = type;
        }

        /// <summary>
        /// Unlike the type-only constructor, ModifiedItems is an empty list here rather than null,
        /// while ReplacementItems and PropertyValue stay null.
        /// </summary>
        public DataChangedEventArgs(DataChangedType type, List<ItemUIObject> addedItems)
        {
            m_dataChangedType = type;
            m_addedItems = addedItems;
            m_moddedItems = new List<ItemUIObject>();
        }

        public DataChangedEventArgs(DataChangedType type, List<ItemUIObject> addedItems, List<ItemUIObject> moddedItems, IDictionary<ItemUIObject, ItemRevisionExplorerObject> ReplacementItems)
        {
            m_dataChangedType = type;
            m_addedItems = addedItems;
            m_moddedItems = moddedItems;
            m_replacementItems = ReplacementItems;
        }

        /// <summary>
        /// AddedItems and ReplacementItems stay null with this overload.
        /// </summary>
        public DataChangedEventArgs(DataChangedType type, List<ItemUIObject> modifiedItems, PropertyValue propValue)
        {
            m_dataChangedType = type;
            m_moddedItems = modifiedItems;
            m_propValue = propValue;
        }

        public DataChangedType ChangeType
        {
            get
            {
                return m_dataChangedType;
            }
        }

        public List<ItemUIObject> AddedItems
        {
            get
            {
                return m_addedItems;
            }
        }

        public List<ItemUIObject> ModifiedItems
        {
            get
            {
                return m_moddedItems;
            }
        }

        public IDictionary<ItemUIObject, ItemRevisionExplorerObject> ReplacementItems
        {
            get
            {
                return m_replacementItems;
            }
        }

        public PropertyValue PropertyValue
        {
            get
            {
                return m_propValue;
            }
        }

        #region fields

        private DataChangedType m_dataChangedType;
        private List<ItemUIObject> m_addedItems;
        private List<ItemUIObject> m_moddedItems;
        private IDictionary<ItemUIObject, ItemRevisionExplorerObject> m_replacementItems;
        private PropertyValue m_propValue; //PropertyValue object

        #endregion

        /// <summary>
        /// Members start at 1, so the default value 0 matches no named change type.
        /// </summary>
        public enum DataChangedType
        {
            SETITEMREV = 1,
            SETCOMPARETO = 2,
            CHANGEQTY = 3,
            ADDITEM = 4,
            DELETEITEM = 5,
            CHANGEITEMNUM = 6,
            CHANGEBOMORDER = 7,
            ADDTOCO = 8,
            CHANGEINCLUDED = 9,
            ASSIGNCOMPTOITEM = 10,
            RESETBOMORDER = 11,
            REASSIGNITEM = 12,
            CHANGEPOSITIONNUMBER = 13,
            CHANGEPROPERTYVALUE = 14
        }
    }
}
