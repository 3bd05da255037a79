using Autodesk.DataManagement.Addin.Framework.Services;

namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    /// <summary> The base of an add-in's host side: the active host file, which files may take property updates, and file-status changes. </summary>
    public abstract class AppConnectorAdaptor
    {
        public abstract IFile GetActiveHost();

        public abstract bool CanUpdateProperties(IFile file);

        public abstract void Dispose();

        public virtual void OnFileStatusChanged(object sender, SingleEventArg<FileOperation> e)
        {
        }
    }
}
