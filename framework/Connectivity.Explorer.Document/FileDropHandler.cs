/*
 * Routes drag-and-drop on a file to two static handlers that a plug-in can set. Each
 * FileExplorerObject hands out a FileDropHandler bound to itself. CanDrop and OnDrop read the
 * dragged selection from the data's "VaultDataFormat" entry and pass it, with the target file, to
 * those handlers. Because the handlers are static, one setting serves every file.
 */
using System.Collections;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Takes what is dropped on a file: the handlers a plug-in sets decide what may be dropped
    /// and what a drop does; with none set nothing may be dropped.
    /// </summary>
    public class FileDropHandler : IExplorerDropHandler
    {
        public delegate DragDropEffects CanDropHandler(Control sourceControl, FileExplorerObject dropTarget, IList dragEntities);

        public delegate void OnDropHandler(FileExplorerObject dropTarget, IList dragEntities);

        public static CanDropHandler FileCanDropHandler { get; set; }

        public static OnDropHandler FileOnDropHandler { get; set; }

        private readonly FileExplorerObject m_dropTarget;

        public FileDropHandler(FileExplorerObject dropTarget)
        {
            m_dropTarget = dropTarget;
        }

        public DragDropEffects CanDrop(IDataObject data, out DragDropEffects allAvailableEffects)
        {
            VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;
            allAvailableEffects = DragDropEffects.None;
            // The handler's answer is both the out value and the result. Without vault data or a
            // handler, both are None.
            if (format != null && FileCanDropHandler != null)
                allAvailableEffects = FileCanDropHandler(format.SourceControl, m_dropTarget, format.Selections);
            return allAvailableEffects;
        }

        public bool OnDrop(IDataObject data, DragDropEffects dropEffect)
        {
            VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;
            // The drop is declined (false) when there is no vault data, when the effect is None or
            // when no handler is set. Otherwise the handler runs and the drop counts as done.
            if (format == null || dropEffect == DragDropEffects.None || FileOnDropHandler == null)
                return false;
            FileOnDropHandler(m_dropTarget, format.Selections);
            return true;
        }
    }

    public partial class FileExplorerObject : IDragDropExplorerObject
    {
        public bool DragSource
        {
            get { return true; }
        }

        /// <summary> What takes drops on the file. </summary>
        public IExplorerDropHandler DropHandler
        {
            get { return new FileDropHandler(this); }
        }
    }
}
