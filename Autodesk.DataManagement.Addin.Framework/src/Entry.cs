/*
 * Static front door that forwards every member to the process-wide Root.SharedInstance, so the
 * first use of any member creates that shared Root with its default name. A host calls Init to
 * name the application, reads or sets presentation settings, and calls Shutdown when it exits.
 * Icon, font, profile and dialog title are not stored here: each accessor reads or writes the
 * shared Root's Options.
 */
using System;
using Autodesk.DataManagement.Addin.Framework.Services;
using Autodesk.DataManagement.Addin.Framework.Currency;
using System.Drawing;
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Forms.Services;

namespace Autodesk.DataManagement.Addin.Framework
{
    public static class Entry
    {
        public static void Init(string appName)
        {
            // Init renames the existing shared Root rather than building a new one, so options,
            // the connector or controllers set before Init are kept.
            Root.SharedInstance.Init(appName);
        }
        public static void Shutdown()
        {
            // The heartbeat is stopped before Root.Shutdown saves preferences and disconnects the
            // data controllers.
            global::Connectivity.Explorer.Framework.CIPService.GetInstance().KillHeartBeat();
            Root.SharedInstance.Shutdown();
        }

        public static string AppName
        {
            get { return Root.SharedInstance.Name; }
        }

        public static Version AppVersion
        {
            get { return Root.SharedInstance.Version;  }
        }
        
        public static Icon AppIcon
        {
            get { return Root.SharedInstance.Options.Icon;  }
            set { Root.SharedInstance.Options.Icon = value; }
        }

        public static Font AppFont
        {
            get { return Root.SharedInstance.Options.Font; }
            set { Root.SharedInstance.Options.Font = value; }
        }

        public static string Profile
        {
            get { return Root.SharedInstance.Options.Profile; }
            set { Root.SharedInstance.Options.Profile = value; }
        }

        public static string DialogTitle
        {
            get { return Root.SharedInstance.Options.DialogTitle; }
            set { Root.SharedInstance.Options.DialogTitle = value; }            
        }

        public static IApplicationPreferencesService Preferences
        {
            get { return Options.Preferences; }
        }

        public static Options Options
        {
            get { return Root.SharedInstance.Options; }
        }


        public static IAppConnector AppConnector
        {
            get { return Root.SharedInstance.AppConnector; }
            set { Root.SharedInstance.AppConnector = value; }
        }

        public static IDataController ActiveDataController
        {
            // With the built-in manager that the shared Root uses, reading does not return null:
            // when no controller is active, a default one is created on demand. The setter accepts
            // controllers that were never registered by name.
            get { return Root.SharedInstance.DataCtrlManager.Active; }
            set { Root.SharedInstance.DataCtrlManager.Active = value; }
        }
    }
}
