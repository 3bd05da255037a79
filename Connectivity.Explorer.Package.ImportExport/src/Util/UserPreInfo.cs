/*
 * Plain holders for user preferences: UserPreInfo keeps a list of entries, either UserPreMapping
 * from and to pairs or UserPreEmail addresses, which UserPreferenceInfo stores under its Mapping
 * and Email keys. UserPreInfo.Instance loads one through XmlPersister.
 */
using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Package.ImportExport.Util
{
    using Connectivity.Common;

    public class UserPreInfo
    {
        /// <summary>
        /// Untyped so the same holder can carry mapping pairs or e-mail entries; UserPreferenceInfo
        /// casts each element according to the key it is stored under.
        /// </summary>
        List<Object> locations = new List<object>();

        public UserPreInfo()
        {
        }

        /// <summary>
        /// keyName is used directly as the file name; the as cast yields null if the persister
        /// returns something other than a UserPreInfo.
        /// </summary>
        public static UserPreInfo Instance(string keyName)
        {
            string filename = keyName;
            UserPreInfo instance =
                XmlPersister.Acquire(typeof(UserPreInfo), filename) as UserPreInfo;

            return instance;
        }

        public List<object> Locations
        {
            get
            {
                return locations;
            }
            set
            {
                locations = value;
            }
        }
    }

    public class UserPreMapping
    {
        public UserPreMapping()
        {
        }

        private string m_from;
        public string From
        {
            get
            {
                return m_from;
            }
            set
            {
                m_from = value;
            }
        }

        private string m_to;
        public string To
        {
            get
            {
                return m_to;
            }
            set
            {
                m_to = value;
            }
        }
    }

    public class UserPreEmail
    {
        public UserPreEmail()
        {
        }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string m_email = String.Empty;
        public string Email
        {
            get
            {
                return m_email;
            }
            set
            {
                m_email = value;
            }
        }
    }
}
