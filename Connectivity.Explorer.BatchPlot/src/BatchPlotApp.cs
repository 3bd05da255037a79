using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.Vault;
using Connectivity.Explorer.BatchPlot.Properties;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// BatchPlotApp Base class.
    /// </summary>
    public abstract class BatchPlotApp
    {
        private static BatchPlotApp m_instance = null;

        public const string ITEM_REVISION_EXPLORER_OBJECT_TYPE_NAME = "Connectivity.Explorer.Item.ItemRevisionExplorerObject";

        /// <summary>
        /// Filled only by the PrintHandlerManager getter. Code that reads the field directly sees
        /// null until that getter has run once.
        /// </summary>
        protected IPrintHandlerMgr m_printerHandlerManager = null;

        #region IConnectionManager Interface Methods

        /// <summary>
        /// Gets a value indicating whether we have an active connection or not.
        /// </summary>
        public abstract bool IsSignedIn
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether signing in is required.
        /// </summary>
        public abstract bool RequireSignIn
        {
            get;
        }

        /// <summary>
        /// Gets a reference to the VaultExplorerConnection object
        /// </summary>
        public abstract VaultConnectionManager ConnectionManager
        {
            get;
        }

        #endregion

        #region Virtual Methods
        /// <summary>
        /// Gets a reference to the notify tray icon
        /// </summary>
        public abstract INotifyTrayIcon NotifyTrayIcon
        {
            get;
        }

        /// <summary>
        /// Initialize this application object instance. In most applications, the 
        /// implementation of this method should contain the operation to read
        /// initialization parameters from the args array and initialize itself
        /// accordingly.
        /// </summary>
        /// <param name="args">Input. A string array containing
        /// initialization parameters passed from the launch command line.</param>        
        public abstract void Initialize(string[] args);

        /// <summary>
        /// The exeuction to be performed after initialization. Command line 
        /// user interface should implement the operation warranting the life
        /// of application below in this method; windowed user interface
        /// should implement it in this method such that it will allow the 
        /// application to exit immediately after called.
        /// </summary>
        public abstract void Run();

        /// <summary>
        /// You could put your exit code here.
        /// </summary>
        public abstract void Exit();

        /// <summary>
        /// Pop up the login dialog
        /// </summary>
        public abstract void Login();

        /// <summary>
        /// Logout from current vault connection
        /// </summary>
        public abstract void Logout();

        /// <summary>
        /// Show help about dialog
        /// </summary>
        public abstract void ShowHelpAboutDialog(); 


        #endregion



        /// <summary>
        /// Get / Create the singleton App instance.
        /// </summary>
        public static BatchPlotApp Instance
        {
            get
            {
                // Lazy creation with no lock, so the first access should come from the UI thread.
                // Two threads racing here could each build an instance.
                if (m_instance == null)
                {
                    // The "batchPlotApp" app setting must name a type that Type.GetType can
                    // resolve and that has a public parameterless constructor. A type that
                    // resolves but does not derive from BatchPlotApp yields null from the cast and
                    // ends in the exception below.
                    m_instance = Type.GetType(ConfigurationManager.AppSettings["batchPlotApp"]).GetConstructor(new Type[] { }).Invoke(new object[] { }) as BatchPlotApp;
                    if (m_instance == null)
                    {
                        throw new Exception(Resources.ErrorCreatingApp);
                    }
                }
                return m_instance;
            }
        }

        public IPrintHandlerMgr PrintHandlerManager
        {
            get
            {
                if (m_printerHandlerManager == null)
                {
                    // The type comes from the "printHandlerManager" app setting and is built
                    // through its public parameterless constructor. A type that does not implement
                    // IPrintHandlerMgr leaves the field null, so the next access tries again.
                    Type printerHandlerManagerType = Type.GetType(ConfigurationManager.AppSettings["printHandlerManager"]);
              m_printerHandlerManager = printerHandlerManagerType.GetConstructor(new Type[] { }).Invoke(new object[] { }) as IPrintHandlerMgr;
                }
                return m_printerHandlerManager;
            }
        }

        /// <summary>
        /// Set by the derived class during initialization. It stays null until then, and so does
        /// the plot monitor field.
        /// </summary>
        protected PlotManagerDialog m_plotMgrDlg = null;

        /// <summary>
        /// Gets the Plot Manager dialog.
        /// </summary>
        public PlotManagerDialog PlotManagerDialog
        {
            get
            {
                return m_plotMgrDlg;
            }
        }

        protected PlotMonitorDialog m_plotMonitorDlg = null;

        /// <summary>
        /// Gets the Plot Monitor dialog.
        /// </summary>
        public PlotMonitorDialog PlotMonitorDialog
        {
            get
            {
                return m_plotMonitorDlg;
            }
        }

        /// <summary>
        /// Created on first use of PrintQueue and kept for the life of the app object.
        /// </summary>
        protected PrintQueue m_printQueue = null;

        public PrintQueue PrintQueue
        {
            get
            {
                if (m_printQueue == null)
                {
                    // The queue takes the handler manager at creation, so this first access also
                    // creates the manager.
                    m_printQueue = new PrintQueue(PrintHandlerManager);
                }
                return m_printQueue;
            }
        }

        public bool IsItemSearchAvailable
        {
            get
            {
                // Item search is offered only when the property manager holds a provider cache for
                // item revision objects.
                return ExplorerApp.PropertyManager.GetProviderCache(ITEM_REVISION_EXPLORER_OBJECT_TYPE_NAME) != null;
            }
        }

        public string DialogTitleText
        {
            get
            {
                return ExplorerApp.Instance.Title;
            }
        }

        /// <summary>
        /// This class has to be inherited.
        /// </summary>
        protected BatchPlotApp()
        {
        }
    }
}
