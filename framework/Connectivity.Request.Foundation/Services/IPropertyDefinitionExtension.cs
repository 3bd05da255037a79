using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Services
{
    /// <summary>
    /// Adds to the property definitions and values of the requests: a request library holds one,
    /// the runtime calls it when the definitions are loaded and around each read of values.
    /// </summary>
    public interface IPropertyDefinitionExtension
    {
        void DecoratePropertyDefinitions(RequestContext reqContext, PropertyDefinitionDictionary propDefs);

        List<PropertyDefinition> LoadLocalPropertyDefinitions(RequestContext reqContext, PropertyDefinitionDictionary existingPropDefs);

        void PreGetPropertyValues(RequestContext rContext, IEntity parentFolder, List<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues);

        void PostGetPropertyValues(RequestContext rContext, IEntity parentFolder, List<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues);
    }
}
