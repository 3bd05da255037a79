/*
 * Builds and holds one shared instance for each class marked with ActiveClassAttribute. Init scans
 * a fixed list of assemblies and then the executing assembly. It files each marked class under its
 * declared interface, keyed by the class's short name, and records the interface types taken by
 * its first public constructor. _ActivateClassInstances then builds instances in dependency order,
 * passing earlier instances as constructor arguments. Resolve runs Init on first use under a lock
 * and hands back the stored instance rather than a new one. Release disposes those instances and
 * is hooked to process exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;

namespace Autodesk.Vault.EdmAddIn.Revit
{
    public class ClassFactory
    {
       

        /// <summary>
        /// Serialises the first Init call made from Resolve when several threads resolve at once.
        /// </summary>
        private static readonly object _syncObject = new object();

        /// <summary>
        /// Set true only as the last step of Init, so if Init throws it stays false and the next
        /// Resolve runs Init again.
        /// </summary>
        private static bool _initialized = false;

        /// <summary>
        /// Interface type mapped to (class short Name mapped to class type); two classes under one
        /// interface must differ in Name, because namespaces are not part of the key.
        /// </summary>
        private static Dictionary<Type, Dictionary<string, Type>> _interfaceToTypes;

        /// <summary>
        /// Class type mapped to the ordered interface types of its constructor parameters; its
        /// count is compared with _classDepot's count to tell when activation is done.
        /// </summary>
        private static Dictionary<Type, List<Type>> _typeToArguments;

        /// <summary>
        /// Simple assembly names Init tries in this order, matched case-insensitively against
        /// loaded assemblies.
        /// </summary>
        private static List<string> _AssemblyNameList = new List<string>()
        {
            //the following order is for resolving dependent preference
            "Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils",
            "Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils",
            "Autodesk.Vault.EdmAddIn.Revit.RevitFileReferenceHandler",
            "Autodesk.Vault.EdmAddIn.Revit"
        };

        /// <summary>
        /// Class type mapped to its single instance, filled only during activation and read by
        /// Resolve and Release.
        /// </summary>
        private static Dictionary<Type, object> _classDepot;

        #region public method

        #region ResolveClass

        /// <summary>
        /// resolve the class instance which has been activated before with ActiveClass attribute. 
        /// named non-native class can be resolved with parameters.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="className">class name or inheriting class name</param>
        /// <returns></returns>
        public static T Resolve<T>(string className)
        {
            // Double-checked test: only the first caller pays for the lock, and the second test
            // stops a waiting thread from running Init again.
            if (!_initialized)
            {
                lock (_syncObject)
                {
                    if (!_initialized)
                    {
                        Init();
                    }
                }
            }
            Type interfaceType = typeof(T);
            //if the interfaceType is registered in class factory
            //usually, the interfae has been already registered. But if this interface class is defined in the module which 
            //hasn't been loaded, there is no way to restict the using of class factory for a long run.
            if (!_interfaceToTypes.ContainsKey(interfaceType))
            {
                throw new IOCException(string.Format("{0} is not in the IOC", interfaceType.ToString()));
            }
            //this interface mapping to classes
            var classes = _interfaceToTypes[interfaceType];
            if (classes.Count == 0)
            {
                throw new IOCException(string.Format("No IOC class implemented the interface {0}", interfaceType.ToString()));
            }
            // Example: if IFoo maps {"A": A, "B": B}, an empty name throws here, "B" returns B's
            // instance and "C" throws below; with only {"A": A}, an empty name returns A's
            // instance.
            if (string.IsNullOrEmpty(className) && classes.Count > 1)
            {
                throw new IOCException(string.Format("Cannot resolve class type for interface {0} due to multiple class implemented it", interfaceType.ToString()));
            }
            if (!string.IsNullOrEmpty(className) && !classes.ContainsKey(className))
            {
                throw new IOCException(string.Format("No IOC class named {0} implemented the interface {1}", className, interfaceType.ToString()));
            }
            //choose the class type
            Type classType = null;
            if (string.IsNullOrEmpty(className))
            {
                classType = classes.Values.FirstOrDefault();
            }
            else
            {
                classType = classes[className];
            }
            // Keyed by class type, so every interface that resolves to the same class gets the
            // same object.
            if (!_classDepot.ContainsKey(classType))
            {
                throw new IOCException(string.Format("ICO does not create instance for {0}", classType.ToString()));
            }
            var result = _classDepot[classType];
            return (T)result;
        }

        /// <summary>
        /// An empty name requires the interface to have exactly one registered class.
        /// </summary>
        public static T Resolve<T>()
        {
            return Resolve<T>(string.Empty);
        }
        #endregion 

        public static void RegisterClass(Type classType, ActiveClassAttribute activeClassAttribute)
        {
            // Only the first entry of the returned constructor array is inspected; a class with no
            // public instance constructor is recorded with no arguments.
            var ctors = classType.GetConstructors(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            List<Type> arguments = new List<Type>();
            if (ctors.Length > 0)
            {
                var parameters = ctors[0].GetParameters();
                foreach (var parameter in parameters)
                {
                    var parameterType = parameter.ParameterType;
                    // Every constructor parameter must be an interface, because activation can
                    // only supply arguments by looking up registered interfaces.
                    if (!parameterType.IsInterface)
                    {
                        throw new IOCException(string.Format("{0} type's argument {1} is not a interface", classType.ToString(), parameterType.ToString()));
                    }
                    arguments.Add(parameterType);
                }
            }
            // The first class registered for an interface creates that interface's name table.
            if (!_interfaceToTypes.ContainsKey(activeClassAttribute.ImplementedInterface))
            {
                _interfaceToTypes.Add(activeClassAttribute.ImplementedInterface, new Dictionary<string, Type>());
            }
            var interfaceReg = _interfaceToTypes[activeClassAttribute.ImplementedInterface];
            if (interfaceReg.ContainsKey(classType.Name))
            {
                throw new IOCException(string.Format("the class name {0} for interface {1} is already in IOC", classType.Name, activeClassAttribute.ImplementedInterface.ToString()));
            }
            if (interfaceReg.Values.Where(type => type == classType).SingleOrDefault() != null)
            {
                //this case is impossible, as class name is the key.
                throw new IOCException(string.Format("the class type {0} for interface {1} is already in IOC", classType.ToString(), activeClassAttribute.ImplementedInterface.ToString()));
            }
            interfaceReg.Add(classType.Name, classType);
            // A class type can have only one entry here, so registering it again, even under
            // another interface, makes Add throw ArgumentException.
            _typeToArguments.Add(classType, arguments);
        }

        public static void Init()
        {
            // Makes Release run when the process exits.
            AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
            // Each call starts from fresh tables, discarding anything registered or built by an
            // earlier call.
            _interfaceToTypes = new Dictionary<Type, Dictionary<string, Type>>();
            _classDepot= new Dictionary<Type, object>();//key=type, value=instance
            _typeToArguments = new Dictionary<Type, List<Type>>();//key: class type, value: ctor parameters
            var executingAssembly = Assembly.GetExecutingAssembly();
            // Directory searched for the listed DLLs when they are not already loaded.
            var currentDir = Path.GetDirectoryName(executingAssembly.Location);
            // A snapshot taken before any Load below, so each listed name is checked against the
            // assemblies that were loaded when Init began.
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assemblyName in _AssemblyNameList)
            {
                bool assemblyNotLoaded = true;
                foreach (Assembly assembly in assemblies)
                {
                    if (string.Compare(assembly.GetName().Name, assemblyName, true) == 0)
                    {
                        _RegisterAssembly(assembly);
                        assemblyNotLoaded = false;
                        break;
                    }
                }
                // A listed assembly is loaded from disk only if its DLL sits beside the executing
                // assembly; if the file is absent, the name is skipped without error.
                if (assemblyNotLoaded && File.Exists(Path.Combine(currentDir, string.Format("{0}.dll", assemblyName))))
                {
                    var processName = Process.GetCurrentProcess().ProcessName;
                    // The three names listed here load only in a process named "Revit"
                    // (case-insensitive); any other listed name, here only RevitCommonUtils, loads
                    // in any process.
                    if (!(string.Compare(assemblyName, "Autodesk.Vault.EdmAddIn.Revit", true) == 0 
                        || string.Compare(assemblyName, "Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils", true) == 0
                        || string.Compare(assemblyName, "Autodesk.Vault.EdmAddIn.Revit.RevitFileReferenceHandler", true) == 0)
                        || string.Compare(processName, "Revit", true) == 0)
                    {
                        try
                        {
                            // Loads by assembly name rather than file path; any failure is
                            // rethrown as IOCException with the original as the inner exception.
                            _RegisterAssembly(AppDomain.CurrentDomain.Load(assemblyName));
                        }
                        catch (Exception e)
                        {
                            throw new IOCException(string.Format("cannot find {0}", assemblyName), e);
                        }
                    }
                }
            }
            // The executing assembly is registered after the listed ones, and every instance is
            // built before Init reports success.
            _RegisterAssembly(executingAssembly);  
            _ActivateClassInstances();
            _initialized = true;
        }


        /// <summary>
        /// Dispose errors are swallowed so that one failure doesn't stop the rest; the depot is not
        /// cleared, so Resolve still returns the disposed objects.
        /// </summary>
        public static void Release()
        {
            foreach (var instance in _classDepot.Values)
            {
                var disposeObj = instance as IDisposable;
                if (disposeObj != null)
                {
                    try
                    {
                        disposeObj.Dispose();
                    }
                    catch (Exception)
                    {
                        //swallow it
                    }
                }
            }
        }

        #endregion

        #region private method

        private static void _RegisterAssembly(Assembly assebmly)
        {
            // GetTypes throws ReflectionTypeLoadException if any type in the assembly can't load,
            // and that exception propagates out of Init.
            var types = assebmly.GetTypes();
            foreach (Type type in types)
            {
                // This overload searches inherited attributes, and the attribute keeps the default
                // Inherited setting, so a subclass of a marked class is registered too, under the
                // same interface.
                var activeAttribute = Attribute.GetCustomAttribute(type, typeof(ActiveClassAttribute)) as ActiveClassAttribute;
                if (activeAttribute != null)
                {
                    RegisterClass(type, activeAttribute);          
                }
            }
        }


        /// <summary>
        /// Repeated passes build every class whose arguments already exist; each pass must build at
        /// least one class or activation throws.
        /// </summary>
        private static void _ActivateClassInstances()
        {
            // Example: if C(IA) is visited before A(), the first pass builds only A and the second
            // builds C, passing it A's instance.
            while (_typeToArguments.Count > _classDepot.Count)
            {
                //resolve type dependent and new instance
                var unResolvedTypes = _typeToArguments.Keys.Where(classType => !_classDepot.Keys.Contains(classType)).ToList();
                bool everyClassCannotActivateDueToLoopReference = true;
                foreach (var classType in unResolvedTypes)
                {
                    var ctorParameters = _typeToArguments[classType];
                    bool argumentNotStantiated = false;
                    List<object> args = new List<object>();
                    foreach (var parameter in ctorParameters)
                    {
                        // An argument interface must be registered and must map to exactly one
                        // class, or activation fails at once without deferring.
                        if (!_interfaceToTypes.ContainsKey(parameter))
                        {
                            throw new IOCException(string.Format("cannot new the instance for class type {0} due to its parameter type {1} is not in IOC ", classType.ToString(), parameter.ToString()));
                        }
                        if (_interfaceToTypes[parameter].Count != 1)
                        {
                            throw new IOCException(string.Format("cannot new the instance for class type {0} due to {1} classes in IOC for parameter type {2}", classType.ToString(), _interfaceToTypes[parameter].Count, parameter.ToString()));
                        }
                        var parameterType = _interfaceToTypes[parameter].Values.FirstOrDefault();
                        // That dependency is not built yet, so this class waits for a later pass.
                        if (!_classDepot.ContainsKey(parameterType))
                        {
                            argumentNotStantiated = true;
                            break;
                        }
                        else
                        {
                            args.Add(_classDepot[parameterType]);
                        }
                    }
                    if (!argumentNotStantiated)
                    {
                        //every parameter has been resolved and can create intance
                        object instance = null;
                        if (args.Count == 0)
                        {
                            instance = Activator.CreateInstance(classType);
                        }
                        else
                        {
                            instance = Activator.CreateInstance(classType, args.ToArray());
                        }
                        _classDepot.Add(classType, instance);
                        everyClassCannotActivateDueToLoopReference = false;
                    }
                }
                // When no class was built in a whole pass, each remaining class depends on a
                // cycle, for example A(IB) with B(IA); all unbuilt types are listed in the
                // message.
                if (everyClassCannotActivateDueToLoopReference)
                {
                    throw new IOCException(string.Format("there is a loop reference inside it. {0} ", string.Join(", ", unResolvedTypes)));
                }
            }
        }


        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            Release();
        }
        #endregion



    }
}
