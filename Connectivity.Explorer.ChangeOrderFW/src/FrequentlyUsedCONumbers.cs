/*
 * Keeps a most-recently-used list of change order numbers, newest first, capped at
 * MaxNumberOfCONumbers (10 by default), and persists it as XML in the user-settings folder.
 * Instance loads it through XmlPersister from Objects\FrequentlyUsedCONumbers.xml and creates the
 * folder if needed. The explicit RecentlyUsedNameList members route to AddItemNumber and
 * CONumbers.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using System.IO;
using System.Xml.Serialization;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.Explorer.Document.Objects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class FrequentlyUsedCONumbers : RecentlyUsedNameList
    {
        public static FrequentlyUsedCONumbers Instance()
        {
            string folder = ExplorerApp.Application.GetPreferenceLocation(EPreferenceLocationType.UserSettings);
            folder += @"\Objects";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string prefsFile = folder + @"\FrequentlyUsedCONumbers.xml";
            // The as cast yields null if the persister returns something other than this type.
            FrequentlyUsedCONumbers instance = XmlPersister.Acquire(typeof(FrequentlyUsedCONumbers), prefsFile) as FrequentlyUsedCONumbers;

            return instance;
        }

        private List<string> m_coNumbers = new List<string>();
        private int m_maxEntries = 10;

        [XmlArrayItem("CONumber")]
        [XmlArray()]
        public List<string> CONumbers
        {
            get { return m_coNumbers; }
            // Assigning a longer list keeps only its first m_maxEntries entries, using the cap in
            // force at the time of assignment.
            set
            {
                m_coNumbers = value;
                if (m_coNumbers != null && m_coNumbers.Count > m_maxEntries)
                    m_coNumbers.RemoveRange(m_maxEntries, m_coNumbers.Count - m_maxEntries);
            }
        }

        [XmlAttribute()]
        public int MaxNumberOfCONumbers
        {
            get { return m_maxEntries; }
            set { m_maxEntries = value; }
        }

        /// <summary>
        /// Null or empty numbers are ignored. A new number goes to the front, and the last entry
        /// drops off once the cap is exceeded. An existing number moves to the front: with [A, B,
        /// C], adding C first gives [C, A, B, C], then removing index 3 leaves [C, A, B].
        /// </summary>
        public void AddItemNumber(string coNumber)
        {
            if (coNumber == null || coNumber.Equals(string.Empty))
                return;

            if (m_coNumbers != null)
            {
                int indexOfCOnumber = m_coNumbers.IndexOf(coNumber);
                if (indexOfCOnumber == -1)
                {
                    // if the number is not already in the list, add it at the top
                    m_coNumbers.Insert(0, coNumber);
                    if (m_coNumbers.Count > m_maxEntries)
                        m_coNumbers.RemoveAt(m_coNumbers.Count - 1);
                }
                else
                {
                    // if the number is already in the list, move it to the top
                    m_coNumbers.Insert(0, coNumber);
                    m_coNumbers.RemoveAt(indexOfCOnumber + 1);
                }
            }
        }

        void RecentlyUsedNameList.AddName(string recentlyusedName)
        {
            this.AddItemNumber(recentlyusedName);
        }

        string[] RecentlyUsedNameList.GetNames()
        {
            return this.CONumbers.ToArray();
        }
    }
}
