/*
 * Reads the explorer's own drag payload and keeps only the dragged explorer objects that contain
 * an entity. CanDrop offers Link only when at least one such entity is there. OnDrop gathers the
 * same list again and links it to the held custom object in one request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using CustomEntity = Connectivity.Services.Document.CustomEntity;

namespace Connectivity.Explorer.Document
{
    /// <summary> Links the vault entities dragged from the explorer onto a custom object to it. </summary>
    public class CustomEntityLinkDropHandler : CustomEntityDropHandler
    {
        private readonly CustomEntity m_customEntity;

        public CustomEntityLinkDropHandler(CustomEntity customEntity)
        {
            m_customEntity = customEntity;
        }

        public override DragDropEffects CanDrop(IDataObject data, out DragDropEffects allAvailableEffects)
        {
            // An empty list, as from a drag of plain text, gives None, so no drop is shown; the
            // out value and the returned value are always equal.
            allAvailableEffects = DroppedEntities(data).Count > 0 ? DragDropEffects.Link : DragDropEffects.None;
            return allAvailableEffects;
        }

        public override bool OnDrop(IDataObject data, DragDropEffects dropEffect, object target, ref bool showMenu)
        {
            List<IEntity> entities = DroppedEntities(data);
            // With nothing to link, false is returned, no request is sent and showMenu is left as
            // it came.
            if (entities.Count == 0)
                return false;
            RequestWrapper.AddCustomEntityLinksRequestWrapper(m_customEntity, entities);
            return true;
        }

        /// <summary> The entities of the explorer objects dragged (the explorer's own drag format). </summary>
        private static List<IEntity> DroppedEntities(IDataObject data)
        {
            VaultDataFormat format = data.GetData("VaultDataFormat") as VaultDataFormat;
            // A missing format or null Selections gives an empty list instead of an error, which
            // both callers read as nothing to drop.
            if (format == null || format.Selections == null)
                return new List<IEntity>();
            // Other selection types and objects whose ContainedObject is no IEntity are left out,
            // so three selections holding one file give a list of one.
            return format.Selections.OfType<IExplorerObject>().Select(o => o.ContainedObject as IEntity).Where(e => e != null).ToList();
        }
    }
}
