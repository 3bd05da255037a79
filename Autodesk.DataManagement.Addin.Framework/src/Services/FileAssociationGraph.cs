/*
 * Wraps a dependency graph of files rooted at one file and keeps a list of the associations whose
 * links the graph accepted. The list changes only when the graph reports success, so an
 * association added twice for the same parent and child is listed once.
 */
using System.Linq;
using System.Collections.Generic;

using Autodesk.DataManagement.Addin.Framework.Currency;
namespace Autodesk.DataManagement.Addin.Framework.Services
{
    public class FileAssociationGraph : IFileAssociationGraph
    {
        private DependencyGraph<IFile, IAssociation> _graph;
        private readonly List<IAssociation> _associations = new List<IAssociation>();
        public FileAssociationGraph(IFile root)
        {
            _graph = new DependencyGraph<IFile, IAssociation>(root);
        }

        public IFile Root { get { return _graph.RootNode; } }

        /// <summary>
        /// Files lists the graph's nodes, which include the root even before any association is
        /// added.
        /// </summary>
        public IEnumerable<IFile> Files { get { return _graph.Nodes; } }
        public IEnumerable<IAssociation> Associations { get { return _associations; } }

        /// <summary>
        /// The graph throws KeyNotFoundException when the parent file is not already in it.
        /// </summary>
        public bool Add(IAssociation ass)
        {
            if (_graph.AddChild(ass.Parent, ass.Child, ass))
            {
                _associations.Add(ass);
                return true;
            }
            return false;
        }
        public bool Remove(IAssociation ass)
        {
            if (_graph.RemoveChild(ass.Parent, ass.Child))
            {
                _associations.Remove(ass);
                return true;
            }
            return false;
        }
        public IEnumerable<IAssociation> GetChildren(IFile file)
        {
            return _graph.GetChildren(file).Select(p => p.Item2);
        }
        public IEnumerable<IFile> GetParents(IFile file)
        {
            return _graph.GetParents(file);
        }
    }
}
