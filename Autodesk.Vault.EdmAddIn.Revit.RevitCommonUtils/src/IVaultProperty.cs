/*
 * Declares property lookups: a definition by system name, values for a set of entities and
 * definitions, and folder-to-string maps found by search or built from the folders passed in.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    using System.Collections.Generic;

    using global::Connectivity.Request.Foundation.Currency;

    using Folder = global::Connectivity.Services.Document.Folder;

    public interface IVaultProperty
    {
        PropertyDefinition GetPropertyDefinition(string systemName);

        PropertyValues GetPropertyValues(List<IEntity> entities, List<PropertyDefinition> propDefs);

        Dictionary<Folder, string> GetSharePathMappingFoldersBySearch();
        
        Dictionary<Folder, string> GetMappingByFolders(List<Folder> folders);
    }
}
