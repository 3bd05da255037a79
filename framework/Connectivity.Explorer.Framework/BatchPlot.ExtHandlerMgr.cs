using System;
using System.Collections.Generic;
using System.IO;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Finds the extension handlers of a file by its extension and asks them for the handler of a
    /// command. Handlers are registered by extension ("*" for the default handlers, asked for
    /// every file after the extension's own) with an assembly-qualified type name; a type that
    /// cannot be loaded is skipped, so a handler part that is not installed leaves its files to
    /// the default handlers.
    /// </summary>
    public class ExtHandlerMgr
    {
        public const string AnyExtension = "*";

        private readonly List<KeyValuePair<string, string>> m_registrations = new List<KeyValuePair<string, string>>();
        private readonly Dictionary<string, IExtHandler> m_instances = new Dictionary<string, IExtHandler>();

        /// <summary> The handlers of the program's extension-handler parts, by extension. </summary>
        public static readonly string[,] DefaultRegistrations =
        {
            { ".dwf;.dwfx", "Connectivity.Explorer.ExtensionHandler.DWF.DwfExtHandler, Connectivity.Explorer.ExtensionHandler.DWF" },
            { ".doc;.docx;.docm;.dot;.dotx;.dotm;.rtf", "Connectivity.Explorer.ExtensionHandler.Office.WordExtHandler, Connectivity.Explorer.ExtensionHandler.Office" },
            { ".xls;.xlsx;.xlsm;.xlsb;.xlt;.xltx;.xltm", "Connectivity.Explorer.ExtensionHandler.Office.ExcelExtHandler, Connectivity.Explorer.ExtensionHandler.Office" },
            { ".ppt;.pptx;.pptm;.pps;.ppsx;.pot;.potx", "Connectivity.Explorer.ExtensionHandler.Office.PowerPointExtHandler, Connectivity.Explorer.ExtensionHandler.Office" },
            { ".vsd;.mpp;.pub", "Connectivity.Explorer.ExtensionHandlerOffice.OLEExtHandler, Connectivity.Explorer.ExtensionHandler.Office" },
            { ".odt;.ods;.odp;.odg", "Connectivity.Explorer.ExtensionHandlerOffice.OpenOfficeExtHandler, Connectivity.Explorer.ExtensionHandler.Office" },
            { ".pdf", "Connectivity.Explorer.ExtensionHandler.Pdf.PdfExtHandler, Connectivity.Explorer.ExtensionHandler.Pdf" },
            { ".dwg", "Connectivity.Explorer.ExtensionHandlerAutocad.AutocadExtHandler, Connectivity.Explorer.ExtensionHandlerAutocad" },
            { ".ipt;.iam;.idw;.ipn;.ipj", "Connectivity.Explorer.ExtensionHandlerInventor.InventorExtHandler, Connectivity.Explorer.ExtensionHandlerInventor" },
            { ".nwd;.nwf", "Connectivity.Explorer.ExtensionHandlerNavisworks.NavisworksExHandler, Connectivity.Explorer.ExtensionHandlerNavisworks" },
            { AnyExtension, "Connectivity.Explorer.Document.DefaultExtHandler, Connectivity.Explorer.Document" },
            { AnyExtension, "Connectivity.Explorer.BatchPlot.DefaultExtHandler, Connectivity.Explorer.BatchPlot" },
            { AnyExtension, "Connectivity.Explorer.Item.DefaultItemExtHandler, Connectivity.Explorer.Item" },
        };

        public ExtHandlerMgr()
        {
            for (int i = 0; i < DefaultRegistrations.GetLength(0); i++)
                Register(DefaultRegistrations[i, 0], DefaultRegistrations[i, 1]);
        }

        /// <summary> Registers a handler type for the extensions (";"-separated, with the dot, or "*"). </summary>
        public void Register(string extensions, string handlerTypeName)
        {
            foreach (string extension in extensions.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                m_registrations.Add(new KeyValuePair<string, string>(extension.Trim().ToLowerInvariant(), handlerTypeName));
        }

        /// <summary> Registers a handler object for the extensions. </summary>
        public void Register(string extensions, IExtHandler handler)
        {
            string key = handler.GetType().AssemblyQualifiedName;
            m_instances[key] = handler;
            Register(extensions, key);
        }

        /// <summary> The loadable handlers of the file's extension, then the default ones. </summary>
        public List<IExtHandler> GetExtHandlers(string fileName)
        {
            string extension = string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetExtension(fileName).ToLowerInvariant();
            List<IExtHandler> handlers = new List<IExtHandler>();
            foreach (string key in new[] { extension, AnyExtension })
            {
                foreach (KeyValuePair<string, string> registration in m_registrations)
                {
                    if (registration.Key != key || (key == extension && extension.Length == 0))
                        continue;
                    IExtHandler handler = GetInstance(registration.Value);
                    if (handler != null && !handlers.Contains(handler))
                        handlers.Add(handler);
                }
            }
            return handlers;
        }

        /// <summary>
        /// The handlers of command for the file: those its extension's handlers give, else those
        /// the default handlers give for the file, else the handlers' default command handlers.
        /// An empty array when none has one.
        /// </summary>
        public object GetCommandHandler(string command, string fileName, string fileClass)
        {
            List<IExtHandler> extHandlers = GetExtHandlers(fileName);
            List<object> result = new List<object>();
            foreach (IExtHandler extHandler in extHandlers)
            {
                object handler = extHandler.GetCommandHandler(command, fileName, fileClass);
                if (handler != null)
                    result.Add(handler);
            }
            if (result.Count == 0)
            {
                foreach (IExtHandler extHandler in extHandlers)
                {
                    object handler = extHandler.GetDefaultCommandHandler(command);
                    if (handler != null)
                    {
                        result.Add(handler);
                        break;
                    }
                }
            }
            return result.ToArray();
        }

        private IExtHandler GetInstance(string typeName)
        {
            IExtHandler handler;
            if (m_instances.TryGetValue(typeName, out handler))
                return handler;
            try
            {
                Type type = Type.GetType(typeName, false);
                handler = type == null ? null : Activator.CreateInstance(type) as IExtHandler;
            }
            catch (Exception)
            {
                handler = null;
            }
            m_instances[typeName] = handler;
            return handler;
        }
    }
}
