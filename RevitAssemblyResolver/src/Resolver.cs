using System;
using System.IO;
using System.Reflection;

namespace RevitAssemblyResolver;

/// <summary>
/// This class is used to help resolve Revit assemblies from a Revit installation directory.
/// It allows code that references the Revit API to be run outside of Revit.
/// </summary>
public class Resolver : IDisposable
{
    /// <summary>
    /// Original value of the Path environment variable
    /// </summary>
    private string m_oldPath;

    /// <summary>
    ///Revit installation directory
    /// </summary>
    private string m_RevitDir;

    /// <summary>
    /// Revit assemblies being resolved.
    /// </summary>
    private static readonly string[] RevitAssemblies = new string[]
    {
        "RevitAPI.dll",
        "RevitNET.dll"
    };

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="revitDir">Revit installation directory</param>
    /// <remarks>
    /// It also ensures that the output directory doesn't contain any Revit assemblies,
    /// which in some corner cases may cause new ambiguity.
    /// </remarks>
    public Resolver(string revitDir)
    {
        if (!Directory.Exists(revitDir))
        {
            throw new ArgumentException(string.Format("The specified directory {0} doesn't exist.", revitDir));
        }

        string assName;
        if (!isAllRevitAssembliesInSpecifiedDir(revitDir, out assName))
        {
            throw new ArgumentException(string.Format("Revit assembly {0} was not found in the specified directory {1}.", assName, revitDir));
        }

        var executingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        // Returning early leaves m_oldPath null and registers no handler, so Dispose changes
        // nothing and the Path variable is left untouched. Path.GetDirectoryName(revitDir) covers
        // running from the folder just above the installation; a trailing separator on revitDir
        // would make that parent the installation folder itself.
        if (String.Compare(executingDir, revitDir, ignoreCase: true) == 0 ||
            String.Compare(executingDir, Path.GetDirectoryName(revitDir), ignoreCase: true) == 0)
        {
            //We don't need to resolve assemblies in this specific case.
            return;
        }

        // A copy beside the executable would be found by normal probing first, so two copies of
        // the same assembly could end up in play.
        if (isExecutingDirContainsAnyRevitAssembly(executingDir, out assName))
        {
            throw new InvalidOperationException(string.Format("The executing directory {0} already contains Revit assembly {1}, which is not allowed. Please make sure you uncheck 'Copy local' for all Revit assemblies your application references.", executingDir, assName));
        }

        m_RevitDir = revitDir;
        m_oldPath = Environment.GetEnvironmentVariable("Path");
        var dlls = "Path";
        // The installation folder goes first so native libraries loaded by the Revit assemblies
        // are found there before any other folder on the existing Path; an empty Path becomes just
        // revitDir.
        var dirs = !String.IsNullOrEmpty(m_oldPath) ? (revitDir + Path.PathSeparator + m_oldPath)
            : revitDir;
        Environment.SetEnvironmentVariable(dlls, dirs);
        try
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // The handler runs only after normal probing fails, so it never overrides an assembly
            // the runtime can already find.
            currentDomain.AssemblyResolve += new ResolveEventHandler(currentDomain_AssemblyResolve);
        }
        catch (Exception ex)
        {
            // Restores the process Path if subscribing fails, so a failed constructor leaves no
            // change behind.
            Environment.SetEnvironmentVariable("Path", m_oldPath);
            throw ex;
        }
    }

    /// <summary>
    /// Implements IDisposable, restore old Path enviroment and unsubscribe for AssemblyResolve event.
    /// </summary>
    public void Dispose()
    {
        // Removing a new delegate works because delegates compare equal by target and method, so
        // this unsubscribes the handler added by the constructor.
        AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(currentDomain_AssemblyResolve);
        if (m_oldPath != null)
        {
            Environment.SetEnvironmentVariable("Path", m_oldPath);
        }
    }

    /// <summary>
    /// AssemblyResolve event handler to resolve Revit assemblies.
    /// </summary>
    private Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        var assemblyName = args.Name;
        if (assemblyName.Contains(","))
        {
            // "RevitAPI, Version=..., Culture=neutral" becomes "RevitAPI.dll"; only the simple
            // name is used, so version and culture are ignored.
            assemblyName = assemblyName.Substring(0, args.Name.IndexOf(",")) + ".dll";
        }
        else
        {
            assemblyName = assemblyName + ".dll";
        }

        var loc = Path.Combine(m_RevitDir, assemblyName);
        if (!File.Exists(loc))
        {
            // Falls back to the SDA\bin subfolder; returning null lets other handlers or the
            // runtime report the load failure.
            loc = Path.Combine(m_RevitDir, @"SDA\bin", assemblyName);
            if (!File.Exists(loc))
            {
                return null;
            }
        }

        var assembly = Assembly.LoadFrom(loc);
        if (assembly == null)
        {
            throw new FileLoadException(string.Format("Failed to load {0} from {1}.", assemblyName, m_RevitDir));
        }

        return assembly;
    }

    private bool isExecutingDirContainsAnyRevitAssembly(string executingDirectory, out string assemblyName)
    {
        foreach (string assName in RevitAssemblies)
        {
            if (File.Exists(Path.Combine(executingDirectory, assName)))
            {
                assemblyName = assName;
                return true;
            }
        }
        assemblyName = null;
        return false;

    }

    private bool isAllRevitAssembliesInSpecifiedDir(string revitDir, out string assemblyName)
    {
        foreach (string assName in RevitAssemblies)
        {
            // Reports the first missing assembly in RevitAssemblies order.
            if (!File.Exists(Path.Combine(revitDir, assName)))
            {
                assemblyName = assName;
                return false;
            }
        }
        assemblyName = null;
        return true;

    }
}
