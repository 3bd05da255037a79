using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    public partial class PropertyValues
    {
        /// <summary> The entities whose values these are (those read, and those given values). </summary>
        internal List<IEntity> Entities { get; set; }

        /// <summary> Every value: each entity's value of each definition. </summary>
        public IEnumerable<PropertyValue> GetValues()
        {
            foreach (IEntity entity in Entities ?? new List<IEntity>())
                foreach (PropertyDefinition definition in Definitions ?? new List<PropertyDefinition>())
                    yield return new PropertyValue(definition, GetValue(entity, definition)) { Entity = entity };
        }

        /// <summary> Sets the entity's value of the definition. </summary>
        public void SetValue(IEntity entity, PropertyDefinition definition, object value)
        {
            if (Entities == null)
                Entities = new List<IEntity>();
            if (!Entities.Any(e => e.EntityIterationId == entity.EntityIterationId))
                Entities.Add(entity);
            if (Definitions == null)
                Definitions = new List<PropertyDefinition>();
            if (!Definitions.Contains(definition))
                Definitions.Add(definition);
            SetValue(entity.EntityIterationId, definition.Id, value);
        }
    }
}
