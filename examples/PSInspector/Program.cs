using System;
using System.Management.Automation.Runspaces;
using PSInspector;

// Does a script host's part for the inspector: opens the default runspace, gives it a few
// variables and inspects it, the row named by the first argument (default "folder") focused.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        MonadShell.CreateDefaultRunspace(false);
        Runspace runspace = Runspace.DefaultRunspace;
        runspace.SessionStateProxy.SetVariable("folder", new System.IO.DirectoryInfo(Environment.CurrentDirectory));
        runspace.SessionStateProxy.SetVariable("names", new[] { "alpha", "beta" });
        runspace.SessionStateProxy.SetVariable("started", DateTime.Now);
        new Inspector(runspace).Inspect(args.Length > 0 ? args[0] : "folder");
    }
}
