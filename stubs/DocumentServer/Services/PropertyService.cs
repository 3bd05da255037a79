// Stand-in for the document server's property service (Autodesk.Connectivity.WebServices.PropertyService):
// the system properties of files, whose values the store's file records (and file BOMs) give, and the users' file property definitions
// (change orders and their comments have their own); each definition with its content-source mappings kept in the store.
using System;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class PropertyService : WebServiceBase
    {
        /// <summary>The definitions asked for, or all when propertyDefinitionIds is null; change orders have their system and user-defined ones, comments ("FRMMSG") their system ones, items (and all classes) the item ones, every other class than items and BOM rows the file ones, files (and all classes) the users' file ones.</summary>
        public PropDefInfo[] GetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propertyDefinitionIds)
        {
            return Read((d, u) => (entityClassId == ChangeOrderService.ChangeOrderClass
                    ? ChangeOrderSystemProperties.Definitions.Concat(d.ChangeOrderPropDefs.Where(p => p.EntityClassId == entityClassId).Select(p => p.PropDef))
                    : entityClassId == ChangeOrderService.MessageClass ? MessageSystemProperties.Definitions
                    : (entityClassId == "ITEM" || entityClassId == "BOM_ROW" ? new PropDef[0] : SystemProperties.Definitions)
                        .Concat(entityClassId == null || entityClassId == "ITEM" ? ItemSystemProperties.Definitions : new PropDef[0]))
                .Concat(entityClassId == null || entityClassId == "FILE" ? d.FilePropDefs : new System.Collections.Generic.List<PropDef>())
                .Where(p => propertyDefinitionIds == null || propertyDefinitionIds.Contains(p.Id))
                .Select(p => new PropDefInfo { PropDef = p, EntClassCtntSrcPropCfgArray = d.PropDefMappings.Where(m => m.PropDefId == p.Id).Select(m => m.Cfg).ToArray() }).ToArray());
        }
    }

    /// <summary>The system properties of a file version, read from its record.</summary>
    internal static class SystemProperties
    {
        private static readonly Tuple<PropDef, Func<File, object>>[] s_properties =
        {
            Define(1, "ClientFileName", "File Name", DataType.String, f => f.Name),
            Define(2, "Comment", "Comment", DataType.String, f => f.Comm),
            Define(3, "CheckInDate", "Checked In", DataType.DateTime, f => f.CkInDate),
            Define(4, "FileSize", "File Size", DataType.Numeric, f => f.FileSize),
            Define(5, "VersionNumber", "Version", DataType.Numeric, f => f.VerNum),
            Define(6, "CreateUserName", "Created By", DataType.String, f => f.CreateUserName),
            Define(8002, "EquivalenceValue", "Equivalence Value", DataType.String, f => null),
        };

        /// <summary>Whether the file version has a BOM (one that a job extracted), kept beside the records.</summary>
        private static readonly PropDef s_itemAssignable = Define(8001, "ItemAssignable", "Item Assignable", DataType.Bool, null).Item1;

        public static PropDef[] Definitions
        {
            get { return s_properties.Select(p => p.Item1).Concat(new[] { s_itemAssignable }).ToArray(); }
        }

        /// <summary>The file's value of the property, or null for an unknown property.</summary>
        public static PropInst Value(Store.StoreData d, File file, long propDefId)
        {
            if (propDefId == s_itemAssignable.Id)
                return new PropInst { EntityId = file.Id, PropDefId = propDefId, Val = d.FileBoms.Any(b => b.FileId == file.Id), ValTyp = DataType.Bool };
            Tuple<PropDef, Func<File, object>> property = s_properties.FirstOrDefault(p => p.Item1.Id == propDefId);
            return property == null ? null : new PropInst { EntityId = file.Id, PropDefId = propDefId, Val = property.Item2(file), ValTyp = property.Item1.Typ };
        }

        private static Tuple<PropDef, Func<File, object>> Define(long id, string sysName, string dispName, DataType type, Func<File, object> value)
        {
            return Tuple.Create(new PropDef { Id = id, SysName = sysName, DispName = dispName, Typ = type, IsSys = true, IsAct = true }, value);
        }
    }
}
