// Stand-in for the document server's custom-object administration (Autodesk.Connectivity.WebServices.CustomEntityService):
// custom object definitions with their icon (the .ico file's bytes) and access control list, kept in the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class CustEntDef
    {
        public byte[] Icon { get; set; }
        public ACE[] ACEArray { get; set; }
    }

    public partial class CustomEntityService
    {
        public CustEntDef AddCustomEntityDefinition(string name, string displayName, string displayNamePlural, byte[] icon, ACE[] aces)
        {
            return Write((d, u) =>
            {
                if (d.CustEntDefs.Any(c => c.Name == name || c.DispName == displayName))
                    throw Fault(ErrorAlreadyExists, "A custom object definition '" + displayName + "' exists.");
                CustEntDef def = new CustEntDef { Id = d.NewId(), Name = name, DispName = displayName, DispNamePlural = displayNamePlural, Icon = icon, ACEArray = aces ?? new ACE[0] };
                d.CustEntDefs.Add(def);
                return def;
            });
        }

        /// <summary> Changes a definition's names and icon, and its access control list where one is given. </summary>
        public CustEntDef UpdateCustomEntityDefinition(long id, string displayName, string displayNamePlural, byte[] icon, ACE[] aces)
        {
            return Write((d, u) =>
            {
                CustEntDef def = Definition(d, id);
                if (d.CustEntDefs.Any(c => c.Id != id && c.DispName == displayName))
                    throw Fault(ErrorAlreadyExists, "A custom object definition '" + displayName + "' exists.");
                def.DispName = displayName;
                def.DispNamePlural = displayNamePlural;
                def.Icon = icon;
                if (aces != null)
                    def.ACEArray = aces;
                return def;
            });
        }

        public void DeleteCustomEntityDefinition(long id)
        {
            Write((d, u) => d.CustEntDefs.Remove(Definition(d, id)));
        }

        public ACE[] GetACLByCustomEntityDefinitionId(long id)
        {
            return Read((d, u) => Definition(d, id).ACEArray ?? new ACE[0]);
        }

        private static CustEntDef Definition(Store.StoreData data, long id)
        {
            CustEntDef def = data.CustEntDefs.FirstOrDefault(c => c.Id == id);
            if (def == null)
                throw Fault(ErrorNotFound, "No such custom object definition.");
            return def;
        }
    }
}
