/*
 * Caches BOMComponentDefinition instances per component key, so each Inventor component is built
 * once per factory. Every public overload derives a key with GenBOMComponentKey and gives the
 * private GetComponentDefinition a constructor call that runs only on a cache miss; plain
 * component definitions are sent to the virtual overload or wrapped as child documents first.
 */
using System;
using System.Collections.Generic;
using static Connectivity.Services.BOM.Inventor.GenericInventorBOMUtil;

namespace Connectivity.Services.BOM.Inventor
{
    using global::Inventor;

    internal class BomComponentDefinitionFactory
    {
        /// <summary>
        /// Keys are compared with the dictionary's default comparer, which is case-sensitive.
        /// </summary>
        private readonly Dictionary<string, BOMComponentDefinition> _componentDefinitions =
            new Dictionary<string, BOMComponentDefinition>();

        private BOMData m_pBOMData;

        public BomComponentDefinitionFactory(BOMData data)
        {
            m_pBOMData = data;
        }

        public BOMComponentDefinition GetComponentDefinition(
            IInventorBOMDocument document, bool forceVirtualComponent = false)
        {
            // The forceVirtualComponent flag does not enter the key, so it matters only for the
            // first request with that key; later requests return the cached definition whatever
            // flag they pass.
            string key = GenBOMComponentKey(document);
            return GetComponentDefinition(
                key,
                () => new BOMComponentDefinition(m_pBOMData, document, forceVirtualComponent));
        }

        public BOMComponentDefinition GetComponentDefinition(global::Inventor.VirtualComponentDefinition virtualCompDef)
        {
            BOMComponentDefinition componentDefinition = null;

            if (virtualCompDef != null)
            {
                string key = GenBOMComponentKey(virtualCompDef, m_pBOMData.Document);
                componentDefinition = GetComponentDefinition(
                    key,
                    () => new BOMComponentDefinition(m_pBOMData, virtualCompDef));
            }

            return componentDefinition;
        }

        public BOMComponentDefinition GetComponentDefinition(
            global::Inventor.ComponentDefinition componentdef, bool forceVirtualComponent)
        {
            BOMComponentDefinition componentDefinition = null;

            if (componentdef != null)
            {
                // Virtual definitions go to the virtual overload; all other definitions are
                // handled through their document.
                if (componentdef.Type == ObjectTypeEnum.kVirtualComponentDefinitionObject)
                {
                    componentDefinition = GetComponentDefinition(componentdef as VirtualComponentDefinition);
                }
                else
                {
                    // Dispose only clears the wrapper's reference field at the end of the block.
                    using (var comObject = new ComObject<object>(componentdef.Document))
                    {
                        IInventorBOMDocument document = m_pBOMData.Document.WrapChildDocument(comObject.Value);
                        if (forceVirtualComponent)
                        {
                            // A forced component takes the top document's IsInternal value, so the
                            // SkipPropertiesFromExternalDoc check treats it like the top document.
                            document.IsInternal = m_pBOMData.Document.IsInternal;
                        }
                        componentDefinition = GetComponentDefinition(document, forceVirtualComponent);
                    }
                }
            }
            return componentDefinition;
        }

        public BOMComponentDefinition GetComponentDefinition(global::Inventor.FileDescriptor fileDescriptor)
        {
            BOMComponentDefinition componentDefinition = null;

            if (fileDescriptor != null)
            {
                string key = GenBOMComponentKey(fileDescriptor);
                componentDefinition = GetComponentDefinition(
                key,
                () => new BOMComponentDefinition(m_pBOMData, fileDescriptor));
            }

            return componentDefinition;
        }

        private BOMComponentDefinition GetComponentDefinition(
            string componentKey,
            Func<BOMComponentDefinition> createComponentDefinition)
        {
            // A null or empty key returns null and caches nothing.
            if (string.IsNullOrEmpty(componentKey))
            {
                return null;
            }

            BOMComponentDefinition componentDefinition;
            if (_componentDefinitions.ContainsKey(componentKey))
            {
                componentDefinition = _componentDefinitions[componentKey];
            }
            else
            {
                // Definitions are cached even when their construction failed, so IsDataGood stays
                // false for later requests with the same key.
                componentDefinition = createComponentDefinition();
                _componentDefinitions.Add(componentKey, componentDefinition);
            }

            return componentDefinition;
        }

        /// <summary>
        /// Holds a value and sets it back to its default on Dispose; nothing else is released.
        /// </summary>
        private class ComObject<T> : IDisposable
        {
            public T Value;

            public ComObject(T value)
            {
                Value = value;
            }

            public void Dispose()
            {
                this.Value = default(T);
            }
        }
    }
}
