/*
 * Configuration section that reads plain key/value entries as its default collection and returns
 * them as a Dictionary<string, string> runtime object.
 */
namespace JALVIREX.Logger.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;

    public class DictionarySection : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public KeyValueConfigurationCollection Entries
        {
            get
            {
                return (KeyValueConfigurationCollection)this[""];
            }
        }

        public string GetValue(string key, bool throwOnError = false)
        {
            try
            {
                // A missing key yields a null element, so reading Value throws. The catch then
                // either raises a new Exception naming the key or falls through to return an empty
                // string.
                return Entries[key].Value;
            }
            catch
            {
                if (throwOnError)
                {
                    throw new Exception(string.Format("Key '{0}' not found in configuration", key));
                }
            }
            return "";
        }

        protected override object GetRuntimeObject()
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (KeyValueConfigurationElement element in this.Entries)
            {
                // Dictionary.Add throws on a duplicate key.
                dictionary.Add(element.Key, element.Value);
            }
            return dictionary;
        }
    }
}
