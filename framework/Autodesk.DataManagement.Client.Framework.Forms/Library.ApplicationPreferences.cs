/*
 * Keeps preferences in one dictionary in memory, keyed by category and name. Values are stored as
 * invariant-culture strings. Get and Set only touch memory. Load replaces memory from the XML
 * file, and Save writes all of memory back to it. A lock on the dictionary guards every read and
 * write of it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary>
        /// Per-user preferences, by category and name, kept in memory and written to an XML file
        /// on Save (FilePath; by default under the user's local application data).
        /// </summary>
        public static class ApplicationPreferences
        {
            /// <summary>
            /// Stored text is converted to and from the requested type only at the edges, so the
            /// same text can be read as different types.
            /// </summary>
            private static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();

            /// <summary>
            /// Changing the path takes effect on the next Load or Save.
            /// </summary>
            public static string FilePath { get; set; } = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Autodesk.DataManagement.Client.Framework.Forms", "ApplicationPreferences.xml");

            private static string Key(string categoryName, string prefName)
            {
                // "Login" and "Server" become "Login\nServer". Category and preference names must
                // not contain a line break, because Save splits the key back apart at it.
                return categoryName + "\n" + prefName;
            }

            public static T Get<T>(string categoryName, string prefName, T defaultValue)
            {
                string text;
                lock (s_values)
                {
                    // A missing entry returns the default without any conversion.
                    if (!s_values.TryGetValue(Key(categoryName, prefName), out text))
                        return defaultValue;
                }
                try
                {
                    // The text is converted through the type's TypeConverter in the invariant
                    // culture. Stored "True" read as bool gives true.
                    return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
                }
                catch (Exception)
                {
                    // Text the converter rejects, such as "abc" read as int, gives the default
                    // rather than an exception.
                    return defaultValue;
                }
            }

            public static void Set(string categoryName, string prefName, object prefValue)
            {
                // The value is converted with the converter of its runtime type, so true is stored
                // as "True".
                string text = prefValue == null ? null
                    : TypeDescriptor.GetConverter(prefValue.GetType()).ConvertToInvariantString(prefValue);
                lock (s_values)
                {
                    // A null value deletes the entry, and Get then returns its default. Any other
                    // value replaces an existing one.
                    if (text == null)
                        s_values.Remove(Key(categoryName, prefName));
                    else
                        s_values[Key(categoryName, prefName)] = text;
                }
            }

            /// <summary> Replaces the values in memory by those of the file; no file leaves none. </summary>
            public static void Load()
            {
                lock (s_values)
                {
                    // Memory is cleared before the file is read. A malformed file throws during
                    // Load and leaves memory empty.
                    s_values.Clear();
                    if (!File.Exists(FilePath))
                        return;
                    XmlDocument document = new XmlDocument();
                    document.Load(FilePath);
                    // Each preference takes its category from the Name of its parent element. A
                    // later duplicate overwrites an earlier one.
                    foreach (XmlElement pref in document.SelectNodes("/Preferences/Category/Preference"))
                        s_values[Key(((XmlElement)pref.ParentNode).GetAttribute("Name"), pref.GetAttribute("Name"))] = pref.InnerText;
                }
            }

            public static void Save()
            {
                XmlDocument document = new XmlDocument();
                XmlElement root = document.CreateElement("Preferences");
                document.AppendChild(root);
                // One Category element is made per category, the first time one of its keys is
                // met.
                Dictionary<string, XmlElement> categories = new Dictionary<string, XmlElement>();
                lock (s_values)
                {
                    foreach (KeyValuePair<string, string> pair in s_values)
                    {
                        string[] parts = pair.Key.Split('\n');
                        XmlElement category;
                        if (!categories.TryGetValue(parts[0], out category))
                        {
                            category = document.CreateElement("Category");
                            category.SetAttribute("Name", parts[0]);
                            root.AppendChild(category);
                            categories.Add(parts[0], category);
                        }
                        XmlElement pref = document.CreateElement("Preference");
                        pref.SetAttribute("Name", parts[1]);
                        pref.InnerText = pair.Value;
                        category.AppendChild(pref);
                    }
                }
                // Missing folders on the path are created first. The file itself is then
                // overwritten with the whole of memory.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath));
                document.Save(FilePath);
            }
        }
    }
}
