/*
 * Keeps a per-user, XML-persisted list of up to a set number of item numbers used for comparisons,
 * newest first. A single shared instance is loaded lazily from an "Objects" folder under the user
 * preference location. Sign-out clears it, so the next call to Instance loads it again from the
 * file.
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
    public class FrequentlyComparedItemNumbers : RecentlyUsedNameList
    {
        private static FrequentlyComparedItemNumbers m_instance;
        private List<String> m_itemNumbers = new List<String>();
        private int m_maxEntries = 10;

        public FrequentlyComparedItemNumbers()
        {
            VaultExplorerAppBase.Instance.AppSignout += new EventHandler(Application_VaultSignout);
        }

        /// <summary>
        /// Creates the "Objects" folder if needed, then loads or creates the instance through
        /// XmlPersister; later calls return the cached instance until sign-out clears it.
        /// </summary>
        public static FrequentlyComparedItemNumbers Instance()
        {
            if (m_instance == null)
            {
                string fileLocation = ExplorerApp.Application.GetPreferenceLocation(EPreferenceLocationType.EUserPreferences);
                fileLocation += "\\Objects";
                if (!Directory.Exists(fileLocation))
                {
                    Directory.CreateDirectory(fileLocation);
                }
                fileLocation += "\\FrequentlyComparedItemNumbers.xml";
                m_instance = XmlPersister.Acquire(typeof(FrequentlyComparedItemNumbers), fileLocation) as FrequentlyComparedItemNumbers;
            }
            return m_instance;
        }

        /// <summary>
        /// Null or empty input is ignored. A new number goes to the front and, once the list
        /// exceeds the limit, the oldest is dropped; with a limit of 10 and 10 entries, an 11th
        /// pushes out the last. A number already present is left where it is, and matching is
        /// case-sensitive.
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
            }
        }

        [XmlArrayItem("ItemNumber", typeof(string))]
        [XmlArray]
        public List<string> ItemNumbers
        {
            get
            {
                return m_itemNumbers;
            }
            // Trims an assigned list to the current limit, e.g. 12 entries with a limit of 10 keep
            // the first 10; raising or lowering the limit later does not trim on its own.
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

        void RecentlyUsedNameList.AddName(string recentlycomparedName)
        {
            AddItemNumber(recentlycomparedName);
        }

        string[] RecentlyUsedNameList.GetNames()
        {
            return ItemNumbers.ToArray();
        }

        /// <summary>
        /// Clearing the cached instance makes the next Instance call reload from disk; the handler
        /// also detaches itself so it runs once.
        /// </summary>
        private void Application_VaultSignout(object sender, System.EventArgs e)
        {
            m_instance = null;
            VaultExplorerAppBase.Instance.AppSignout -= new System.EventHandler(Application_VaultSignout);

        }
    }
}
