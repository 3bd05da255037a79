using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Takes what is dropped on an explorer object. </summary>
    public interface IExplorerDropHandler
    {
        /// <summary> The effect a drop of the data would have; allAvailableEffects all that it allows. </summary>
        DragDropEffects CanDrop(IDataObject data, out DragDropEffects allAvailableEffects);

        bool OnDrop(IDataObject data, DragDropEffects dropEffect);
    }

    /// <summary> An explorer object that can be dragged, or dropped on. </summary>
    public interface IDragDropExplorerObject
    {
        bool DragSource { get; }

        IExplorerDropHandler DropHandler { get; }
    }

    /// <summary> Pastes the clipboard's objects onto its destination. </summary>
    public interface IPasteHandler
    {
        object Destination { get; set; }

        bool IsPasteEnabled();

        void Paste();
    }

    /// <summary> An explorer object that has an address others can open. </summary>
    public interface IUrlGenerator
    {
        System.Uri GenerateUrl(object tagData);

        bool IsUrlAvailable(object tagData);
    }
}
