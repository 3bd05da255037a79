/*
 * Manages the calling thread's default PowerShell runspace and reads loaded modules out of an
 * internal object graph. CreateDefaultRunspace leaves an opened default runspace alone. Otherwise,
 * under a lock, it installs the stored initial runspace and clears the field, or builds one
 * through CreateRunspace and opens it; CreateRunspace applies the static apartment state and
 * thread-reuse option. GetLoadedModulesFromInternalData walks an InternalBinder from its Modules
 * property to a GetModules call and wraps each returned PSModuleInfo as a PowershellObject,
 * returning null whenever a step is missing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Host;
using System.Management.Automation.Runspaces;
using System.Threading;
using PSInspect;

namespace PSInspector
{
    public class MonadShell
    {
        // Safety: hold this object when accessing _InitialRunspace field.
        private static readonly object _InitialRunspaceSync = new object();
        //Default PARTMENTStATE When the runspace is generate
        public static ApartmentState DefaultApartmentState = ApartmentState.STA;

        /// <summary>
        /// Handed over once by CreateDefaultRunspace, which then sets it back to null.
        /// </summary>
        private static Runspace _InitialRunspace = null;

        private static readonly object m_rsCreationSync = new object();

        /// <summary>
        /// hosting host
        /// </summary>
        public static PSHost DefaultPSHost;

        /// <summary>
        /// Creates a default runspace for the current thread if none is open.
        /// </summary>
        /// <param name="noThrow">
        /// True means do not throw, false means throw an error.
        /// </param>
        /// <param name="host">
        /// Host to associate with the Runspace.
        /// </param>
        public static void CreateDefaultRunspace(bool noThrow, PSHost host)
        {
            try
            {
                // A default runspace in any state other than Opened, such as closed or broken, is
                // replaced.
                if (Runspace.DefaultRunspace == null || Runspace.DefaultRunspace.RunspaceStateInfo.State != RunspaceState.Opened)
                {
                    lock (_InitialRunspaceSync)
                    {
                        if (_InitialRunspace != null)
                        {
                            // The stored runspace is installed without calling Open on it.
                            Runspace.DefaultRunspace = _InitialRunspace;
                            _InitialRunspace = null;
                        }
                        else
                        {
                            Runspace.DefaultRunspace = CreateRunspace(host);
                            Runspace.DefaultRunspace.Open();
                        }
                    }
                }
            }
            catch
            {
                // With noThrow set, any failure is swallowed and the thread may be left without an
                // opened default runspace.
                if (!noThrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Uses the static DefaultPSHost, which may be null, in which case CreateRunspace falls
        /// back to the factory's default host.
        /// </summary>
        public static void CreateDefaultRunspace(bool noThrow)
        {
            CreateDefaultRunspace(noThrow, DefaultPSHost);
        }

        /// <summary>
        /// generates the new Runspace base on the host.
        /// </summary>
        private static Runspace CreateRunspace(PSHost host)
        {
            lock (m_rsCreationSync)
            {
                Runspace rSpace;
                if (host == null)
                {
                    rSpace = RunspaceFactory.CreateRunspace();
                }
                else
                {
                    rSpace = RunspaceFactory.CreateRunspace(host);
                }

                // DefaultApartmentState is read when each runspace is created, so changing the
                // static field affects only runspaces created afterwards.
                rSpace.ApartmentState = DefaultApartmentState;
                rSpace.ThreadOptions = PSThreadOptions.ReuseThread;
                return rSpace;
            }
        }

        internal static Collection<PowershellObject> GetLoadedModulesFromInternalData(InternalBinder context)
        {
            if (context == null)
                return null;
            if (!context.IsPropertyExist("Modules"))
                return null;
            var modules = context.GetProperty("Modules");
            if (modules == null)
                return null;

            var moduleContext = new InternalBinder(modules);
            // Calls GetModules with a wildcard name array and false as its second argument.
            var invokeParameters = new InvokeMethodParameter("GetModules", new object[] {
                new[]{"*" },false
            });
            if (!moduleContext.IsMethodExist(invokeParameters))
                return null;
            var psModules = moduleContext.InvokeMethod(invokeParameters);
            if (psModules == null)
                return null;
            // Any result that is not exactly a List<PSModuleInfo> yields null rather than an empty
            // collection.
            var psModulesList = psModules as System.Collections.Generic.List<PSModuleInfo>;
            if (psModulesList == null)
                return null;
            var result = new Collection<PowershellObject>();
            foreach (var item in psModulesList)
            {
                // Each module is wrapped in a PSObject before becoming a PowershellObject.
                result.Add(new PowershellObject(new PSObject(item)));
            }
            return result;
        }
    }
}
