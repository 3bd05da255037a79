using System;
using System.Collections;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;

using static Connectivity.Explorer.Framework.GridState;

namespace Connectivity.Explorer.Item
{

    /// <summary>
    /// Dependency object to track other objects.
    /// </summary>
    public class Dependency
    {
        private object m_target;
        private int m_usage;

        /// <summary>
        /// Creates a Dependency that tracks another object and it's usage.
        /// </summary>
        /// <param name="target">Target object</param>
        /// <param name="usage">Usage number</param>
        public Dependency(object target, int usage)
        {
            m_target = target;
            m_usage = usage;
        }

        /// <summary>
        /// Gets what the Dependency is tracking.
        /// </summary>
        public object Target
        {
            get
            {
                return m_target;
            }
        }

        /// <summary>
        /// Gets the usage number.
        /// </summary>
        public int Usage
        {
            get
            {
                return m_usage;
            }
        }
    }

    /// <summary>
    /// A DependencyGraph tracks a directed graph of objects and their dependencies.
    /// </summary>
    public class DependencyGraph
    {
        private ArrayList m_objects;
        private Hashtable m_predecessors;
        private Hashtable m_successors;

        /// <summary>
        /// Create a DependencyGraph object.
        /// </summary>
        public DependencyGraph()
        {
            m_objects = new ArrayList();
            m_predecessors = new Hashtable();
            m_successors = new Hashtable();
        }

        /// <summary>
        /// Gets an ArrayList of objects in the graph.
        /// </summary>
        public ArrayList Objects
        {
            get
            {
                return m_objects;
            }
        }

        /// <summary>
        /// Gets the Dependencies for a predecessor object.
        /// </summary>
        /// <param name="predecessor">Predecessor</param>
        /// <returns>ArrayList of Dependency objects</returns>
        public ArrayList GetDependencies(object predecessor)
        {
            return Successors(predecessor);
        }

        /// <summary>
        /// Adds a successor of a specific predecessor.
        /// </summary>
        /// <param name="successor">Successor</param>
        /// <param name="predecessor">Predecessor</param>
        /// <param name="usage">Usage</param>
        private void AddSuccessor(object successor, object predecessor, int usage)
        {
            Dependency dependency = new Dependency(successor, usage);
            ArrayList successorList = Successors(predecessor);

            // Dependency does not override Equals, so this reference check never finds a fresh
            // instance and repeated Add calls for the same pair store duplicate entries.
            if (!successorList.Contains(dependency))
            {
                successorList.Add(dependency);
            }
        }

        /// <summary>
        /// Adds a predecessor of a specific successor.
        /// </summary>
        /// <param name="predecessor">Predecessor</param>
        /// <param name="successor">Successor</param>
        /// <param name="usage">Usage</param>
        private void AddPredecessor(object predecessor, object successor, int usage)
        {
            Dependency dependency = new Dependency(predecessor, usage);
            ArrayList predecessorList = Predecessors(successor);

            if (!predecessorList.Contains(dependency))
            {
                predecessorList.Add(dependency);
            }
        }

        /// <summary>
        /// Sort the objects in the graph so that dependencies are listed before the objects that depend on them.
        /// </summary>
        /// <returns>The sorted list of objects</returns>
        public ArrayList Sort()
        {
            ArrayList sortedObjects = new ArrayList();
            Hashtable outEdgeTable = new Hashtable();

            for (int i = 0; i < m_objects.Count; i++)
            {
                // Counts each object's outgoing edges: the number of objects it depends on. An
                // object reaches zero once all of those have been emitted.
                outEdgeTable[m_objects[i]] = Successors(m_objects[i]).Count;
            }

            ArrayList fileList = new ArrayList();
            // Each pass emits every object whose count is zero. With a cycle no count ever reaches
            // zero, so the pass finds nothing and an exception is thrown.
            while (sortedObjects.Count != m_objects.Count)
            {
                foreach (object key in outEdgeTable.Keys)
                {
                    // Keys are collected first and removed only in the loop below, because a
                    // Hashtable cannot be changed while its Keys are being enumerated.
                    if ((int)outEdgeTable[key] == 0)
                    {
                        fileList.Add(key);
                    }
                }

                if (fileList.Count == 0)
                {
                    throw new InvalidOperationException("The dependency graph contains a cycle.");
                }

                for (int i = 0; i < fileList.Count; i++)
                {
                    ArrayList predecessors = Predecessors(fileList[i]);
                    for (int j = 0; j < predecessors.Count; j++)
                    {
                        Dependency dependency = (Dependency)predecessors[j];
                        // Emitting an object frees everything that depends on it. Example: if C
                        // depends on A and B, it starts at 2 and becomes eligible after both are
                        // emitted.
                        outEdgeTable[dependency.Target] = (int)outEdgeTable[dependency.Target] - 1;
                    }

                    sortedObjects.Add(fileList[i]);
                    outEdgeTable.Remove(fileList[i]);
                }

                // Cleared so the next pass only sees objects that became eligible in this one.
                fileList.Clear();
            }

            return sortedObjects;
        }

        /// <summary>
        /// Adds an object as a predecessor of another object.
        /// </summary>
        /// <param name="predecessor">The predecessor object</param>
        /// <param name="successor">The successor object</param>
        /// <param name="usage">Usage number</param>
        public void Add(object predecessor, object successor, int usage)
        {
            // Both endpoints are registered so Sort knows the full object count, even for objects
            // that have no edges of their own.
            if (!m_objects.Contains(predecessor))
            {
                m_objects.Add(predecessor);
            }

            if (!m_objects.Contains(successor))
            {
                m_objects.Add(successor);
            }

            // The successor is stored as a predecessor-list entry and vice versa. Sort relies on
            // exactly this crosswise bookkeeping.
            AddPredecessor(predecessor, successor, usage);
            AddSuccessor(successor, predecessor, usage);
        }

        /// <summary>
        /// Gets an ArrayList of the Dependencies for a target object.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>ArrayList of Dependency objects</returns>
        private ArrayList Predecessors(object target)
        {
            // Creates an empty list on first lookup, so callers never receive null.
            if (!m_predecessors.ContainsKey(target))
            {
                m_predecessors[target] = new ArrayList();
            }

            return (ArrayList)m_predecessors[target];
        }

        /// <summary>
        /// Gets an ArrayList of the Dependencies for a successor object.
        /// </summary>
        /// <param name="target">Target</param>
        /// <returns>ArrayList of Dependency objects</returns>
        private ArrayList Successors(object target)
        {
            if (!m_successors.ContainsKey(target))
            {
                m_successors[target] = new ArrayList();
            }

            return (ArrayList)m_successors[target];
        }
    }

    /// <summary>
    /// Factory class to create and register the Item application with the Explorer.
    /// </summary>
    public class Factory
    {
        static VaultApplicationPlugin m_itemVaultPlugin;

        /// <summary>
        /// Initialize the Item application, explorer objects, and property providers.
        /// </summary>
        public static void Initialize()
        { 
            // Initialize the Vault plugin to create the Explorer ObjectTypes
            if (m_itemVaultPlugin == null)
                m_itemVaultPlugin = new VaultApplicationPlugin();
            // Runs on every call, even if the plugin already existed, before the object types are
            // read from it.
            m_itemVaultPlugin.Initialize();

            // Register the ObjectTypes with the Explorer Framework
            ArrayList explorerObjectTypes = m_itemVaultPlugin.ExplorerObjectTypes;
            if (explorerObjectTypes != null)
            {
                for (int i = 0; i < explorerObjectTypes.Count; i++)
                {
                    // Entries that are not IExplorerObjectType are skipped without any error.
                    IExplorerObjectType objectType = explorerObjectTypes[i] as IExplorerObjectType;
                    if (objectType != null)
                        ExplorerApp.Application.ExplorerTypeManager.Register(objectType);
                }
            }
        }

        /// <summary>
        /// Uninitialize the Vault plugin.
        /// </summary>
        public static void Uninitialize()
        { 
            if (m_itemVaultPlugin != null)
                m_itemVaultPlugin.Uninitialize();
        }
    }
}
