/*
 * Exposes a COM-registered Office add-in object that passes every extensibility and ribbon call on
 * to an instance of a type loaded at runtime from a separate assembly. The constructor loads that
 * assembly and creates one instance, which all later calls share. Each method looks up the
 * same-named public method on the loaded type by reflection, packs its parameters into an object
 * array in declaration order, invokes it, and casts the result back to the interface's return
 * type. OnConnection also sets a license environment flag after forwarding.
 */
using Microsoft.Office.Core;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using stdole;

namespace Autodesk.Vault.Outlook.AddIn {

    /// <summary>
    /// The Guid and ProgId are the COM identity under which the host creates this wrapper; the
    /// loaded type is reached only through reflection.
    /// </summary>
    [
        Guid("D5DB2991-8CA7-4F75-8FF9-E49189F3DF43"),
        ProgId("OutlookVaultAddinApp.Addin")
    ]
    public class OutlookVaultAddinWrapper : Extensibility.IDTExtensibility2, IRibbonExtensibility {

        /// <summary>
        /// Resolved once by full name in the constructor; every method looks up its same-named
        /// target on it at call time, with no caching.
        /// </summary>
        Type m_realType;
        /// <summary>
        /// Every call goes to this one instance, so any state it keeps carries across the
        /// connection, ribbon and shutdown calls.
        /// </summary>
        object m_realObject;

        public OutlookVaultAddinWrapper() {
            // Assembly.Load resolves this display name through the runtime's normal probing; if
            // loading or instance creation throws, the exception leaves the constructor and the
            // COM object is not created.
            var realAssembly = Assembly.Load("OutlookVaultAddin");
            m_realType = realAssembly.GetType("Autodesk.Vault.Outlook.AddIn.Addin");
            m_realObject = Activator.CreateInstance(m_realType);
        }

        public void OnConnection(object Application, Extensibility.ext_ConnectMode ConnectMode, object AddInInst, ref Array custom) {
            var OnConnection = m_realType.GetMethod("OnConnection");
            var args = new object[] { Application, ConnectMode, AddInInst, custom };
            OnConnection.Invoke(m_realObject, args);
            // Runs only after the forwarded OnConnection returns, since an exception from Invoke,
            // wrapped in TargetInvocationException, ends the method before this line.
            Autodesk.Connectivity.WebServices.LicenseManager.Instance.SetIsEnvironmentEnabled();
        }

        public void OnDisconnection(Extensibility.ext_DisconnectMode RemoveMode, ref Array custom) {
            var OnDisconnection = m_realType.GetMethod("OnDisconnection");
            var args = new object[] { RemoveMode, custom };
            OnDisconnection.Invoke(m_realObject, args);
        }

        public void OnAddInsUpdate(ref Array custom) {
            var OnAddInsUpdate = m_realType.GetMethod("OnAddInsUpdate");
            var args = new object[] { custom };
            OnAddInsUpdate.Invoke(m_realObject, args);
        }

        public void OnStartupComplete(ref Array custom) {
            var OnStartupComplete = m_realType.GetMethod("OnStartupComplete");
            var args = new object[] { custom };
            OnStartupComplete.Invoke(m_realObject, args);
        }

        public void OnBeginShutdown(ref Array custom) {
            var OnBeginShutdown = m_realType.GetMethod("OnBeginShutdown");
            var args = new object[] { custom };
            OnBeginShutdown.Invoke(m_realObject, args);
        }

        /// <summary>
        /// Office loads the returned ribbon XML, which comes from the loaded type unchanged; later
        /// ribbon callbacks named in it reach the methods below.
        /// </summary>
        public string GetCustomUI(string RibbonID) {
            var GetCustomUI = m_realType.GetMethod("GetCustomUI");
            var args = new object[] { RibbonID };
            return (string)GetCustomUI.Invoke(m_realObject, args);
        }

        public void OnLoad(IRibbonUI ribbonUI) {
            var OnLoad = m_realType.GetMethod("OnLoad");
            var args = new object[] { ribbonUI };
            OnLoad.Invoke(m_realObject, args);
        }

        /// <summary>
        /// Invoke returns the result boxed, so the cast unboxes it; the other control callbacks
        /// likewise pass the same control straight through.
        /// </summary>
        public bool GetVisible(IRibbonControl control) {
            var GetVisible = m_realType.GetMethod("GetVisible");
            var args = new object[] { control };
            return (bool)GetVisible.Invoke(m_realObject, args);
        }

        public bool GetEnabled(IRibbonControl control) {
            var GetEnabled = m_realType.GetMethod("GetEnabled");
            var args = new object[] { control };
            return (bool)GetEnabled.Invoke(m_realObject, args);
        }

        public string GetLabel(IRibbonControl control) {
            var GetLabel = m_realType.GetMethod("GetLabel");
            var args = new object[] { control };
            return (string)GetLabel.Invoke(m_realObject, args);
        }

        public string GetScreentip(IRibbonControl control) {
            var GetScreentip = m_realType.GetMethod("GetScreentip");
            var args = new object[] { control };
            return (string)GetScreentip.Invoke(m_realObject, args);
        }

        public string GetSupertip(IRibbonControl control) {
            var GetSupertip = m_realType.GetMethod("GetSupertip");
            var args = new object[] { control };
            return (string)GetSupertip.Invoke(m_realObject, args);
        }

        public void OnAction(IRibbonControl control) {
            var OnAction = m_realType.GetMethod("OnAction");
            var args = new object[] { control };
            OnAction.Invoke(m_realObject, args);
        }

        /// <summary>
        /// IPictureDisp is the OLE picture type that ribbon image callbacks return to Office.
        /// </summary>
        public IPictureDisp GetImage(IRibbonControl control) {
            var GetImage = m_realType.GetMethod("GetImage");
            var args = new object[] { control };
            return (IPictureDisp)GetImage.Invoke(m_realObject, args);
        }

    }
}
