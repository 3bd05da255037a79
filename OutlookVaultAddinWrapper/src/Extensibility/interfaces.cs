/*
 * Declares managed forms of the COM add-in interface and the two enums that tell an add-in why it
 * is connected or disconnected, so the wrapper can implement them.
 */
using Microsoft.Office.Core;
using System;
using System.Runtime.InteropServices;

namespace Extensibility {

    /// <summary>
    /// ComImport with this Guid binds the interface to the existing COM interface by its IID
    /// instead of defining a new one.
    /// </summary>
    [
        ComImport,
        Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")
    ]
    public interface IDTExtensibility2 {

        /// <summary>
        /// The DispId values fix the dispatch IDs for late-bound calls, and the IDispatch
        /// marshalling passes the host and add-in objects as automation objects.
        /// </summary>
        [DispId(1)] void OnConnection(
            [MarshalAs(UnmanagedType.IDispatch), In] object Application,
            [In] ext_ConnectMode ConnectMode,
            [MarshalAs(UnmanagedType.IDispatch), In] object AddInInst,
            [In] ref Array custom);

        [DispId(2)] void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In] ref Array custom);
        [DispId(3)] void OnAddInsUpdate([In] ref Array custom);
        [DispId(4)] void OnStartupComplete([In] ref Array custom);
        [DispId(5)] void OnBeginShutdown([In] ref Array custom);
    }

    [
        Guid("289E9AF1-4973-11D1-AE81-00A0C90F26F4")
    ]
    public enum ext_ConnectMode {
        /// <summary>
        /// Starts at 0 and counts up by one, so ext_cm_UISetup is 5.
        /// </summary>
        ext_cm_AfterStartup = 0,
        ext_cm_Startup,
        ext_cm_External,
        ext_cm_CommandLine,
        ext_cm_Solution,
        ext_cm_UISetup
    }

    [
        Guid("289E9AF2-4973-11D1-AE81-00A0C90F26F4")
    ]
    public enum ext_DisconnectMode {
        /// <summary>
        /// Numbered from 0 in the same way, so ext_dm_SolutionClosed is 3.
        /// </summary>
        ext_dm_HostShutdown = 0,
        ext_dm_UserClosed,
        ext_dm_UISetupComplete,
        ext_dm_SolutionClosed
    }
}
