// Stand-in for the document server's property service (Autodesk.Connectivity.WebServices.PropertyService):
// the system properties of files, whose values the store's file records give, and the users' file property definitions.
using System;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class PropertyService : WebServiceBase
    {
        /// <summary>The definitions asked for, or all when propertyDefinitionIds is null; every entity class has the file ones, items (and all classes) the item ones too, files (and all classes) the users' file ones.</summary>
        public PropDefInfo[] GetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propertyDefinitionIds)
        {
            return Read((d, u) => SystemProperties.Definitions.Concat(entityClassId == null || entityClassId == "ITEM" ? ItemSystemProperties.Definitions : new PropDef[0])
                .Concat(entityClassId == null || entityClassId == "FILE" ? d.FilePropDefs : new System.Collections.Generic.List<PropDef>())
                .Where(p => propertyDefinitionIds == null || propertyDefinitionIds.Contains(p.Id))
                .Select(p => new PropDefInfo { PropDef = p }).ToArray());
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
        };

        public static PropDef[] Definitions
        {
            get { return s_properties.Select(p => p.Item1).ToArray(); }
        }

        /// <summary>The file's value of the property, or null for an unknown property.</summary>
        public static PropInst Value(File file, long propDefId)
        {
            Tuple<PropDef, Func<File, object>> property = s_properties.FirstOrDefault(p => p.Item1.Id == propDefId);
            return property == null ? null : new PropInst { EntityId = file.Id, PropDefId = propDefId, Val = property.Item2(file), ValTyp = property.Item1.Typ };
        }

        private static Tuple<PropDef, Func<File, object>> Define(long id, string sysName, string dispName, DataType type, Func<File, object> value)
        {
            return Tuple.Create(new PropDef { Id = id, SysName = sysName, DispName = dispName, Typ = type, IsSys = true, IsAct = true }, value);
        }
    }
}
