// Does the Inventor host's part for the sign-in add-in (059): loads the add-in by path, activates
// its add-in server with the host stand-in's application, registers the document-server add-in
// with the add-in's session and creates the explorer application object, as that add-in's glue
// (144, not built) does, raises the host's "ready" event (which
// signs in automatically when a sign-in with automatic log-in is remembered) and presses the
// buttons named on the command line, in order, printing the session's state after each.
// Mono answers Process.MainWindowHandle with none; the example answers with a host main window,
// as the host's process would, so the content sign-in shows its dialog.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using Connectivity.InventorAddin.EdmAddin;
using HarmonyLib;
using Inventor;

namespace InventorHostExample
{
    public static class Program
    {
        // The host's main window: the add-ins ask the process for it (Process.MainWindowHandle), which
        // Mono always answers with none, so the example makes the process answer with this window.
        private static readonly Form MainWindow = new Form { Text = "Inventor" };

        private static bool MainWindowHandle(ref IntPtr __result)
        {
            __result = MainWindow.Handle;
            return false;
        }

        public static int Main(string[] args)
        {
            new Harmony("InventorHostExample").Patch(AccessTools.PropertyGetter(typeof(Process), nameof(Process.MainWindowHandle)),
                prefix: new HarmonyMethod(typeof(Program), nameof(MainWindowHandle)));
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            Assembly addIn = Assembly.LoadFrom(Path.Combine(folder, "Connectivity.InventorAddin.EdmAddin.dll"));
            Type serverType = addIn.GetTypes().Single(t => typeof(ApplicationAddInServer).IsAssignableFrom(t) && !t.IsAbstract);
            ApplicationAddInServer server = (ApplicationAddInServer)Activator.CreateInstance(serverType);

            HostApplication app = new HostApplication();
            server.Activate(new HostAddInSite(app), true);
            Console.WriteLine("Activated " + serverType.FullName);
            foreach (Ribbon ribbon in app.UserInterfaceManager.Ribbons)
                Console.WriteLine("  ribbon " + ribbon.InternalName + ": " + string.Join(", ", ribbon.RibbonTabs.Cast<RibbonTab>().Select(t => t.InternalName)));

            EdmSecurity.Instance.RegisterAddin(new Guid("00000000-0000-0000-0000-000000000144"), "InventorVaultAddin", null, false);
            new Connectivity.Application.VaultBase.ApplicationClass("Inventor");
            app.RaiseReady();
            PrintState(app);

            foreach (string button in args)
            {
                HostButtonDefinition definition = (HostButtonDefinition)app.CommandManager.ControlDefinitions[button];
                Console.WriteLine("Press " + button + (definition.Execute() ? "" : " (disabled)"));
                PrintState(app);
            }

            server.Deactivate();
            return 0;
        }

        private static void PrintState(HostApplication app)
        {
            EdmSecurity security = EdmSecurity.Instance;
            Console.WriteLine("  signed in: " + security.IsSignedIn() + (security.IsSignedIn() ? " as " + security.VaultConnection.UserName + " on " + security.VaultConnection.Server + "/" + security.VaultConnection.Vault : ""));
            if (security.SeparateLogin)
                Console.WriteLine("  content signed in: " + security.IsCCSignedIn() + (security.IsCCSignedIn() ? " as " + security.ContentConnection.UserName + " on " + security.ContentConnection.Server : ""));
            Console.WriteLine("  enabled: " + string.Join(", ", app.CommandManager.ControlDefinitions.Cast<ControlDefinition>()
                .Where(d => d.Enabled && d.InternalName.EndsWith("CmdIntName")).Select(d => d.InternalName)));
        }
    }
}
