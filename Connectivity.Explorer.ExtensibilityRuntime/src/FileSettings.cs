using System.Collections;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	// Base settings reader class. Provides the 'this[name]' indexer and helper function.
	internal abstract class FileSettings
	{
		/// <summary>
		/// A missing or unreadable file leaves settings null, and then every key reads as "".
		/// </summary>
		public FileSettings(FileInfo path, string nodeName) : this(path.FullName, nodeName) { }
		public FileSettings(string path, string nodeName) 
		{
			this.settings = GetConfig(path, nodeName);
		}

		/// <summary>
		/// Parse the given assemblySettings file and return the dictionary of assemblySettings.
		/// </summary>
		/// <returns>null if anything went wrong</returns>
		private static IDictionary GetConfig(string path, string nodeName)
		{
			if (!File.Exists(path))
				return null;
			try
			{
				XmlDocument doc = new XmlDocument();
				// External resolution is turned off on both the document and the reader, so the
				// file cannot pull in external entities.
				doc.XmlResolver = null;
				XmlTextReader rdr = new XmlTextReader(path);
				rdr.XmlResolver = null;
				doc.Load(rdr);
				XmlNodeList nodes = doc.GetElementsByTagName(nodeName);
				foreach (XmlNode settingsNode in nodes)
				{
					// Only the first element whose local name matches is parsed, as a key/value
					// section.
					if (settingsNode.LocalName == nodeName)
					{
						DictionarySectionHandler handler = new DictionarySectionHandler();
						return (IDictionary) handler.Create(null, null, settingsNode);
					}
				}
			}
			catch
			{
			}
			return null;
		}

		public string this[string key]
		{
			get
			{
				string value = null;
				if (this.settings != null)
					value = this.settings[key] as string;

				// Missing keys and non-string values both return "", never null.
				return value != null ? value : "";
			}
		}

		IDictionary settings;
	}

	//AssemblySettings - Reads <AssemblyPath>.config file (DLLNAME.extx.config)
	internal class AssemblySettings : FileSettings 
	{ 
		/// <summary>
		/// NoInlining keeps GetCallingAssembly pointing at the assembly that called this
		/// constructor rather than an inlined caller.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public AssemblySettings() : this(Assembly.GetCallingAssembly()) { }
		/// <summary>
		/// Example: "C:\x\Add.dll" reads "C:\x\Add.dll.config".
		/// </summary>
		public AssemblySettings(Assembly asm) : base(asm.Location + ".config", "assemblySettings") { }
	}

	//ConnectivitySettings - Reads the connectivity.ExtensionSettings section of the given file
	internal class ConnectivitySettings : FileSettings 
	{ 
		public ConnectivitySettings(FileInfo path) : base(path, "connectivity.ExtensionSettings") { }
	}
}
