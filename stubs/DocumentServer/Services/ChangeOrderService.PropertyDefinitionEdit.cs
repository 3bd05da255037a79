// Stand-in for the document server's editing of change-order property definitions
// (Autodesk.Connectivity.WebServices.ChangeOrderService): a definition's display name and whether
// it is active change; its values stay.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class ChangeOrderService
    {
        public PropDef UpdatePropertyDefinition(long propDefId, string dispName, bool isAct)
        {
            return WriteCO((d, u) =>
            {
                Store.ChangeOrderPropDef entry = d.ChangeOrderPropDefs.FirstOrDefault(p => p.PropDef.Id == propDefId);
                if (entry == null)
                    throw Fault(ErrorNotFound, "No property " + propDefId + ".");
                if (d.ChangeOrderPropDefs.Any(p => p != entry && p.EntityClassId == entry.EntityClassId && p.PropDef.DispName == dispName))
                    throw Fault(ErrorAlreadyExists, "A property " + dispName + " exists.");
                entry.PropDef.DispName = dispName;
                entry.PropDef.IsAct = isAct;
                return entry.PropDef;
            });
        }
    }
}
