/*
 * Converts server category records into client EntityCategory objects, unpacking the stored ARGB
 * integer into a Color. When no class is given, it builds one from the category's class id.
 */
using System.Drawing;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> The server's categories as the client framework's categories. </summary>
    internal static class CategoryRequestUtils
    {
        public static EntityCategory ToEntityCategory(Cat cat, EntityClass entityClass)
        {
            return new EntityCategory(cat.Id, Color.FromArgb(cat.Color), cat.SysName, cat.Name, cat.Descr,
                entityClass ?? ToEntityClass(cat.EntClassId), cat.IsDflt, true);
        }

        public static EntityClass ToEntityClass(string entityClassId)
        {
            // The id serves as the id and both names, and every flag is a fixed value, not one
            // read from the server.
            return new EntityClass(entityClassId, entityClassId, entityClassId, true, true, true, true, true, true, true, true, false, true);
        }
    }
}
