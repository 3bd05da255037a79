// Example host for the Autodesk.Revit.* add-in: does the host's part with the Revit API stand-in.
//   RevitExample <add-in assembly> <application class> <ribbon tab> [model.rvt] [button name ...]
// Loads the application class, calls its OnStartup, opens the model (if given), then runs the
// command of every push button on the tab (or only the named ones), as a click would, saves the
// active model if it was changed and shuts the add-in down.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitExample
{
    public static class Program
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: RevitExample <add-in assembly> <application class> <ribbon tab> [model.rvt] [button name ...]");
                return 1;
            }
            Assembly addIn = Assembly.LoadFrom(Path.GetFullPath(args[0]));
            // The add-in's class factory loads these libraries from disk only inside the host's own
            // process (named Revit); the example loads them from beside the add-in instead.
            foreach (string library in new[] { "RevitAddinUtils", "RevitFileReferenceHandler" })
            {
                string path = Path.Combine(Path.GetDirectoryName(addIn.Location), addIn.GetName().Name + "." + library + ".dll");
                if (File.Exists(path))
                {
                    Assembly.LoadFrom(path);
                }
            }
            var application = (IExternalApplication)Activator.CreateInstance(addIn.GetType(args[1], true), true);
            var host = new UIControlledApplication(new Application());

            Result started = application.OnStartup(host);
            Console.WriteLine("OnStartup: " + started);
            if (started != Result.Succeeded)
            {
                return 2;
            }

            string model = args.Length > 3 && File.Exists(args[3]) ? args[3] : null;
            if (model != null)
            {
                host.UIApplication.OpenAndActivateDocument(model);
            }
            var buttonNames = new HashSet<string>(args.Skip(model != null ? 4 : 3));

            foreach (RibbonPanel panel in host.GetRibbonPanels(args[2]))
            {
                foreach (PushButton button in Buttons(panel).Where(b => buttonNames.Count == 0 || buttonNames.Contains(b.Name)))
                {
                    Console.WriteLine("{0} / {1}: {2}", panel.Name, button.ItemText, Click(host.UIApplication, button));
                }
            }

            // The user saves the model before leaving, as the host's Save does (its saved event included).
            UIDocument active = host.UIApplication.ActiveUIDocument;
            if (active != null && active.Document.IsModified)
            {
                active.Document.Save();
                Console.WriteLine("Saved: " + active.Document.PathName);
            }

            Console.WriteLine("OnShutdown: " + application.OnShutdown(host));
            return 0;
        }

        private static IEnumerable<PushButton> Buttons(RibbonPanel panel)
        {
            foreach (RibbonItem item in panel.GetItems())
            {
                var pulldown = item as PulldownButton;
                IEnumerable<RibbonItem> buttons = pulldown != null ? pulldown.GetItems() : new[] { item };
                foreach (PushButton button in buttons.OfType<PushButton>())
                {
                    yield return button;
                }
            }
        }

        /// <summary>Runs a button's command as the host does: availability first, then Execute.</summary>
        private static string Click(UIApplication uiApplication, PushButton button)
        {
            try
            {
                Assembly assembly = Assembly.LoadFrom(button.AssemblyName);
                if (!string.IsNullOrEmpty(button.AvailabilityClassName))
                {
                    var availability = (IExternalCommandAvailability)Activator.CreateInstance(assembly.GetType(button.AvailabilityClassName, true), true);
                    if (!availability.IsCommandAvailable(uiApplication, new CategorySet()))
                    {
                        return "not available";
                    }
                }
                var command = (IExternalCommand)Activator.CreateInstance(assembly.GetType(button.ClassName, true), true);
                string message = string.Empty;
                Result result = command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
                return string.IsNullOrEmpty(message) ? result.ToString() : result + " (" + message + ")";
            }
            catch (Exception e)
            {
                return "error: " + e.GetBaseException().Message;
            }
        }
    }
}
