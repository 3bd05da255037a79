/*
 * Scans every XML file under the Extensions folder, subfolders included, resolves the type
 * attribute of an extension root element to a type implementing T, and returns one Extension per
 * match with the file's settings. Files that throw while parsing or loading are recorded in
 * Exceptions and skipped, so one bad file does not stop the rest. Files with another root, or a
 * type that is missing or not a T, are skipped without a record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Autodesk.Connectivity.Extensibility.Framework
{
    /// <summary>
    /// Loads the extensions installed in the "Extensions" folder beside the program. Each extension
    /// is an XML file there, for example:
    /// <code>&lt;extension type="Namespace.Type, Assembly"&gt;&lt;setting key="JobType1" value="My.Job"/&gt;&lt;/extension&gt;</code>
    /// with its assembly in the same folder as the file.
    /// </summary>
    public partial class ExtensionLoader
    {
        public const string ExtensionsFolderName = "Extensions";

        public List<Extension<T>> LoadExtensions<T>() where T : class
        {
            List<Extension<T>> extensions = new List<Extension<T>>();
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ExtensionsFolderName);
            // A missing folder yields an empty list rather than an error.
            if (!Directory.Exists(folder))
                return extensions;

            foreach (string file in Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    XmlElement root = doc.DocumentElement;
                    if (root == null || root.Name != "extension")
                        continue;

                    string typeName = root.GetAttribute("type");
                    // Takes the text after the first comma as the assembly name: "Ns.Type, My.Asm"
                    // gives "My.Asm", looked for as My.Asm.dll beside the XML file.
                    string assemblyName = typeName.Contains(",") ? typeName.Substring(typeName.IndexOf(',') + 1).Trim() : null;
                    Type type = null;
                    if (assemblyName != null)
                    {
                        string assemblyPath = Path.Combine(Path.GetDirectoryName(file), assemblyName + ".dll");
                        if (File.Exists(assemblyPath))
                            type = System.Reflection.Assembly.LoadFrom(assemblyPath).GetType(typeName.Substring(0, typeName.IndexOf(',')).Trim());
                    }
                    // With no comma, or when that DLL is absent or lacks the type, falls back to
                    // Type.GetType on the full name.
                    if (type == null)
                        type = Type.GetType(typeName);
                    if (type == null || !typeof(T).IsAssignableFrom(type))
                        continue;

                    Dictionary<string, string> settings = new Dictionary<string, string>();
                    foreach (XmlElement setting in root.GetElementsByTagName("setting"))
                        settings[setting.GetAttribute("key")] = setting.GetAttribute("value");
                    extensions.Add(new Extension<T>(type, settings));
                }
                catch (Exception e)
                {
                    m_exceptions.Add(new ExtensionException(file, e));
                }
            }
            return extensions;
        }
    }
}
