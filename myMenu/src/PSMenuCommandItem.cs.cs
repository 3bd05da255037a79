/*
 * Turns one menu configuration entry into a Vault Explorer command that runs a PowerShell script
 * when clicked. The constructor resolves the script path and optional image through the
 * configuration path service, then builds the CommandItem and hooks ExecuteHandler to its Execute
 * event. On each execution the script text is re-read only when the file's write time has moved
 * forward. The script then runs in a PowerShell instance with Vault services, the command context
 * and an Office-client flag exposed as variables. Disposing releases the loaded image.
 */
using System;
using System.Linq;
using System.Management.Automation;
using Autodesk.Connectivity.Explorer.ExtensibilityTools;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Common;
using Common.Powershell;
using Common.Vault;
using log4net;
using myMenu.Config;

namespace myMenu
{
    using System.ComponentModel;
    using System.Drawing;
    using Autodesk.Connectivity.Explorer.Extensibility;

    public class PSMenuCommandItem : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
            .DeclaringType);

        private readonly IVdsConfigurationPath _vdsConfigurationPath;
        private CommandItem _commandItem;
        private string _psModule;
        private DateTime _lastModifiedTime;
        private string _script;
        private Image _image;
        public PSMenuCommandItem(MenuItem menuItem, IVdsConfigurationPath vdsConfigurationPath)
        {
            _vdsConfigurationPath = vdsConfigurationPath;

            // SetImageFile must run before SetCommandItem, because the CommandItem reads _image
            // when it is constructed; reversing the order would leave every command without its
            // icon.
            SetPsFile(menuItem);
            SetImageFile(menuItem);

            SetCommandItem(menuItem);
        }


        private void SetImageFile(MenuItem item)
        {
            // An empty image setting or a missing file leaves _image null, so the command simply
            // has no image.
            if (String.IsNullOrEmpty(item.Image))
            {
                return;
            }
            string vdfPath = _vdsConfigurationPath.GetVaultDirectoryFile(item.Image);
            bool imageExists = FsUtils.Instance.Exists(vdfPath);

            if (!imageExists)
            {
                return;
            }
            
            try
            {
                _image = new Bitmap(vdfPath);
            }
            catch (Exception e)
            {
                log.Error($"cannot load image {vdfPath}", e);
                _image = null; 
            }
        }

        private void SetPsFile(MenuItem item)
        {
            _psModule = _vdsConfigurationPath.GetMenuDirectoryFile(item.PSFile);
        }

        private void SetCommandItem(MenuItem menuItem)
        {
            _commandItem = new CommandItem(menuItem.Id, menuItem.Label.Localize())
            {
                Hint = menuItem.Hint.Localize(),
                Description = menuItem.Description.Localize(),
                NavigationTypes = menuItem.NavigationTypes != null
                    ? menuItem.NavigationTypes.ToArray()
                    : null,
                MultiSelectEnabled = menuItem.MultiSelectEnabled,
                ToolbarPaintStyle = menuItem.ToolbarPaintStyle,
                Image = _image
            };

            _commandItem.Execute += ExecuteHandler;
        }

        /// <summary>
        /// _lastModifiedTime starts at DateTime.MinValue, so the first call reads the file whenever
        /// its write time is later than that. Later calls re-read it only when the time increases;
        /// a file restored with an older timestamp keeps the cached script.
        /// </summary>
        private void RefreshFileIfChanged()
        {
            DateTime lastTime = FsUtils.Instance.GetLastWriteTime(_psModule);
            if (_lastModifiedTime < lastTime)
            {
                log.DebugFormat("newer file detected. Old: {0}, New: {1}", _lastModifiedTime, lastTime);
                log.DebugFormat("Filename: {0}", _psModule);
                _lastModifiedTime = lastTime;
                _script = FsUtils.Instance.ReadAllText(_psModule);
            }
        }

        private void ExecuteHandler(object sender, CommandItemEventArgs args)
        {
            log.DebugFormat("commandId is {0}", _commandItem.Id);

            RefreshFileIfChanged();

            // A PowerShell instance is obtained and disposed for every execution, so the variables
            // below are set again each time.
            using (var vp = VaultPowerShell.Instance().GetPS())
            {
                var vaultContext = new CommandContextProxy(args.Context);
                WebServiceManager vault = VaultServices.Instance.WebServiceManager;
                IExplorerUtil explorerUtil = VaultServices.Instance.ExplorerUtil;
                Connection _vaultConnection = VaultServices.Instance.VaultConnection;
                MyViewCommands myViewCommands = new MyViewCommands();
                    
                // dsDiag is expected to already exist in the runspace and is used only for tracing
                // the run and its results.
                VaultDiag diag = (VaultDiag)vp.Runspace.SessionStateProxy.GetVariable("dsDiag");
                vp.Runspace.SessionStateProxy.SetVariable("vault", vault);
                vp.Runspace.SessionStateProxy.SetVariable("vaultConnection", _vaultConnection);
                vp.Runspace.SessionStateProxy.SetVariable("vaultExplorerUtil", explorerUtil);
                vp.Runspace.SessionStateProxy.SetVariable("vaultContext", vaultContext);
                vp.Runspace.SessionStateProxy.SetVariable("myview", myViewCommands);
                // The same MyViewCommands object is published under two variable names, so scripts
                // can use either.
                vp.Runspace.SessionStateProxy.SetVariable("dsCommands", myViewCommands);

                VaultOffice vaultOffice = ServiceLocator.Instance.Get<VaultOffice>();
                bool isOfficeClient = vaultOffice.IsOfficeClient();
                vp.Runspace.SessionStateProxy.SetVariable("_IsOfficeClient", isOfficeClient);

                // The script is added only after all variables are set, so it can reference them
                // directly.
                vp.AddScript(_script);
                try
                {
                    diag.Trace($@"============Executing {_commandItem.Label}");
                    var output = vp.Invoke();
                    if (output.Count > 0)
                    {
                        diag.Trace($@"============Results================");
                        // Each result is traced by its BaseObject, the value wrapped by the
                        // PSObject.
                        output.ToList().ForEach(a => { diag.Trace(a.BaseObject); });
                    }
                    diag.Trace($@"===================================");
                }
                catch (RuntimeException r)
                {
                    log.Error("error while executing menu command",r);
                }
            }
        }

        public CommandItem CommandItem => _commandItem;

        public void Dispose() 
        {
            Dispose(true); 
            GC.SuppressFinalize(this);
        } 

        protected virtual void Dispose(bool disposing) 
        { 
            // When called from the finalizer (disposing false), the Image is not touched and only
            // the reference is cleared.
            if(disposing && _image != null) 
            { 
                _image.Dispose(); 
            } 
            _image = null; 
        } 

        ~PSMenuCommandItem() 
        { 
            Dispose(false); 
        }
    }
}
