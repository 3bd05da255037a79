/*
 * Accumulates the records of a web-service BOM (components, instances, properties, attributes,
 * schemes and scheme occurrences) in collections keyed by ids handed out from per-kind counters.
 * GetBom then copies them into the arrays of one BOM object. Records refer to each other by those
 * ids, so a component must be added before instances, attributes or occurrences are attached to
 * it. While ProcessingComponentName is non-empty, each new record's id is also listed under that
 * name, and AddBOMFromComponentCache can later clone such a recorded subtree under a new root with
 * fresh ids. ClearBom empties everything and restarts the counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Connectivity.WebServices;
using Connectivity.Services.BOM;

namespace Connectivity.Services.BOM.Inventor
{
    /// <summary>
    /// Ids of the records added while one root component name was being processed, grouped by kind,
    /// so AddBOMFromComponentCache can find and copy them.
    /// </summary>
    public class BOMRootComponentRawData
    {
        /// <summary>
        /// Must be assigned before AddBOMFromComponentCache, which reads its Id and clones it as
        /// the new root.
        /// </summary>
        public BOMComp Root;
        public List<long> Components = new List<long>();
        public List<long> Instances = new List<long>();
        public List<int> Schemes = new List<int>();
        public List<long> SchemeOccurrences = new List<long>();
        public List<long> ComponentAttributes = new List<long>();
    }

    public class BOMBuilder
    {
        /// <summary>
        /// Next-id counters. Each Add method pre-increments its counter, so component ids start at
        /// 0 (the counter begins at -1) and the other kinds start at 1.
        /// </summary>
        private long m_curCompId;
        private long m_curInstanceId;
        private long m_curPropertyId;
        private long m_curComponentAttributeId;
        private int m_curSchemeId;
        private long m_curSchemeOccurrenceId;
        private long m_curInstanceAttributeId;

        //key component id, value bom comp
        protected Dictionary<long, BOMComp> m_components = new Dictionary<long, BOMComp>(); 
        //key id in inst vale bom inst
        private Dictionary<long, BOMInst> m_instances = new Dictionary<long, BOMInst>(); 
        //key set + id, value prop
        private Dictionary<string, BOMProp> m_properties = new Dictionary<string, BOMProp>(); 
        //key scheme id
        private Dictionary<int, BOMSchm> m_schemes = new Dictionary<int, BOMSchm>(); 
        //key scheme occur id, value scheme occur
        private Dictionary<long, BOMSchmOccur> m_schemeOccurrences = new Dictionary<long, BOMSchmOccur>(); 
        private Dictionary<long, BOMRefDesig> m_referenceDesignators = new Dictionary<long, BOMRefDesig>();
        /// <summary>
        /// A list rather than a dictionary, so AddBOMFromComponentCache finds attributes by
        /// scanning for their Id, and GetBom exports them in insertion order.
        /// </summary>
        private List<BOMCompAttr> m_componentAttributes = new List<BOMCompAttr>();
        //key instance attribute id, value bom inst attr
        private Dictionary<long, BOMInstAttr> m_instanceAttributes = new Dictionary<long, BOMInstAttr>();

        /// <summary>
        /// Empty means no cache recording; see ProcessingComponentName.
        /// </summary>
        private string m_ProcessingRootComponentName = string.Empty;

        /// <summary>
        /// Keyed by root component name; derived builders can reach it because it is protected.
        /// </summary>
        protected Dictionary<string, BOMRootComponentRawData> m_RootComponentCache = new Dictionary<string, BOMRootComponentRawData>();

        /// <summary>
        /// m_curInstanceAttributeId is not set here and starts at its default 0.
        /// </summary>
        public BOMBuilder()
        {
            m_curCompId = -1;
            m_curInstanceId = 0;
            m_curPropertyId = 0;
            m_curComponentAttributeId = 0;
            m_curSchemeId = 0;
            m_curSchemeOccurrenceId = 0;
        }

        /// <summary>
        /// Links parent component parentId to child component childId with the given quantity;
        /// neither id is checked. QuantOverde -1 means no quantity override until
        /// SetInstanceQuantityOverride replaces it. Returns the new instance id, starting at 1.
        /// </summary>
        public long AddInstance(long parentId, long childId, BOMStructureOverrideEnum bomStructureOverride, int quantity)
        {
            //default QuantityOveride to disabled
            long instId = ++m_curInstanceId;
            BOMInst inst = new BOMInst();
            inst.Id = instId;
            inst.ParId = parentId;
            inst.CldId = childId;
            inst.BOMStructOverde = bomStructureOverride;
            inst.Quant = quantity;
            inst.QuantOverde = -1;
            m_instances.Add(instId, inst);

            // Records the id under the root being processed; the property setter has already
            // created that cache entry, so the indexer finds it.
            if (!string.IsNullOrEmpty(ProcessingComponentName))
            {
                m_RootComponentCache[ProcessingComponentName].Instances.Add(instId);
            }

            return instId;
        }
        /// <summary>
        /// Same as the other overload, with the structure override fixed to off.
        /// </summary>
        public long AddInstance(long parentId, long childId, int quantity)
        {
            //default bom structure override to off
            //default QuantityOveride to disabled
            long instId = ++m_curInstanceId; 
            BOMInst inst = new BOMInst();
            inst.Id = instId;
            inst.ParId = parentId;
            inst.CldId = childId;
            inst.Quant = quantity;
            inst.QuantOverde = -1;
            inst.BOMStructOverde = BOMStructureOverrideEnum.kBOMStructureOverrideOff;
            m_instances.Add(instId, inst);

            if (!string.IsNullOrEmpty(ProcessingComponentName))
            {
                m_RootComponentCache[ProcessingComponentName].Instances.Add(instId);
            }

            return instId;
        }
        /// <summary>
        /// Returns -1 without adding anything when compId is unknown. The property definition is
        /// shared: AddProperty reuses an existing one with the same set, id and type, so only the
        /// value is stored per attribute.
        /// </summary>
        public long AddComponentAttribute(long compId, string propSetId, string propId, string name, string displayName, int type, string value)
        {
            if (ComponentIdExists(compId))
            {
                //add property if exist return id if not add property and return id
                long propertyId = AddProperty(propSetId, propId, name, displayName, type);

                //if component exists add ComponentProperty and return id
                long id = ++m_curComponentAttributeId;
                BOMCompAttr cAttr = new BOMCompAttr();
                cAttr.Id = id;
                cAttr.CompId = compId;
                cAttr.PropId = propertyId;
                cAttr.Val = value;
                m_componentAttributes.Add(cAttr);

                if (!string.IsNullOrEmpty(ProcessingComponentName))
                {
                    m_RootComponentCache[ProcessingComponentName].ComponentAttributes.Add(id);
                }

                return id;
            }

            return -1;
        }
        /// <summary>
        /// Like AddComponentAttribute but for an instance, returning -1 when instId is unknown. The
        /// new id is not listed in the root component cache, so AddBOMFromComponentCache does not
        /// copy instance attributes.
        /// </summary>
        public long AddInstanceAtttribute(long instId, string propSetId, string propId, string name, string displayName, int type, string value)
        {
            if (InstanceIdExists(instId))
            {
                //add property if exist return id if not add property and return id
                long propertyId = AddProperty(propSetId, propId, name, displayName, type);

                //if instance exists add InstanceAttribute and return id
                BOMInstAttr instAttr = new BOMInstAttr();
                instAttr.Id = ++m_curInstanceAttributeId;
                instAttr.InstId = instId;
                instAttr.PropId = propertyId;
                instAttr.Val = value;
                m_instanceAttributes.Add(m_curInstanceAttributeId, instAttr);
                return m_curInstanceAttributeId;
            }
            return -1;
        }
        /// <summary>
        /// Unknown instance ids are ignored.
        /// </summary>
        public void SetInstanceQuantityOverride(long instanceId, double quantityOverride)
        {
            if (m_instances.ContainsKey(instanceId))
            {
                m_instances[instanceId].QuantOverde = quantityOverride;
            }
        }
        /// <summary>
        /// The counters restart, so ids from before the clear are handed out again. The cache is
        /// emptied, then an empty entry is re-created for the current processing name, because
        /// later Add calls index the cache by that name.
        /// </summary>
        public void ClearBom()
        {
            m_components.Clear();
            m_instances.Clear();
            m_properties.Clear();
            m_componentAttributes.Clear();
            m_schemes.Clear();
            m_schemeOccurrences.Clear();
            m_referenceDesignators.Clear();
            m_instanceAttributes.Clear();
            m_curCompId = -1;
            m_curInstanceId = 0;
            m_curPropertyId = 0;
            m_curComponentAttributeId = 0;
            m_curSchemeId = 0;
            m_curSchemeOccurrenceId = 0;
            m_RootComponentCache.Clear();
            if (!string.IsNullOrEmpty(m_ProcessingRootComponentName))
            {
                m_RootComponentCache[m_ProcessingRootComponentName] = new BOMRootComponentRawData();
            }
        }
        /// <summary>
        /// Returns -1 if the scheme, the parent occurrence (unless it is -1, the scheme's root) or
        /// the component is unknown. Depth counts levels below the root: parent -1 gives depth 1,
        /// and a child of that occurrence gives depth 2.
        /// </summary>
        public long AddSchemeOccurrence(int schemeId, long parentOccurrenceId, long compId, int order, string detailId)
        {
            //arguments validation
            if (!SchemeIdExists(schemeId))
            {
                return -1;
            }
            //parentOccurrenceId == -1 means that parent occurence is the root node in scheme
            if (parentOccurrenceId != -1 && !SchemeOccurrenceIdExists(parentOccurrenceId))
            {
                return -1;
            }
            if (!ComponentIdExists(compId))
            {
                return -1;
            }

            //calculate depth
            int depth = GetSchemeOccurrenceDepth(parentOccurrenceId);
            //create new scheme occurrence
            long id = ++m_curSchemeOccurrenceId;
            BOMSchmOccur occ = new BOMSchmOccur();
            occ.Id = id;
            occ.SchmId = schemeId;
            //parent occur id of root node
            occ.ParOccurId = parentOccurrenceId; 
            occ.CompId = compId;
            occ.Order = order;
            occ.DtlId = detailId;
            occ.Depth = depth;

            m_schemeOccurrences.Add(id, occ);

            if (!string.IsNullOrEmpty(ProcessingComponentName))
            {
                m_RootComponentCache[ProcessingComponentName].SchemeOccurrences.Add(id);
            }

            return id;
        }
        /// <summary>
        /// A structured scheme with all three parts-only flags off.
        /// </summary>
        public int AddStructuredScheme(long rootCompId)
        {
            return AddScheme(SchemeTypeEnum.kStructuredSchemeType, rootCompId, false, false, false);
        }
        public int AddPartsOnlyScheme(long rootCompId, bool inseperableAsPart, bool inseperablePromotesPurchased, bool purchasedAsPart)
        {
            return AddScheme(SchemeTypeEnum.kPartsOnlySchemeType, rootCompId, inseperableAsPart, inseperablePromotesPurchased, purchasedAsPart);
        }
        /// <summary>
        /// Scheme ids come from an int counter starting at 1; rootCompId is not checked.
        /// </summary>
        public int AddScheme(SchemeTypeEnum schemeType, long rootCompId, bool inseperableAsPart, bool inseperablePromotesPurchased, bool purchasedAsPart)
        {
            int id = ++m_curSchemeId;

            BOMSchm scheme = new BOMSchm();
            scheme.Id = id;
            scheme.SchmTyp = schemeType;
            scheme.RootCompId = rootCompId;
            scheme.InsepAsPrt = inseperableAsPart;
            scheme.InsepPrmtsPrch = inseperablePromotesPurchased;
            scheme.PrchAsPrt = purchasedAsPart;

            m_schemes.Add(id, scheme);

            if (!string.IsNullOrEmpty(ProcessingComponentName))
            {
                m_RootComponentCache[ProcessingComponentName].Schemes.Add(id);
            }

            return id;
        }
        /// <summary>
        /// Builds a new BOM from the current records, copying each collection into a fresh array.
        /// The builder keeps its state, so later Add calls do not change the returned arrays'
        /// lengths, and GetBom can be called again.
        /// </summary>
        public Autodesk.Connectivity.WebServices.BOM GetBom()
        {
            BOMComp[] comps = new BOMComp[m_components.Count];
            try
            {
                m_components.Values.CopyTo(comps, 0);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            BOMInst[] instances = new BOMInst[m_instances.Count];
            m_instances.Values.CopyTo(instances, 0);
            BOMProp[] props = new BOMProp[m_properties.Count];
            m_properties.Values.CopyTo(props, 0);
            BOMSchm[] schemes = new BOMSchm[m_schemes.Count];
            m_schemes.Values.CopyTo(schemes, 0);
            BOMSchmOccur[] occurs = new BOMSchmOccur[m_schemeOccurrences.Count];
            m_schemeOccurrences.Values.CopyTo(occurs, 0);
            BOMRefDesig[] refDesig = new BOMRefDesig[m_referenceDesignators.Count];
            m_referenceDesignators.Values.CopyTo(refDesig, 0);
            BOMInstAttr[] instAttrs = new BOMInstAttr[m_instanceAttributes.Count];
            m_instanceAttributes.Values.CopyTo(instAttrs, 0);

            //create BOM
            Autodesk.Connectivity.WebServices.BOM bom = new Autodesk.Connectivity.WebServices.BOM();
            bom.CompArray = comps;
            bom.InstArray = instances;
            bom.PropArray = props;
            // Component attributes come from the list, in the order they were added.
            BOMCompAttr[] test = new BOMCompAttr[m_componentAttributes.Count];
            for (int i = 0; i < m_componentAttributes.Count; i++)
            {
                test.SetValue(m_componentAttributes[i], i);
            }
            bom.CompAttrArray = test;
            bom.SchmArray = schemes;
            bom.SchmOccArray = occurs;
            bom.RefDsgArray = refDesig;
            bom.InstPropArray = instAttrs;
            return bom;
        }

        /// <summary>
        /// An external component has no name or unit, BaseQty -1 and the default structure, and is
        /// cross-referenced by xrefId. AddBOMFromComponentCache clones only internal components
        /// (XRefTyp none), so external ones stay shared between copies.
        /// </summary>
        protected long AddExternalComponent(string uniqueId, long xrefId, ComponentTypeEnum compType)
        {
            long id = ++m_curCompId;
            var component = new BOMComp
            {
                Id = id,
                XRefTyp = XRefTypeEnum.kBOMXRefMapSheet,
                XRefId = xrefId,
                CompTyp = compType,
                BaseQty = -1,
                BOMStruct = BOMStructureEnum.kBOMStructureDefault,
                UniqueId = uniqueId,
                Name = string.Empty,
                BaseUOM = string.Empty,
            };
            return AddComponent(id, component);
        }
        /// <summary>
        /// bomStructure is cast to BOMStructureEnum without checking.
        /// </summary>
        protected long AddInternalAssembly(string uniqueId, string name, string baseUom, double baseQty, int bomStructure)
        {
            long id = ++m_curCompId;
            var component = new BOMComp
            {
                Id = id,
                XRefTyp = XRefTypeEnum.kBOMXRefNone,
                XRefId = -1,
                CompTyp = ComponentTypeEnum.kBOMComponentTypeAssemblyDefinition,
                BaseQty = baseQty,
                BOMStruct = (BOMStructureEnum)bomStructure,
                UniqueId = uniqueId,
                Name = name,
                BaseUOM = baseUom
            };
            return AddComponent(id, component);
        }
        protected long AddInternalPart(string uniqueId, string name, string baseUom, double baseQty, int bomStructure)
        {
            long id = ++m_curCompId;
            var component = new BOMComp
            {
                Id = id,
                XRefTyp = XRefTypeEnum.kBOMXRefNone,
                XRefId = -1,
                CompTyp = ComponentTypeEnum.kBOMComponentTypePartDefinition,
                BaseQty = baseQty,
                BOMStruct = (BOMStructureEnum)bomStructure,
                UniqueId = uniqueId,
                Name = name,
                BaseUOM = baseUom
            };
            return AddComponent(id, component);
        }
        /// <summary>
        /// Same as AddInternalPart, except that the component type is the caller's.
        /// </summary>
        protected long AddInternalVirtualComponent(string uniqueId, string name, string baseUom, double baseQty, int bomStructure, ComponentTypeEnum compType)
        {
            long id = ++m_curCompId;
            var component = new BOMComp
            {
                Id = id,
                XRefTyp = XRefTypeEnum.kBOMXRefNone,
                XRefId = -1,
                CompTyp = compType,
                BaseQty = baseQty,
                BOMStruct = (BOMStructureEnum)bomStructure,
                UniqueId = uniqueId,
                Name = name,
                BaseUOM = baseUom
            };
            return AddComponent(id, component);
        }
        private bool ComponentIdExists(long compId)
        {
            return m_components.ContainsKey(compId);
        }
        private bool InstanceIdExists(long instId)
        {
            return m_instances.ContainsKey(instId);
        }
        private bool ReferenceDesignatorIdExists(long referenceDesignatorId)
        {
            return m_referenceDesignators.ContainsKey(referenceDesignatorId);
        }
        /// <summary>
        /// Returns the id of the property for this set id, property id and type, creating the
        /// property on first use. The key joins all three, e.g. set "S", id "P" and type 3 give
        /// "S||P||text"; the same pair with type 0 is a separate property. type indexes the four
        /// names, so values outside 0..3 throw, and it is also cast to PropertyTypeEnum. A reused
        /// property keeps the name and display name it was first given.
        /// </summary>
        private long AddProperty(string propSetId, string propId, string name, string displayName, int type)
        {
            long propertyId;
            string[] types = new string[] { "number", "date", "boolean", "text" };
            string key = propSetId + "||" + propId + "||" + types[type];
            if (m_properties.ContainsKey(key)) //if property exist return id
            {
                propertyId = m_properties[key].Id;
            }
            else
            {
                propertyId = ++m_curPropertyId;
                var property = new BOMProp
                {
                    Id = propertyId,
                    Typ = (Autodesk.Connectivity.WebServices.PropertyTypeEnum)type,
                    PropSetId = propSetId,
                    PropId = propId,
                    Name = name,
                    DispName = displayName
                };
                //add new property return id
                m_properties.Add(key, property);
            }
            return propertyId;
        }
        private bool SchemeIdExists(int schemeId)
        {
            return m_schemes.ContainsKey(schemeId);
        }
        private bool SchemeOccurrenceIdExists(long occurrenceId)
        {
            return m_schemeOccurrences.ContainsKey(occurrenceId);
        }
        /// <summary>
        /// Walks ParOccurId links up to -1, adding one per level. Every id on the chain must exist,
        /// which AddSchemeOccurrence ensures by checking the parent.
        /// </summary>
        private int GetSchemeOccurrenceDepth(long schemeOccurrenceId)
        {
            //root node occur
            if (-1 == schemeOccurrenceId)
            {
                return 1;
            }
            BOMSchmOccur o;
            m_schemeOccurrences.TryGetValue(schemeOccurrenceId, out o);
            return 1 + GetSchemeOccurrenceDepth(o.ParOccurId);
        }
        /// <summary>
        /// Common end of all component adders: stores the component and records it under the root
        /// being processed.
        /// </summary>
        private long AddComponent(long id, BOMComp component)
        {
            m_components.Add(id, component);

            if (!string.IsNullOrEmpty(ProcessingComponentName))
            {
                m_RootComponentCache[ProcessingComponentName].Components.Add(id);
            }

            return id;
        }

        /// <summary>
        /// Setting a name creates its cache entry if it is missing, so the Add methods can index
        /// the cache by it. Setting a name used before appends to its existing lists. Setting the
        /// empty string stops recording, although an entry for the empty key is still created.
        /// </summary>
        public string ProcessingComponentName
        {
            get
            {
                return m_ProcessingRootComponentName;
            }
            set
            {
                m_ProcessingRootComponentName = value;
                if (!m_RootComponentCache.ContainsKey(m_ProcessingRootComponentName))
                {
                    m_RootComponentCache[m_ProcessingRootComponentName] = new BOMRootComponentRawData();
                }
            }
        }

        /// <summary>
        /// Copies the subtree recorded under rootCompName into this BOM under a new root that takes
        /// displayName and internalName, and returns false when that name was never processed.
        /// Internal components get fresh ids through internalComponentMap. External components are
        /// not copied, so the copied records keep pointing at the same external ids. Example: root
        /// 0, internal part 1, external 2 and instances 0 to 1 and 0 to 2, with the component
        /// counter at 2, give new root 3, part 4 and instances 3 to 4 and 3 to 2. The copies are
        /// not recorded under ProcessingComponentName.
        /// </summary>
        public bool AddBOMFromComponentCache(string rootCompName, string displayName, string internalName)
        {
            BOMRootComponentRawData rootComponent = null;
            if (!m_RootComponentCache.TryGetValue(rootCompName, out rootComponent))
            {
                return false;
            }
            var originalRoot = rootComponent.Root;
            var adoptedRoot = CloneHelper.DeepClone(originalRoot);
            adoptedRoot.Name = displayName;
            adoptedRoot.UniqueId = internalName;
            adoptedRoot.Id = ++m_curCompId;
            m_components.Add(adoptedRoot.Id, adoptedRoot);

            //Create Mapping From the internal comps in the cached BOM to the new comps in this BOM
            Dictionary<long, long> internalComponentMap = new Dictionary<long, long>();
            //Account for the RootComp
            internalComponentMap[originalRoot.Id] = adoptedRoot.Id;

            // Only components recorded under this root with XRefTyp none, other than the root
            // itself, are cloned.
            var originalInternalComponents = rootComponent.Components.FindAll(id =>
            {
                var comp = m_components[id];
                return (comp.Id != originalRoot.Id) && (comp.Id != adoptedRoot.Id) && (comp.XRefTyp == XRefTypeEnum.kBOMXRefNone);
            });
            originalInternalComponents.ForEach(id =>
            {
                var originalComp = m_components[id];
                var adoptedComp = CloneHelper.DeepClone(originalComp);
                adoptedComp.Id = ++m_curCompId;
                m_components.Add(adoptedComp.Id, adoptedComp);
                internalComponentMap[originalComp.Id] = adoptedComp.Id;
            });
            // Keys is a live view of the map and includes the root's original id, so the root is
            // remapped like any internal component.
            var originalInternalComponentIds = internalComponentMap.Keys;

            rootComponent.Instances.ForEach(id =>
            {
                var originalInst = m_instances[id];
                var adoptedInst = CloneHelper.DeepClone(originalInst);
                if (originalInternalComponentIds.Contains(originalInst.ParId))
                {
                    adoptedInst.ParId = internalComponentMap[originalInst.ParId];
                }
                if (originalInternalComponentIds.Contains(originalInst.CldId))
                {
                    adoptedInst.CldId = internalComponentMap[originalInst.CldId];
                }
                adoptedInst.Id = ++m_curInstanceId;
                m_instances.Add(adoptedInst.Id, adoptedInst);
            });

            // Maps each recorded scheme id to its copy. Occurrences below look up their scheme
            // here, so each recorded occurrence must belong to a scheme recorded under the same
            // root, or the lookup throws.
            Dictionary<long, int> schemeMap = new Dictionary<long, int>();
            rootComponent.Schemes.ForEach(id =>
            {
                var originalScheme = m_schemes[id];
                var adoptedScheme = CloneHelper.DeepClone(originalScheme);
                var newId = ++m_curSchemeId;
                adoptedScheme.Id = newId;
                if (originalInternalComponentIds.Contains(adoptedScheme.RootCompId))
                {
                    adoptedScheme.RootCompId = internalComponentMap[adoptedScheme.RootCompId];
                }
                m_schemes.Add(newId, adoptedScheme);
                schemeMap[originalScheme.Id] = newId;
            });


            // Parents are looked up in this map. This works because the list is in creation order
            // and AddSchemeOccurrence only accepts a parent that already exists, so each parent is
            // copied before its children.
            Dictionary<long, long> schemeOccurrenceMap = new Dictionary<long, long>();
            rootComponent.SchemeOccurrences.ForEach(id =>
            {
                var originalSchemeOccurrence = m_schemeOccurrences[id];
                var adoptedSchemeOccurrence = CloneHelper.DeepClone(originalSchemeOccurrence);
                adoptedSchemeOccurrence.Id = ++m_curSchemeOccurrenceId;
                adoptedSchemeOccurrence.SchmId = schemeMap[adoptedSchemeOccurrence.SchmId];
                if (originalInternalComponentIds.Contains(originalSchemeOccurrence.CompId))
                {
                    adoptedSchemeOccurrence.CompId = internalComponentMap[originalSchemeOccurrence.CompId];
                }
                schemeOccurrenceMap[originalSchemeOccurrence.Id] = adoptedSchemeOccurrence.Id;
                //root node occur
                if (-1 != originalSchemeOccurrence.ParOccurId)
                {
                    adoptedSchemeOccurrence.ParOccurId = schemeOccurrenceMap[originalSchemeOccurrence.ParOccurId];
                }
                m_schemeOccurrences.Add(adoptedSchemeOccurrence.Id, adoptedSchemeOccurrence);
            });

            // Attributes are found by scanning the list for the recorded id. They are copied only
            // when attached to a copied internal component or the root; attributes on external
            // components are left out.
            rootComponent.ComponentAttributes.ForEach(id =>
            {
                var originalCompAttr = m_componentAttributes.FirstOrDefault(compAttr => { return compAttr.Id == id; });
                if ((originalCompAttr.Id > 0 && originalInternalComponentIds.Contains(originalCompAttr.CompId)))
                {
                    var adoptedCompAttr = CloneHelper.DeepClone(originalCompAttr);
                    adoptedCompAttr.Id = ++m_curComponentAttributeId;
                    adoptedCompAttr.CompId = internalComponentMap[adoptedCompAttr.CompId];
                    m_componentAttributes.Add(adoptedCompAttr);
                }
            });

            return true;
        }
    }
}
