/*
 * Holds BOM status and component-type enums; the two status enums give each value its own bit,
 * while BOMComponentType is numbered sequentially from zero.
 */
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.BOM.Inventor
{
    public enum BOMDataStatus
    {
        kUndefined = 0x1,
        kStructureView = 0x2,
        kPartsOnlyView = 0x4,
        kAllLevels = 0x8,
    } 

    public enum BOMComponentType
    {
        enumUndefined = 0,
        enumAssembly = 1,
        enumPart = 2,
        enumVirtualComponent = 3,
    }

    public enum BOMRowDataStatus
    {
        kUndefined = 0x1,
        kReferencedComponent = 0x2,
        kQuantityOverriden = 0x4,
    }
}
