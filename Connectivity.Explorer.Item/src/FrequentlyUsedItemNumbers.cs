/*
 * Keeps a per-user, XML-persisted most-recently-used list of item numbers, newest first and capped
 * at a set size. A single shared instance is loaded lazily from an "Objects" folder under the user
 * preference location and is dropped on sign-out. Unlike the compared-numbers list, reusing a
 * number moves it back to the front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item
{
	public class FrequentlyUsedItemNumbers : RecentlyUsedNameList
	{
        private static FrequentlyUsedItemNumbers m_instance;
        private List<String> m_itemNumbers = new List<String>();
        private int m_maxEntries = 10;


        public FrequentlyUsedItemNumbers()
        {
            VaultExplorerAppBase.Instance.AppSignout += new EventHandler(Application_VaultSignout);
        }
        /// <summary>
        /// Ensures the "Objects" folder exists, then loads or creates the instance through
        /// XmlPersister; the cached instance is returned until sign-out clears it.
        /// </summary>
        public static FrequentlyUsedItemNumbers Instance()
        {
            if (m_instance == null)
            {
                string fileLocation = ExplorerApp.Application.GetPreferenceLocation(EPreferenceLocationType.EUserPreferences);
                fileLocation += "\\Objects";
                if (!Directory.Exists(fileLocation))
                {
                    Directory.CreateDirectory(fileLocation);
                }
                fileLocation += "\\FrequentlyUsedItemNumbers.xml";
                m_instance = XmlPersister.Acquire(typeof(FrequentlyUsedItemNumbers), fileLocation) as FrequentlyUsedItemNumbers;
            }
            return m_instance;
        }

        [XmlArrayItem("ItemNumber", typeof(string))]
        [XmlArray]
        public List<string> ItemNumbers
        {
            get
            {
                return m_itemNumbers;
            }
            // Trims an assigned list to the current limit, keeping the first entries: 12 with a
            // limit of 10 keep indexes 0 to 9.
            set
            {
                m_itemNumbers = value;
                if (m_itemNumbers != null && m_itemNumbers.Count > m_maxEntries)
                {
                    m_itemNumbers.RemoveRange(m_maxEntries, m_itemNumbers.Count - m_maxEntries);
                }
            }
        }

        [XmlAttribute]
        public int MaxNumberOfItemNumbers
        {
            get
            {
                return m_maxEntries;
            }
            set
            {
                m_maxEntries = value;
            }
        }

        /// <summary>
        /// Null or empty input is ignored, and matching is case-sensitive. A new number is inserted
        /// first and the last entry is dropped once the count passes the limit.
        /// </summary>
        public void AddItemNumber(string itemNumber)
        {
            if (itemNumber == null || itemNumber.Equals(string.Empty))
            {
                return;
            }

            if (m_itemNumbers != null)
            {
                int existing = m_itemNumbers.IndexOf(itemNumber);
                if (existing == -1)
                {
                    m_itemNumbers.Insert(0, itemNumber);
                    if (m_itemNumbers.Count > m_maxEntries)
                    {
                        m_itemNumbers.RemoveAt(m_itemNumbers.Count - 1);
                    }
                }
                else
                {
                    // Inserting first shifts the old copy from index k to k+1, which is then
                    // removed: for ["A","B","C"], adding "C" gives ["C","A","B","C"] and then
                    // ["C","A","B"].
                    m_itemNumbers.Insert(0, itemNumber);
                    m_itemNumbers.RemoveAt(existing + 1);
                }
            }
        }
        void RecentlyUsedNameList.AddName(string recentlyusedName)
        {
            AddItemNumber(recentlyusedName);
        }

        string[] RecentlyUsedNameList.GetNames()
        {
            return ItemNumbers.ToArray();
        }

        /// <summary>
        /// Clearing the cached instance makes the next Instance call reload from disk; the handler
        /// detaches itself so it runs once.
        /// </summary>
        private void Application_VaultSignout(object sender, System.EventArgs e)
        {
            m_instance = null;
            VaultExplorerAppBase.Instance.AppSignout -= new System.EventHandler(Application_VaultSignout);

        }
        

	}
}
