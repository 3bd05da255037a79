/*
 * Wires the add-in into the Vault connectivity framework when the host starts, and removes that
 * wiring when it stops. OnStartup hooks assembly resolution, starts the request runtime with an
 * AutomatedApplication, installs the application object and its configuration, sets product
 * requirements, registers explorer types, prompts, search and property providers, and signs in
 * automatically when configured. OnShutdown unhooks the resolver, saves preferences and persisted
 * explorer settings, prepares sign-out and disposes the request runtime. OnStartup must run first,
 * because OnShutdown uses the objects it sets up.
 */
using System;
using System.Linq;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Document;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Forms.Interfaces;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Connectivity.Request.Common.Interfaces;
using Connectivity.Request.Runtime.Configuration;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Application.VaultBase;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.DataManagement.Client.Framework;
using static Autodesk.DataManagement.Client.Framework.Vault.Forms.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;
using Connectivity.Explorer.Foundation;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications
{
    internal class EdmAppProvider
    {
        FileObjectType m_fileObjectType = new FileObjectType(); //A VDF type, not a revit document type
        /// <summary>
        /// Created in OnStartup and passed to RequestRuntimeManager.Initialize; set back to null in
        /// OnShutdown.
        /// </summary>
        AutomatedApplication m_automatedApplication;

        public EdmAppProvider()
        {
        }

        /// <summary>
        /// Resolves assemblies the runtime could not find by looking for "&lt;simple name&gt;.dll"
        /// in the folder of this add-in's own assembly; returning null lets the normal load failure
        /// go ahead.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Any name containing ".XmlSerializers" gets null, so no such assembly is loaded from
            // the add-in folder even if a file for it exists there.
            if (args.Name.Contains(".XmlSerializers"))
            {
                //notice that the assembly Autodesk.Vault.EdmAddIn.Revit.AddinIOC.XmlSerializers.dll like this has no dependence, 
                //but it is existed, and will cause exception when you do not remove it
                return null;
            }
            string tempName;
            int idx = args.Name.IndexOf(',');
            if (idx > 0)
            {
                tempName = args.Name.Substring(0, idx);
            }
            else
            {
                tempName = args.Name;
            }
            string revitAddinFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string dllFullName = revitAddinFolder + System.IO.Path.DirectorySeparatorChar + tempName + ".dll";
            System.Reflection.Assembly assemblyToLoaded = null;

            if (System.IO.File.Exists(dllFullName))
            {
                // LoadFile loads from this exact path; when no file exists there, null is returned
                // instead.
                assemblyToLoaded = System.Reflection.Assembly.LoadFile(dllFullName);
            }
            return assemblyToLoaded;
        }

        /// <summary>
        /// Runs on each sign-in once OnStartup has subscribed it, so the working-folder service is
        /// updated every time a connection is made and not only at startup.
        /// </summary>
        private void VaultExplorerAppBase_AppSignin(object sender, EventArgs e)
        {
            IVaultWorkingFolder vaultWorkingFolder = ClassFactory.Resolve<IVaultWorkingFolder>();
            vaultWorkingFolder.SetServerForceWorkingFolder();
        }

        public void OnStartup()
        {
            //Create redirector application
            m_automatedApplication = new AutomatedApplication();

            //tell the connectivity app to use this redirector.  Do this early as connectivity classes rely on it being set.
            string revitAddinFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string configFile = revitAddinFolder + System.IO.Path.DirectorySeparatorChar + "Autodesk.Vault.EdmAddIn.Revit.config";
            // The resolver is attached before RequestRuntimeManager.Initialize, so dependencies
            // loaded during initialization and the rest of startup can be found next to this
            // add-in.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            RequestRuntimeManager.Initialize(null, configFile, m_automatedApplication);

            // The resolve helper is given the same config file path as the request runtime.
            global::Connectivity.Resolve.ResolveHelper.Resolver.ConfigFileName = configFile;

            global::Connectivity.Application.VaultBase.ApplicationClass appClass = new global::Connectivity.Application.VaultBase.ApplicationClass(m_automatedApplication.ApplicationName);
            appClass.Title = m_automatedApplication.ApplicationName;

            // The "ApplName" setting also supplies AutomatedApplication.ApplicationName. Here it
            // replaces the configured application name only when it is non-empty; otherwise the
            // existing value stays.
            string applicationName = ConfigUtil.GetApplicationSetting("ApplName");
            if (!string.IsNullOrEmpty(applicationName))
            {
                ApplicationConfiguration.ApplicationName = applicationName;
            }
            global::Connectivity.Common.CommonApp.Instance = appClass;

            // The preferences that OnShutdown saves are read back before anything uses them.
            ApplicationPreferences.Load();

            VaultCommon.Initialize();

            VaultExplorerAppBase.Instance.Icon = Resources.Resources.RevitApp;
            VaultExplorerAppBase.Instance.AppSignin += new EventHandler(VaultExplorerAppBase_AppSignin);//Work folder may be inconsistent with vault explorer after Switch computer's name

            ApplicationConfiguration.ApplicationIcon = Resources.Resources.RevitApp;

            // Only the Professional edition is marked Required; Vault, Workgroup and Collaboration
            // are Optional. The set is passed to the connection manager before the auto-login
            // below.
            VaultProductRequirements requirements = new VaultProductRequirements();
            requirements.Vault.Requirement = VaultProduct.Requirements.Optional;
            requirements.Workgroup.Requirement = VaultProduct.Requirements.Optional;
            requirements.Collaboration.Requirement = VaultProduct.Requirements.Optional;
            requirements.Professional.Requirement = VaultProduct.Requirements.Required;

            Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.SetProductRequirements(requirements);

            global::Connectivity.Explorer.Document.Objects.RegisterUtil.RegisterFileAndFolderPropertyProviders(m_fileObjectType);

            ExplorerApp.Application.ExplorerTypeManager.Register(new global::Connectivity.Explorer.Document.DocFolderObjectType());

            PromptMgr promptMgr = PromptMgr.Instance;
            promptMgr.RegisterPrompts();

            VaultConnectionMgr vaultConnectionMgr = VaultConnectionMgr.Instance;
            // Auto-login happens only after the types, providers and prompts above are registered,
            // so the session starts with them in place.
            if (vaultConnectionMgr.IsAutoLogin)
            {
                vaultConnectionMgr.Login(false);
            }

            IAppPreferences appPreferences = ClassFactory.Resolve<IAppPreferences>();

            IVaultFile vaultFile = ClassFactory.Resolve<IVaultFile>();

            // The flag is copied once at startup; a later change to the preference does not reach
            // this IVaultFile unless it is assigned again.
            vaultFile.IgnoreCheckInMachineNameValidation = appPreferences.IgnoreCheckInMachineNameValidation;

            ExplorerApp.Instance.Capabilities.AddCapability(Capabilities.ViewLinks, true);

            ApplicationConfiguration.CustomHelpProvider = new VDFHelpProvider();

            // Family search results and family type properties are made available by registering
            // one result provider and one property extension with the framework.
            FamilySearchResultProvider resultProvider = new FamilySearchResultProvider();
            EntityOperationRegistration.AddProvider(resultProvider);
            FamilyTypePropertyExtension propertyExtension = new FamilyTypePropertyExtension();
            PropertyExtensionRegistration.AddPropertyExtensionProvider(propertyExtension);
        }

        public void OnShutdown()
        {
            // Removing a new delegate built from the same method and instance detaches the handler
            // added in OnStartup, because delegate equality compares target and method.
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            ApplicationPreferences.Save();


            // Note : fix in 2009.  The key is to save configuration like selected columns when the Application quits.
            //In vdf 2008.  It fails to save when the Application quits.  It saves still when user open another vault, which is not good enough.
            ((global::Connectivity.Common.ApplicationClass)ExplorerApp.Application).PersistenceObjMgr.Save();

            // Sign-out preparation runs on the current connection after settings are saved and
            // before the request runtime is disposed.
            VaultExplorerAppBase.Instance.VaultManager.PreSignOut(global::Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection);

            RequestRuntimeManager.Instance.Dispose();
            m_automatedApplication = null;
        }
        
    }

    /// <summary>
    /// Describes this host to the request runtime. Its name is read from the "ApplName" setting on
    /// every access, and it requires an ADMS login. Of the optional features, it supports record
    /// only, not replay or GUI capture.
    /// </summary>
    internal class AutomatedApplication : global::Connectivity.Request.Common.Interfaces.AutomatedApplication
    {
        #region AutomatedApplication Members

        /// <summary>
        /// Name of Application
        /// </summary>
        public override string ApplicationName
        {
            get
            {
                return ConfigUtil.GetApplicationSetting("ApplName");
            }
        }

        /// <summary>
        /// Determines whether the Application supports record
        /// </summary>
        public override bool SupportsRecord
        {
            get { return true; }
        }

        /// <summary>
        /// Determines whether the Application supports replay
        /// </summary>
        public override bool SupportsReplay
        {
            get { return false; }
        }

        /// <summary>
        /// Determines whether the Application supports capturing GUI controls
        /// </summary>
        public override bool SupportsGuiDump
        {
            get { return false; }
        }

        public override bool RequiresADMSLogin
        {
            get { return true; }
        }

        #endregion
    }
}
