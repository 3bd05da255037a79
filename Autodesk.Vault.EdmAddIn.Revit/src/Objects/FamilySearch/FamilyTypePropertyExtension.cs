/*
 * Supplies property values for family type entities by borrowing them from their family files.
 * After the framework's own lookup, family types are grouped by file iteration and the requested
 * properties are fetched once per file. Each file value is then copied onto every type from that
 * file, with Name replaced by the type name and the entity icon left out. The other hooks do
 * nothing.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;
using System.Collections.Generic;

namespace Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch
{
    internal class FamilyTypePropertyExtension : IPropertyExtensionProvider
    {
        public string[] SupportedEntityClasses => new string[] { FamilyTypeEntity.FAMILYTYPEECLASSID };

        public void DecoratePropertyDefinitions(Connection vltConn, PropertyDefinitionDictionary existingPropDefs)
        {
        }

        public IEnumerable<PropertyDefinition> GetCustomPropertyDefinitions(Connection vltConn, PropertyDefinitionDictionary existingPropDefs)
        {
            return null;
        }

        public void PostGetPropertyValues(Connection vltConn, IEnumerable<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues, PropertyValueSettings settings)
        {
            // Entities that are not family types are left out of the grouping, so they receive no
            // values here.
            var file2FamilyTypes = CreateFamilyFile2FamilyTypeDict(entities);

            // One request covers all distinct files, using the caller's definitions and settings,
            // so any number of types from one file cost a single file lookup.
            var fileValues = vltConn.PropertyManager.GetPropertyValues(file2FamilyTypes.Keys, propDefs.Values, settings);
            PropagateFilePropertiesToFamilyType(resultValues, file2FamilyTypes, fileValues);
        }

        public void PreGetPropertyValues(Connection vltConn, IEnumerable<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues, PropertyValueSettings settings)
        {
        }

        private void PropagateFilePropertiesToFamilyType(PropertyValues resultValues, Dictionary<FileIteration, List<FamilyTypeEntity>> file2FamilyTypes, PropertyValues fileValues)
        {
            foreach (var propertyValue in fileValues.GetValues())
            {
                if (propertyValue.Entity is FileIteration fi && file2FamilyTypes.ContainsKey(fi))
                {
                    // Name is not copied. Each type shows its own name, so a file with types 'Type
                    // A' and 'Type B' gives those two Name values rather than the file name.
                    if (propertyValue.PropertyDefinition.SystemName == "Name")
                    {
                        foreach (var familyTypeEntity in file2FamilyTypes[fi])
                        {
                            resultValues.SetValue(familyTypeEntity, propertyValue.PropertyDefinition, familyTypeEntity.EntityName);
                        }
                    }
                    else if (propertyValue.PropertyDefinition.SystemName != "EntityIcon")
                    {
                        // EntityIcon values fall through both branches, so family types get no
                        // icon from their file here.
                        foreach (var familyTypeEntity in file2FamilyTypes[fi])
                        {
                            var value = propertyValue.Value;
                            // Image values are cloned for each family type so no two entities hold
                            // the same ImageInfo instance; other values are shared as they are.
                            if (propertyValue.Value is ImageInfo image)
                            {
                                value = image.Clone() as ImageInfo;
                            }
                            resultValues.SetValue(familyTypeEntity, propertyValue.PropertyDefinition, value);
                        }
                    }
                }
            }
        }

        private Dictionary<FileIteration, List<FamilyTypeEntity>> CreateFamilyFile2FamilyTypeDict(IEnumerable<IEntity> entities)
        {
            var file2FamilyTypes = new Dictionary<FileIteration, List<FamilyTypeEntity>>();
            foreach (var entity in entities)
            {
                if (entity is FamilyTypeEntity familyTypeEntity)
                {                    
                    // Grouping uses FileIteration key equality, so types whose iterations count as
                    // equal keys end up in one list, in input order.
                    if (file2FamilyTypes.ContainsKey(familyTypeEntity.FamilyFileIteration))
                        file2FamilyTypes[familyTypeEntity.FamilyFileIteration].Add(familyTypeEntity);
                    else
                    {
                        file2FamilyTypes[familyTypeEntity.FamilyFileIteration] = new List<FamilyTypeEntity>();
                        file2FamilyTypes[familyTypeEntity.FamilyFileIteration].Add(familyTypeEntity);
                    }
                }
            }
            return file2FamilyTypes;
        }
    }
}
