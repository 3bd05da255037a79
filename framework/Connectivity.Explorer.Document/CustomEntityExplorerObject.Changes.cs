using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using CustomEntity = Connectivity.Services.Document.CustomEntity;

namespace Connectivity.Explorer.Document
{
    /// <summary> Takes what is dropped on a custom object's explorer object or its tabs. </summary>
    public abstract class CustomEntityDropHandler
    {
        public abstract DragDropEffects CanDrop(IDataObject data, out DragDropEffects allAvailableEffects);

        /// <summary> Takes the drop; showMenu asks for the drop menu (right-button drag) and may be cleared. </summary>
        public abstract bool OnDrop(IDataObject data, DragDropEffects dropEffect, object target, ref bool showMenu);

        internal static bool Registered { get; private set; }

        /// <summary> Lets custom objects take drops: what is dropped on one is linked to it. </summary>
        public static void RegisterDropHandler()
        {
            Registered = true;
        }
    }

    public partial class CustomEntityExplorerObject
    {
        /// <summary> What takes drops on the object; null until the drop handler is registered. </summary>
        public CustomEntityDropHandler DropHandler
        {
            get { return CustomEntityDropHandler.Registered ? new CustomEntityLinkDropHandler(CustomEntity) : null; }
        }
    }

    /// <summary> Puts custom objects on a command's change list. </summary>
    public static class CustomEntityChangeListExtensions
    {
        /// <summary> Marks the object's explorer object as updated (refreshed when asked). </summary>
        public static void AddToUpdateList(this CustomEntity customEntity, ExplorerChangeList changeList, bool refresh = true)
        {
            IExplorerObject explorerObject = CustomEntityTypeCache.Instance.CreateCustomEntityExplorerObjectInstance(customEntity);
            if (explorerObject != null)
                changeList.OnUpdate(explorerObject, refresh);
        }
    }
}
