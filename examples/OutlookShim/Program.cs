using System;
using Autodesk.Vault.Outlook.AddIn;
using Microsoft.Office.Core;

// Does the mail client's part for the COM add-in shim: creates it as the host would from its
// ProgId, connects it, asks for the ribbon XML, loads the ribbon and presses the add-in's button.
static class Program
{
    class Ribbon : IRibbonUI
    {
        public void Invalidate() { Console.WriteLine("ribbon invalidated"); }
        public void InvalidateControl(string ControlID) { Console.WriteLine("ribbon control invalidated: " + ControlID); }
    }

    class Control : IRibbonControl
    {
        public string Id { get; set; }
        public object Context => null;
        public string Tag => null;
    }

    static void Main()
    {
        var addin = new OutlookVaultAddinWrapper();
        Array custom = new object[0];
        addin.OnConnection(new object(), Extensibility.ext_ConnectMode.ext_cm_Startup, addin, ref custom);
        addin.OnStartupComplete(ref custom);
        Console.WriteLine(addin.GetCustomUI("Microsoft.Outlook.Explorer"));
        addin.OnLoad(new Ribbon());
        var button = new Control { Id = "SaveToVault" };
        Console.WriteLine(addin.GetLabel(button) + " enabled=" + addin.GetEnabled(button) + " visible=" + addin.GetVisible(button));
        addin.OnAction(button);
        addin.OnBeginShutdown(ref custom);
        addin.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        Console.WriteLine("calls forwarded: " + string.Join(", ", Addin.Calls));
    }
}
