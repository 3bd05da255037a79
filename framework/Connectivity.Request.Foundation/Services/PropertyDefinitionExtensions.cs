using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Services
{
    /// <summary>
    /// Runs the property-definition extensions of the loaded request libraries: when a request
    /// loads the property definitions, and around its reading of property values.
    /// </summary>
    public static class PropertyDefinitionExtensions
    {
        private static readonly ConditionalWeakTable<RequestContext, PropertyDefinitionDictionary> s_loaded = new ConditionalWeakTable<RequestContext, PropertyDefinitionDictionary>();

        /// <summary> One instance of each extension type the loaded libraries hold. </summary>
        public static List<IPropertyDefinitionExtension> Create()
        {
            return RequestRuntime.Libraries
                .SelectMany(RequestRuntime.GetTypes)
                .Where(t => typeof(IPropertyDefinitionExtension).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                .Select(t => (IPropertyDefinitionExtension)Activator.CreateInstance(t, true))
                .ToList();
        }

        /// <summary>
        /// Adds the extensions' own definitions to the given ones, lets each extension decorate
        /// them and keeps them as the request's definitions.
        /// </summary>
        public static PropertyDefinitionDictionary LoadDefinitions(RequestContext rContext, PropertyDefinitionDictionary propDefs)
        {
            List<IPropertyDefinitionExtension> extensions = Create();
            foreach (IPropertyDefinitionExtension extension in extensions)
            {
                foreach (PropertyDefinition definition in extension.LoadLocalPropertyDefinitions(rContext, propDefs))
                    propDefs.Add(definition);
            }
            foreach (IPropertyDefinitionExtension extension in extensions)
                extension.DecoratePropertyDefinitions(rContext, propDefs);
            s_loaded.Remove(rContext);
            s_loaded.Add(rContext, propDefs);
            return propDefs;
        }

        /// <summary> The definitions loaded for the request, or null before they are loaded. </summary>
        public static PropertyDefinitionDictionary GetDefinitions(RequestContext rContext)
        {
            PropertyDefinitionDictionary propDefs;
            return s_loaded.TryGetValue(rContext, out propDefs) ? propDefs : null;
        }

        /// <summary>
        /// Reads the entities' values with the given reader, the extensions running before and
        /// after it on the same result.
        /// </summary>
        public static PropertyValues GetPropertyValues(RequestContext rContext, IEntity parentFolder, List<IEntity> entities, PropertyDefinitionDictionary propDefs, Action<PropertyValues> readValues)
        {
            List<IPropertyDefinitionExtension> extensions = Create();
            PropertyValues result = new PropertyValues();
            foreach (IPropertyDefinitionExtension extension in extensions)
                extension.PreGetPropertyValues(rContext, parentFolder, entities, propDefs, result);
            readValues(result);
            foreach (IPropertyDefinitionExtension extension in extensions)
                extension.PostGetPropertyValues(rContext, parentFolder, entities, propDefs, result);
            return result;
        }
    }
}
