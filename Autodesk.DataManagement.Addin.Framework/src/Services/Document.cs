/*
 * Tracks the files a host document depends on as a graph rooted at the document's own file, with
 * each link carrying the IAssociation that created it. FileReferenced is raised when an
 * association brings a file into the graph for the first time. FileDereferenced is raised when a
 * removal prunes a file out of it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.DataManagement.Addin.Framework.Currency;

namespace Autodesk.DataManagement.Addin.Framework.Services
{
    public class Document : IDocument
    {
        DependencyGraph<IFile, IAssociation> _dependencies;
        public event EventHandler<SingleEventArg<IFile>> FileReferenced;
        public event EventHandler<SingleEventArg<IFile>> FileDereferenced;

        public Document(IDocumentId id, IFile file)
        {
            Id = id;
            File = file;
            _dependencies = new DependencyGraph<IFile, IAssociation>(File);
        }
        public IDocumentId Id { get; private set; }
        public IFile File { get; private set; }

        public IEnumerable<IFile> AllFiles
        {
            get
            {
                return _dependencies.Nodes;
            }
        }
        public bool AddAssociation(IAssociation ass)
        {
            // Holds true when the child is not yet in the graph; the lookup is made only when
            // FileReferenced has subscribers, since the value is used for nothing else.
            bool exists = false;
            if (FileReferenced != null)
            {
                exists = !_dependencies.Contains(ass.Child);
            }
            bool retVal = _dependencies.AddChild(ass.Parent, ass.Child, ass);
                        
            if (FileReferenced != null && retVal && exists)
            {
                FileReferenced(this, new SingleEventArg<IFile>(ass.Child));
            }
            return retVal; 
        }
        public bool RemoveAssociation(IAssociation ass)
        {
            bool retVal = _dependencies.RemoveChild(ass.Parent, ass.Child);
            // The child can still be present after its link is removed when another path from the
            // root reaches it, and in that case no event is raised.
            if (FileDereferenced != null && retVal && !_dependencies.Contains(ass.Child))
            {
                FileDereferenced(this, new SingleEventArg<IFile>(ass.Child));
            }
            return retVal;
        }

        public IEnumerable<IAssociation> GetChildren(IFile file, bool recursive = false)
        {
            return _dependencies.GetChildren(file).Select(p => p.Item2);
        }
        public IEnumerable<IFile> GetParents(IFile file, bool recursive = false)
        {
            return _dependencies.GetParents(file);
        }

        public bool IsFileReferenced(IFile file)
        {
            return _dependencies.Contains(file);
        }
        public override string ToString()
        {
            return File.ToString();
        }
    }
}
