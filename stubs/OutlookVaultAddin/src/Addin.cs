// Stand-in for the mail-client add-in Autodesk.Vault.Outlook.AddIn.Addin (assembly
// OutlookVaultAddin), which the shim OutlookVaultAddinWrapper loads and forwards to. The real
// add-in is absent; this one keeps the host's calls so a host or test can see what arrived.
extern alias vsinterop;
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using vsinterop::stdole;

namespace Autodesk.Vault.Outlook.AddIn
{
    public class Addin
    {
        /// <summary>Every call that reached an add-in, in order, as "Method" or "Method:argument".</summary>
        public static readonly List<string> Calls = new List<string>();

        object m_application;
        IRibbonUI m_ribbon;

        public void OnConnection(object Application, Extensibility.ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            m_application = Application;
            Calls.Add("OnConnection:" + ConnectMode);
        }

        public void OnDisconnection(Extensibility.ext_DisconnectMode RemoveMode, ref Array custom)
        {
            m_application = null;
            Calls.Add("OnDisconnection:" + RemoveMode);
        }

        public void OnAddInsUpdate(ref Array custom) { Calls.Add("OnAddInsUpdate"); }

        public void OnStartupComplete(ref Array custom) { Calls.Add("OnStartupComplete"); }

        public void OnBeginShutdown(ref Array custom) { Calls.Add("OnBeginShutdown"); }

        public string GetCustomUI(string RibbonID)
        {
            Calls.Add("GetCustomUI:" + RibbonID);
            if (RibbonID != "Microsoft.Outlook.Explorer")
                return null;
            return "<customUI xmlns=\"http://schemas.microsoft.com/office/2009/07/customui\" onLoad=\"OnLoad\">"
                + "<ribbon><tabs><tab idMso=\"TabMail\"><group id=\"VaultGroup\" getLabel=\"GetLabel\">"
                + "<button id=\"SaveToVault\" getLabel=\"GetLabel\" getEnabled=\"GetEnabled\" getVisible=\"GetVisible\""
                + " getScreentip=\"GetScreentip\" getSupertip=\"GetSupertip\" getImage=\"GetImage\" onAction=\"OnAction\"/>"
                + "</group></tab></tabs></ribbon></customUI>";
        }

        public void OnLoad(IRibbonUI ribbonUI)
        {
            m_ribbon = ribbonUI;
            Calls.Add("OnLoad");
        }

        public bool GetVisible(IRibbonControl control) { return true; }

        /// <summary>Commands need the host application handed in by OnConnection.</summary>
        public bool GetEnabled(IRibbonControl control) { return m_application != null; }

        public string GetLabel(IRibbonControl control)
        {
            return control.Id == "SaveToVault" ? "Save to Vault" : "Vault";
        }

        public string GetScreentip(IRibbonControl control) { return GetLabel(control); }

        public string GetSupertip(IRibbonControl control) { return "Saves the selected messages to the vault."; }

        public void OnAction(IRibbonControl control)
        {
            Calls.Add("OnAction:" + control.Id);
            if (m_ribbon != null)
                m_ribbon.InvalidateControl(control.Id);
        }

        public IPictureDisp GetImage(IRibbonControl control) { return null; }
    }
}
