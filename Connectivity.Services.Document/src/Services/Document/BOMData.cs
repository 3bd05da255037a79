using System;
using System.Web.Services.Protocols;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocServices = Connectivity.Services.Document.DocServices;
using ServerSchema = Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{
    public class BOMData
    {
        public delegate int FindPhantomComponentHelper(BOMData bomData, long phantomXRef, string phantomName);

        public class PropertyInfo
        {
            private string m_displayName;
            private string m_value;
            private Type m_type;
            private long m_componentId;

            public PropertyInfo(string displayName, string theValue, Type type, long componentId)
            {
                m_displayName = displayName;
                m_value = theValue;
                m_type = type;
                m_componentId = componentId;
            }

            public string DisplayName
            {
                get { return m_displayName; }
            }

            public string Value
            {
                get { return m_value; }
            }

            public Type Type
            {
                get { return m_type; }
            }

            public long ComponentId
            {
                get { return m_componentId; }
            }
        }
        // master data for BOM runtime
        private FindPhantomComponentHelper m_findPhantom;
        private ServerSchema.BOM m_serverState;
        /// <summary>
        /// Starts from an empty BOM with every array allocated.
        /// </summary>
        public BOMData() { ClearBom(); }
        /// <summary>
        /// Keeps the given object, so changes here also change the caller's BOM. Arrays the server
        /// left null stay null.
        /// </summary>
        public BOMData(ServerSchema.BOM serverState) { m_serverState = serverState; }

        // public properties
        public FindPhantomComponentHelper FindPhantomComponentDelegate
        {
            set { m_findPhantom = value; }
            get { return m_findPhantom; }
        }

        // This method is used for external purposes including the shallow refresh function. This logic duplicates
        // the discrete operations that were performed by the old shallow refresh logic, with the following exception;
        // For phantoms, no attempt is made to locate an existing phantom for reuse. This is subject to change if
        // the user experience expects a different handling of this case.
        internal BOMData(BOMItem[] bomItems)
        {
            m_serverState = new ServerSchema.BOM();
            m_serverState.CompArray = new ServerSchema.BOMComp[bomItems.Length];
            int instCount = 0;
            for (int i = 0; i < bomItems.Length; i++)
            {
                m_serverState.CompArray[i] = bomItems[i].ServerComponentDefinition;
                if (bomItems[i].ServerInstance != null)
                {
                    instCount++;
                }
            }
            m_serverState.InstArray = new ServerSchema.BOMInst[instCount];
            int index = 0;
            for (int i = 0; i < bomItems.Length; i++)
            {
                if (bomItems[i].ServerInstance != null)
                {
                    m_serverState.InstArray[index++] = bomItems[i].ServerInstance;
                }
            }
        }

        internal ServerSchema.BOM ServerState { get { return m_serverState; } }

        public bool HasBomData { get { return m_serverState != null; } }

        // returns the number of records in the CompArray chunk
        public int NumComponents
        {
            get
            {
                if ((m_serverState == null) || (m_serverState.CompArray == null))
                {
                    return 0;
                }
                return m_serverState.CompArray.Length;
            }
        }

        public int NumInstances
        {
            get
            {
                if ((m_serverState == null) || (m_serverState.InstArray == null))
                {
                    return 0;
                }
                return m_serverState.InstArray.Length;
            }
        }

        public int NumProperties
        {
            get
            {
                if ((m_serverState == null) || (m_serverState.CompAttrArray == null))
                {
                    return 0;
                }
                return m_serverState.CompAttrArray.Length;
            }
        }

        // returns information for the specified property or null if the index is invalid
        public PropertyInfo GetProperty(int propertyIndex)
        {
            // Throws when there is no server state or no attribute array. The display name stays
            // empty if no property definition matches.
            if ((propertyIndex < 0) || (propertyIndex >= m_serverState.CompAttrArray.Length))
            {
                return null;
            }
            // get the display name
            string displayName = string.Empty;
            for (int i = 0; i < m_serverState.PropArray.Length; i++)
            {
                if (m_serverState.PropArray[i].Id == m_serverState.CompAttrArray[propertyIndex].PropId)
                {
                    displayName = m_serverState.PropArray[i].DispName;
                    break;
                }
            }
            string theValue = m_serverState.CompAttrArray[propertyIndex].Val;
            // This is the attribute object's own runtime type, not the property's declared type.
            Type type = m_serverState.CompAttrArray[propertyIndex].GetType();
            long componentId = m_serverState.CompAttrArray[propertyIndex].CompId;

            return new PropertyInfo(displayName, theValue, type, componentId);
        }
        // Returns the child id for the specified occurrence or 0 if the index is invalid
        public long GetInstanceChildId(int occIndex)
        {
            long childId = 0;
            if (ValidateOccurrenceIndex(occIndex))
            {
                childId = m_serverState.InstArray[occIndex].CldId;
            }
            return childId;
        }

        // Returns the parent id for the specified occurrence or 0 if the index is invalid
        public long GetInstanceParentId(int occIndex)
        {
            long parentId = 0;
            if (ValidateOccurrenceIndex(occIndex))
            {
                parentId = m_serverState.InstArray[occIndex].ParId;
            }
            return parentId;
        }

        // Returns the instance id for the specified occurrence or 0 if the index is invalid
        public long GetInstanceId(int occIndex)
        {
            long instId = 0;
            if (ValidateOccurrenceIndex(occIndex))
            {
                instId = m_serverState.InstArray[occIndex].Id;
            }
            return instId;
        }

        // Returns the unique id for the specified component or an empty string if the index is invalid
        public string GetComponentUniqueId(int compIndex)
        {
            string uniqueId = String.Empty;
            if (ValidateComponentIndex(compIndex))
            {
                uniqueId = m_serverState.CompArray[compIndex].UniqueId;
            }
            return uniqueId;
        }

        // Returns the component type for the specified component or an empty string if the index is invalid
        public string GetComponentType(int compIndex)
        {
            string componentType = String.Empty;
            if (ValidateComponentIndex(compIndex))
            {
                componentType = m_serverState.CompArray[compIndex].CompTyp.ToString();
            }
            return componentType;
        }

        // Returns the unit of measure for the specified component definition or an empty string if the index is invalid
        public string GetBaseUnitOfMeasure(int compIndex)
        {
            string baseUnitOfMeasure = string.Empty;
            if (ValidateComponentIndex(compIndex))
            {
                baseUnitOfMeasure = m_serverState.CompArray[compIndex].BaseUOM;
            }
            return baseUnitOfMeasure;
        }

        // Returns true if the component is an internal component
        public bool IsComponentInternal(int compIndex)
        {
            return ValidateComponentIndex(compIndex) && m_serverState.CompArray[compIndex].XRefTyp == ServerSchema.XRefTypeEnum.Internal;
        }

        // Sets the name of the component (local file name for internal, configuration name for external or part number for vault-based components)
        public void SetComponentName(int compIndex, String newName)
        {
            if (newName != null && ValidateComponentIndex(compIndex))
            {
                m_serverState.CompArray[compIndex].Name = newName;
            }
        }

        // Returns the name of the component or an empty string if the index is invalid
        public string GetComponentName(int compIndex)
        {
            string name = string.Empty;
            if (ValidateComponentIndex(compIndex))
            {
                name = m_serverState.CompArray[compIndex].Name;
            }
            return name;
        }

        // Returns the definition id of the component or 0 if the index is invalid
        public long GetComponentDefId(int compIndex)
        {
            long defId = 0L;
            if (ValidateComponentIndex(compIndex))
            {
                defId = m_serverState.CompArray[compIndex].Id;
            }
            return defId;
        }

        // Returns the xref for the component or -1 if the index or XrefId is invalid
        public long GetComponentXRefID(int compIndex)
        {
            if (ValidateComponentIndex(compIndex))
            {
                return m_serverState.CompArray[compIndex].XRefId;
            }
            return -1;
        }

        // Sets the xref for the component if the xrefId and index are valid
        public void SetComponentXRefID(int compIndex, long refID)
        {
            if (ValidateComponentIndex(compIndex))
            {
                m_serverState.CompArray[compIndex].XRefId = refID;
            }
        }

        // Returns whether the component is a phantom, false if the index is invalid
        public bool IsPhantom(int compIndex)
        {
            return ValidateComponentIndex(compIndex) && m_serverState.CompArray[compIndex].BOMStruct == ServerSchema.BOMStructureEnum.Phantom;
        }

        // Returns the quantity of the occurrence or 0 if the index is invalid
        public long GetInstanceQuantity(int occIndex)
        {
            long qty = 0L;
            if (ValidateOccurrenceIndex(occIndex))
            {
                qty = m_serverState.InstArray[occIndex].Quant;
            }
            return qty;
        }


        // Sets the quantity on a component occurrence
        public void SetInstanceQuantity(int occIndex, int qty)
        {
            if (ValidateOccurrenceIndex(occIndex))
            {
                m_serverState.InstArray[occIndex].Quant = qty;
            }
        }

        // Returns the search index of the item  or  -1 if no item is found
        public int FindComponentIndex(long xRefId, long masterId, string name)
        {
            int index = -1;
            // CompArray must be non-null once server state exists.
            if ( m_serverState != null )
            {
                for ( int i = 0; i < m_serverState.CompArray.Length; i++)
                {
                    ServerSchema.BOMComp component = m_serverState.CompArray[i];

                    if ( component.XRefId == xRefId )
                    {
                        index = i;
                        break;
                    }
                    else if (component.XRefTyp == ServerSchema.XRefTypeEnum.Internal)
                    {
                        // fall back to name if the file is local
                        if (String.Compare(component.Name, name, true) == 0)
                        {
                            index = i;
                            break;
                        }
                    }
                    else if (component.XRefId > 0)
                    {
                        try
                        {
                            // A server SOAP fault only skips this component. It does not end the
                            // search.
                            if (masterId == DocServices.Instance.GetFileByVersionId(component.XRefId).MasterId)
                            {
                                index = i;
                                break;
                            }
                        }
                        catch (SoapException)
                        {
                        }
                    }
                }
            }
            return index;
        }

        // validation
        private bool ValidateOccurrenceIndex(int occIndex)
        {
            // Needs server state and a non-null InstArray, or it throws.
            return (occIndex >= 0) && (occIndex < m_serverState.InstArray.Length);
        }

        private bool ValidateComponentIndex(int compIndex)
        {
            return (compIndex >= 0) && (compIndex < m_serverState.CompArray.Length);
        }

        // replace the current component of the current instance with a new component
        public void CopyBOMNode(int compIndex, String newComponentName, long xRefId, bool updatePartNumber)
        {
            // The part number is set from the new name without its extension or cleared; either
            // way it is keyed by the current component id.
            if (!ValidateComponentIndex(compIndex))
            {
                return;
            }

            if (updatePartNumber)
                UpdatePartNumber(GetComponentDefId(compIndex), Path.GetFileNameWithoutExtension(newComponentName));
            else
                RemovePartNumber(GetComponentDefId(compIndex));

            // Only update the xref if it's valid for this component
            if (GetComponentXRefID(compIndex) != -1)
            {
                SetComponentXRefID(compIndex, xRefId);
            }

            SetComponentName(compIndex, newComponentName);
        }

        // This method is used to remove the component from the instance list.  The capability
        // to remove references to an internal component definition for replaces and missing
        // documents.
        public void RemoveComponentInstance(int compIndex)
        {
            if (!ValidateComponentIndex(compIndex))
            {
                return;
            }
            ServerSchema.BOMComp component = m_serverState.CompArray[compIndex];
            if (component.BOMStruct == ServerSchema.BOMStructureEnum.Phantom)
            {
                RemovePhantomChildren(component);
            }
            RemoveComponent(component.Id);
        }

        /// <summary>
        /// Instances go first, where the component is either child or parent, then attributes,
        /// scheme occurrences and finally the definition.
        /// </summary>
        private void RemoveComponent(long compId)
        {
            RemoveInstances(compId);
            RemoveComponentAttributes(compId);
            RemoveSchemeOccurrences(compId);
            RemoveComponentDefinition(compId);
        }

        /// <summary>
        /// Removes every instance under the phantom, recursing through nested phantoms, and then
        /// deletes the child components that no remaining instance still uses.
        /// </summary>
        private void RemovePhantomChildren(ServerSchema.BOMComp bomComp)
        {
            Dictionary<long, long> removeComps = new Dictionary<long, long>(); // use a dictionary to track the removal list
            if (m_serverState.InstArray != null)
            {
                // first pass: pull out all direct children.  this will allow us
                // to identify the transient phantoms to denote for complete removal
                List<ServerSchema.BOMInst> childInsts = GetPhantomInstances(bomComp);
                // The children are taken out of the list first, so the check below only sees
                // instances outside this phantom's subtree.
                List<ServerSchema.BOMInst> remainingInsts = new List<ServerSchema.BOMInst>(m_serverState.InstArray);
                foreach (ServerSchema.BOMInst childInst in childInsts)
                {
                    removeComps[childInst.CldId] = 1;
                    remainingInsts.Remove(childInst);
                }
                m_serverState.InstArray = remainingInsts.ToArray();
            }
            // second pass:  components still referenced by a remaining instance are kept,
            // all others are removed completely
            if (removeComps.Count > 0)
            {
                foreach (ServerSchema.BOMInst inst in m_serverState.InstArray)
                {
                    // A child that still appears as a child or parent in some other instance is
                    // taken off the removal list and kept.
                    if ( removeComps.ContainsKey(inst.CldId))
                    {
                        removeComps.Remove(inst.CldId);
                    }
                    else if ( removeComps.ContainsKey(inst.ParId))
                    {
                        removeComps.Remove(inst.ParId);
                    }
                }
                foreach (long compId in removeComps.Keys)
                {
                    // RemoveComponent also drops the component's remaining instances, attributes,
                    // scheme occurrences and definition.
                    RemoveComponent(compId);
                }
            }
        }

        /// <summary>
        /// Collects this phantom's direct child instances and, for each child that is itself a
        /// phantom, that child's instances too, depth first. A cycle of phantoms would recurse
        /// without end.
        /// </summary>
        private List<ServerSchema.BOMInst> GetPhantomInstances(ServerSchema.BOMComp bomComp)
        {
            List<ServerSchema.BOMInst> instList = new List<ServerSchema.BOMInst>();
            foreach (ServerSchema.BOMInst inst in m_serverState.InstArray)
            {
                if (inst.ParId == bomComp.Id)
                {
                    instList.Add(inst);
                    ServerSchema.BOMComp childComp = GetComponentFromId(inst.CldId);
                    if (childComp != null && childComp.BOMStruct == ServerSchema.BOMStructureEnum.Phantom)
                    {
                        instList.AddRange(GetPhantomInstances(childComp));
                    }
                }
            }
            return instList;
        }


        private ServerSchema.BOMComp GetComponentFromId(long compId)
        {
            foreach (ServerSchema.BOMComp component in m_serverState.CompArray)
            {
                if (component.Id == compId)
                {
                    return component;
                }
            }
            return null;
        }

        private ServerSchema.BOMSchm GetSchemeFromId(long schemeId)
        {
            foreach (ServerSchema.BOMSchm scheme in m_serverState.SchmArray)
            {
                if (scheme.Id == schemeId)
                {
                    return scheme;
                }
            }
            return null;
        }

        private ServerSchema.BOMSchmOccur GetSchemeOccurrenceFromId(long schemeOccurrenceId)
        {
            foreach (ServerSchema.BOMSchmOccur schemeOccurrence in m_serverState.SchmOccArray)
            {
                if (schemeOccurrence.Id == schemeOccurrenceId)
                {
                    return schemeOccurrence;
                }
            }
            return null;
        }

        private ServerSchema.BOMRefDesig GetReferenceDesignatorFromId(long referenceDesignatorId)
        {
            foreach (ServerSchema.BOMRefDesig bomRefDesig in m_serverState.RefDsgArray)
            {
                if (bomRefDesig.Id == referenceDesignatorId)
                {
                    return bomRefDesig;
                }
            }
            return null;
        }

        // This method removes any component attributes for the specified component
        public void RemoveComponentAttributes(long compId)
        {
            if (m_serverState.CompAttrArray == null)
            {
                return;
            }

            List<ServerSchema.BOMCompAttr> compAttrArray = new List<ServerSchema.BOMCompAttr>(m_serverState.CompAttrArray);
            for (int i = compAttrArray.Count - 1; i >= 0; i--)
            {
                ServerSchema.BOMCompAttr compAttr = compAttrArray[i];
                if (compAttr.CompId == compId)
                {
                    compAttrArray.RemoveAt(i);
                }
            }
            m_serverState.CompAttrArray = compAttrArray.ToArray();
        }

        private void RemoveSchemeOccurrences(long compId)
        {
            if (m_serverState.SchmOccArray == null)
            {
                return;
            }

            List<ServerSchema.BOMSchmOccur> schmOccArray = new List<ServerSchema.BOMSchmOccur>(m_serverState.SchmOccArray);
            for (int i = schmOccArray.Count - 1; i >= 0; i--)
            {
                ServerSchema.BOMSchmOccur schmOcc = schmOccArray[i];
                if (schmOcc.CompId == compId)
                {
                    schmOccArray.RemoveAt(i);
                }
            }
            m_serverState.SchmOccArray = schmOccArray.ToArray();
        }

        private void RemoveInstances(long compId)
        {
            if (m_serverState.InstArray == null)
            {
                return;
            }

            List<ServerSchema.BOMInst> instArray = new List<ServerSchema.BOMInst>(m_serverState.InstArray);
            // Counts down over the original array, so each index still matches the copied list as
            // items are removed from its end.
            for (int i = m_serverState.InstArray.Length - 1; i >= 0; i--)
            {
                ServerSchema.BOMInst inst = m_serverState.InstArray[i];
                if (inst.CldId == compId || inst.ParId == compId)
                {
                    instArray.RemoveAt(i);
                }
            }
            m_serverState.InstArray = instArray.ToArray();
        }

        private void RemoveComponentDefinition(long compId)
        {
            if (m_serverState.CompArray == null)
            {
                return;
            }

            // Only the first match from the end is removed. Component ids are assumed to be
            // unique.
            for (int i = m_serverState.CompArray.Length - 1; i >= 0; i--)
            {
                ServerSchema.BOMComp comp = m_serverState.CompArray[i];
                if (comp.Id == compId)
                {
                    List<ServerSchema.BOMComp> compList = new List<ServerSchema.BOMComp>(m_serverState.CompArray);
                    compList.RemoveAt(i);
                    m_serverState.CompArray = compList.ToArray();
                    break;
                }
            }
        }
        
        // This method replaces the current component and its refeances with the incomming
        // component and its children.
        public void ReplaceComponent(int compIndex, BOMData replaceBOMData, int replaceRootIndex, long xRefId)
        {
            if (replaceRootIndex < 0 || compIndex < 0)
            {
                return;
            }
            ServerSchema.BOMComp currentComp = m_serverState.CompArray[compIndex];
            // check whether existing item is phantom and remove its children from BOM prior to replacing the component
            if (currentComp.BOMStruct == ServerSchema.BOMStructureEnum.Phantom)
            {
                RemovePhantomChildren(currentComp);
            }

            // The replacement keeps the old component id, so existing instances that point at it
            // stay linked.
            long currentCompId = GetComponentDefId(compIndex);

            // Clone the replacing component definition.
            ServerSchema.BOMComp replaceComp = CloneComponent(replaceBOMData.m_serverState.CompArray[replaceRootIndex]);

            // Set its Id and keep the occurrence settings.
            replaceComp.Id = currentCompId;
            replaceComp.XRefId = xRefId;
            // The cloned component takes its xref type from the slot it replaces, not from the
            // source BOM.
            replaceComp.XRefTyp = m_serverState.CompArray[compIndex].XRefTyp;

            // Store the replacing component definition into this BOMData.
            m_serverState.CompArray[compIndex] = replaceComp;

            // Delete the attributes that exist for the replaced component.
            RemoveComponentAttributes(currentCompId);

            // Add in replacing component's attribute definition and values.
            CopyCompAttributesFromBOM(replaceBOMData, currentCompId, replaceBOMData.GetComponentDefId(replaceRootIndex));

            // Check if the new component is phantom to replicate children
            if (replaceComp.BOMStruct == ServerSchema.BOMStructureEnum.Phantom)
            {
                // Scheme occurrences are cleared only when the new component is a phantom.
                RemoveSchemeOccurrences(currentCompId);
                CopyPhantomChildren(replaceBOMData, currentCompId, replaceBOMData.GetComponentDefId(replaceRootIndex));
            }
        }

        private ServerSchema.BOMComp CloneComponent(ServerSchema.BOMComp copyComp)
        {
            ServerSchema.BOMComp clonedComp = new ServerSchema.BOMComp();

            clonedComp.Id = copyComp.Id;
            clonedComp.XRefId = copyComp.XRefId;
            clonedComp.XRefTyp = copyComp.XRefTyp;
            clonedComp.UniqueId = copyComp.UniqueId;
            clonedComp.Name = copyComp.Name;
            clonedComp.CompTyp = copyComp.CompTyp;
            clonedComp.BaseUOM = copyComp.BaseUOM;
            clonedComp.BaseQty = copyComp.BaseQty;
            clonedComp.BOMStruct = copyComp.BOMStruct;

            return clonedComp;
        }

        private ServerSchema.BOMInst CloneInstance(ServerSchema.BOMInst copyInst)
        {
            ServerSchema.BOMInst clonedInst = new ServerSchema.BOMInst();

            clonedInst.Id = copyInst.Id;
            clonedInst.CldId = copyInst.CldId;
            clonedInst.ParId = copyInst.ParId;
            clonedInst.Quant = copyInst.Quant;
            clonedInst.QuantOverde = copyInst.QuantOverde;

            return clonedInst;
        }

        private void CopyPhantomChildren(BOMData copyFrom, long copyToCompId, long copyFromCompId)
        {
            if (copyFrom.m_serverState.InstArray == null)
            {
                return;
            }

            // Keyed by component reference, so a phantom used by several instances of the source
            // parent gets its child instances copied once, not once per instance.
            Dictionary<ServerSchema.BOMComp, bool> copiedComps = new Dictionary<ServerSchema.BOMComp, bool>();
            foreach (ServerSchema.BOMInst copyInstance in copyFrom.m_serverState.InstArray)
            {
                // A null copy (no find-phantom helper is set) skips this child, and its subtree is
                // not copied.
                if (copyInstance.ParId == copyFromCompId)
                {
                    // make a copy of the phantom component.
                    ServerSchema.BOMComp copyComp = CopyPhantomComponent(
                        copyFrom, copyInstance.CldId);

                    // we want to make sure we only copy this instance once.
                    // there can be multiple instances for the same component if the
                    // 'copyFrom' phantom is used multiple times.
                    if( copyComp != null && !copiedComps.ContainsKey(copyComp) )
                    {
                        copiedComps[copyComp] = true;

                        // Runs before the recursive call below, so the child's own instances are
                        // added after the child is linked to its new parent.
                        CopyChildInstances(copyFrom, copyToCompId, copyComp.Id,
                            copyFromCompId, copyInstance.CldId);
                        // Copy child instance children
                        if (copyComp != null && copyComp.BOMStruct == ServerSchema.BOMStructureEnum.Phantom)
                        {
                            // Recursion stops at the first non-phantom child; a cycle of phantoms
                            // would recurse without end.
                            CopyPhantomChildren(copyFrom, copyComp.Id, copyInstance.CldId);
                        }
                    }
                }
            }
        }

        private void CopyChildInstances(BOMData copyFrom, long copyToParentId, long copyToChildId, long copyFromParentId, long copyFromChildId)
        {
            List<ServerSchema.BOMInst> copiedInst = new List<ServerSchema.BOMInst>();
            foreach (ServerSchema.BOMInst inst in copyFrom.m_serverState.InstArray)
            {
                if (inst.CldId == copyFromChildId && inst.ParId == copyFromParentId)
                {
                    ServerSchema.BOMInst newInst = CloneInstance(inst);
                    newInst.ParId = copyToParentId;
                    newInst.CldId = copyToChildId;
                    copiedInst.Add(newInst);
                }
            }
            AddInstances(copiedInst);
        }

        /// <summary>
        /// Returns null when no find-phantom helper is set. Otherwise it reuses the component the
        /// helper finds or appends a cloned one with a fresh id.
        /// </summary>
        private ServerSchema.BOMComp CopyPhantomComponent(BOMData copyFrom, long copyFromId)
        {
            // store a local copy of the original phantom component def
            ServerSchema.BOMComp copyComp = copyFrom.GetComponentFromId(copyFromId);
            ServerSchema.BOMComp newComp = null;
            if (m_findPhantom != null)
            {
                // The helper must return an index into this BOM's CompArray, or -1 when it finds
                // no match.
                int phantomCompIndex = m_findPhantom(this, copyComp.XRefId, copyComp.Name);
                if (phantomCompIndex == -1)
                {
                    List<ServerSchema.BOMComp> newCompList = new List<ServerSchema.BOMComp>(m_serverState.CompArray);
                    // The clone is marked External and gets an id one above the largest current
                    // component id. Its attributes come from the source component.
                    newComp = CloneComponent(copyComp);
                    newComp.Id = GetNextComponentId();
                    newComp.XRefTyp = ServerSchema.XRefTypeEnum.External;
                    newCompList.Add(newComp);
                    m_serverState.CompArray = newCompList.ToArray();
                    CopyCompAttributesFromBOM(copyFrom, newComp.Id, copyFromId);
                }
                else
                {
                    // We found an equivalent phantom and a copy is not required. Note that we leave compId as is. When the
                    // original copy requests compAttr and compSchmOccurrence copies, they will work off this same (it & copyFrom) pair.
                    // However, this copying would have already occurred, resulting in attrs being copied twice, leading to invalid data.
                    // On the other hand, if we don't allow the copying to happen, no attributes will be copied, and the properties for the
                    // phantom will be lost.
                    newComp = m_serverState.CompArray[phantomCompIndex];
                    // A reused phantom has its xref and name overwritten from the source. Its
                    // existing attributes are left as they are and no more are copied.
                    newComp.XRefId = copyComp.XRefId;
                    newComp.Name = copyComp.Name;
                }
            }
            return newComp;
        }

        /// <summary>
        /// Copies the attributes of one source component onto a component here and remaps their
        /// property ids to this BOM's definitions. Does nothing if either side lacks PropArray or
        /// CompAttrArray.
        /// </summary>
        private void CopyCompAttributesFromBOM(BOMData copyFrom, long copyToCompId, long copyFromCompId)
        {
            if (copyFrom == null || copyFrom.m_serverState == null || copyFrom.m_serverState.PropArray == null || copyFrom.m_serverState.CompAttrArray == null)
            {
                return;
            }
            if (this.m_serverState.PropArray == null || this.m_serverState.CompAttrArray == null)
            {
                return;
            }

            // Property definitions (those stored in m_serverState.PropArray), are persistent whether
            // they are associated with any component or not, and any component referencing the definition
            // needs to update whenever the definition changes. Instances of properties are persisted
            // in the CompAttr array and get removed when a component is deleted to avoid bloating. This
            // causes an index problem when removing all attributes from a component, where those values
            // are added to the end of the array but the property definition indicies are based on the row
            // index in the PropArray and may vary between different BOMs of the same assembly.
            // Keeping this in mind, the algorithm is
            // - find equivalent property definitions
            // - if one is not found, add a new property and associate it with the newly created component
            // - create new attribute values for component.

            List<ServerSchema.BOMProp> interProps = new List<ServerSchema.BOMProp>(m_serverState.PropArray);
            // Maps a source property id to the id of the matching or new definition in this BOM.
            Dictionary<long, long> addedPropMap = new Dictionary<long, long>();
            long nextPropId = GetNextPropertyId();
            foreach (ServerSchema.BOMProp copyProp in copyFrom.m_serverState.PropArray)
            {
                // Order matters between FindEquivalentProperty and GetNextPropertyId. To begin searching for equivalent
                // properties, the nextPropId is initialized from GetNextPropertyId. If the property from the copyFrom BOM
                // already exists, nextPropId will be wrong, but we haven't added anything to the array at the moment, so it
                // doesn't matter. See comment about tracking prop as equivalent in the current BOM below.
                ServerSchema.BOMProp foundProp = FindEquivalentProperty(copyProp);
                if (foundProp != null)
                {
                    // Property already exists
                    addedPropMap[copyProp.Id] = foundProp.Id;
                }
                else
                {
                    // need to add a new property attribute to the current BOM.
                    addedPropMap[copyProp.Id] = nextPropId;

                    foundProp = new ServerSchema.BOMProp();
                    foundProp.Id = nextPropId;

                    foundProp.PropSetId = copyProp.PropSetId;
                    foundProp.PropId = copyProp.PropId;
                    foundProp.Name = copyProp.Name;
                    foundProp.DispName = copyProp.DispName;
                    foundProp.Typ = copyProp.Typ;
                    interProps.Add(foundProp);
                    // Ids are handed out in sequence. With max id 7 here, the first new definition
                    // gets 8 and the next 9.
                    nextPropId += 1; // See comment about tracking prop as equivalent in the current BOM above.
                }
            }
            m_serverState.PropArray = interProps.ToArray();

            List<ServerSchema.BOMCompAttr> currCompAttr = new List<ServerSchema.BOMCompAttr>(m_serverState.CompAttrArray);
            long nextCompAttrId = GetNextComponentAttributeId();

            foreach (ServerSchema.BOMCompAttr compAttr in copyFrom.m_serverState.CompAttrArray)
            {
                if (compAttr.CompId == copyFromCompId)
                {
                    ServerSchema.BOMCompAttr newCompAttr = new ServerSchema.BOMCompAttr();
                    newCompAttr.CompId = copyToCompId;
                    // Attribute ids start one above the largest existing attribute id and rise by
                    // one for each copied value.
                    newCompAttr.Id = nextCompAttrId++;
                    // Any source property id with no entry in the map is kept unchanged.
                    newCompAttr.PropId = addedPropMap.ContainsKey(compAttr.PropId) ? addedPropMap[compAttr.PropId] : compAttr.PropId;
                    newCompAttr.Val = compAttr.Val;
                    currCompAttr.Add(newCompAttr);
                }
            }
            m_serverState.CompAttrArray = currCompAttr.ToArray();
        }

        // matching by propid and propsetid
        private ServerSchema.BOMProp FindEquivalentProperty(ServerSchema.BOMProp copyProp)
        {
            foreach (ServerSchema.BOMProp currProp in this.m_serverState.PropArray)
            {
                if (copyProp.PropId == currProp.PropId && copyProp.PropSetId == currProp.PropSetId && copyProp.Typ == currProp.Typ)
                {
                    return currProp;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on property set id (case-insensitive), property id and type; creates a new
        /// definition only when none matches. Assumes PropArray is non-null.
        /// </summary>
        private ServerSchema.BOMProp FindOrCreateProperty(
             string propSetId, string propId,
             ServerSchema.PropertyTypeEnum propType,
             string propName, string propDisplayName)
        {
            // Find existing property.
            for (int index = 0; index < m_serverState.PropArray.Length; index++)
            {
                ServerSchema.BOMProp prop = m_serverState.PropArray[index];
                if (String.Compare(prop.PropSetId, propSetId, true) == 0 && prop.PropId == propId && prop.Typ == propType)
                {
                    return prop;
                }
            }

            // Create new property
            long nextPropId = GetNextPropertyId();
            List<ServerSchema.BOMProp> interProps = new List<ServerSchema.BOMProp>(m_serverState.PropArray);

            ServerSchema.BOMProp foundProp = new ServerSchema.BOMProp();
            foundProp.Id = nextPropId;
            foundProp.PropSetId = propSetId;
            foundProp.PropId = propId;
            foundProp.Name = propName;
            foundProp.DispName = propDisplayName;
            foundProp.Typ = propType;

            interProps.Add(foundProp);
            m_serverState.PropArray = interProps.ToArray();

            return foundProp;
        }

        /// <summary>
        /// Returns the index of the first component that is never a child in any instance, or -1 if
        /// there are no components or every component is a child.
        /// </summary>
        public int GetRootComponentIndex()
        {
            int rootIndex = -1;
            if (m_serverState == null || m_serverState.CompArray == null)
            {
                return rootIndex;
            }

            for (int i = 0; i < m_serverState.CompArray.Length; i++)
            {
                ServerSchema.BOMComp comp = m_serverState.CompArray[i];
                // Stays set when InstArray is null, so the first component is taken as the root.
                rootIndex = i;
                if (m_serverState.InstArray != null)
                {
                    for (int instIndex = 0; instIndex < m_serverState.InstArray.Length; instIndex++)
                    {
                        ServerSchema.BOMInst inst = m_serverState.InstArray[instIndex];
                        if (inst.CldId == comp.Id)
                        {
                            rootIndex = -1;
                            break;
                        }
                    }
                }
                if (rootIndex != -1)
                {
                    break;
                }
            }
            return rootIndex;
        }
        
        /// <summary>
        /// Does nothing when the index is out of range or the phantom BOM has no state. Only the
        /// first internal component in phantomBOM with xref -1 and the same unique id is used.
        /// </summary>
        public void RefreshPhantom(int compIndex, BOMData phantomBOM, long newXRefId)
        {
            if ( !ValidateComponentIndex(compIndex))
            {
                return;
            }
            if (phantomBOM.m_serverState == null)
            {
                return;
            }
            // Evaluate BOMCompArray to retrieve the BOMComp instance that corresponds to the phantom in question.
            ServerSchema.BOMComp mainComponent = m_serverState.CompArray[compIndex];
            foreach (ServerSchema.BOMComp phantomComponent in phantomBOM.m_serverState.CompArray)
            {
                if (phantomComponent.XRefId == -1 &&  phantomComponent.XRefTyp == ServerSchema.XRefTypeEnum.Internal && mainComponent.UniqueId == phantomComponent.UniqueId)
                {
                    RefreshPhantom( mainComponent, phantomComponent, phantomBOM, newXRefId);
                    break;
                }
            }
        }

        // refresh the internal phantom with new data
        private void RefreshPhantom(ServerSchema.BOMComp currentComp, ServerSchema.BOMComp phantomComp, BOMData phantomBOM, long newXRefId)
        {
            // The old children are removed before the name and xref change. The new children are
            // then copied under the same component id.
            RemovePhantomChildren(currentComp);
            currentComp.Name = phantomComp.Name;
            currentComp.XRefId = newXRefId;
            CopyPhantomChildren(phantomBOM, currentComp.Id, phantomComp.Id);
        }

        /// <summary>
        /// Moves every instance of the old component onto the new one and then deletes the old
        /// component. Both indexes must be non-negative, and there is no upper-bound check.
        /// </summary>
        public void ReplaceInstance(int oldCompIndex, int newCompIndex)
        {
            if ( oldCompIndex < 0 || newCompIndex < 0)
            {
                return;
            }

            ServerSchema.BOMComp oldComp = m_serverState.CompArray[oldCompIndex];
            ServerSchema.BOMComp newComp = m_serverState.CompArray[newCompIndex];

            // Special case for phantoms:  XRef information is overridden
            // Take the simple, slow route for now
            if (oldComp.BOMStruct == ServerSchema.BOMStructureEnum.Phantom)
            {
                RemovePhantomChildren(oldComp);
            }
            // Has to run before RemoveComponent, which would otherwise delete the instances that
            // now refer to the new id.
            UpdateInstanceCompId(oldComp.Id, newComp.Id);
            RemoveComponent(oldComp.Id);
            if (newComp.BOMStruct == ServerSchema.BOMStructureEnum.Phantom)
            {
                // Clones of the new phantom's existing child instances are re-added with fresh
                // ids, so its child instances are duplicated.
                List<ServerSchema.BOMInst> childInst = CopyChildInstances(newComp.Id);
                AddInstances(childInst);
            }
        }

        private List<ServerSchema.BOMInst> CopyChildInstances(long parentCompId)
        {
            List<ServerSchema.BOMInst> childInst = new List<ServerSchema.BOMInst>();
            if (m_serverState.InstArray != null)
            {
                foreach (ServerSchema.BOMInst inst in m_serverState.InstArray)
                {
                    if (inst.ParId == parentCompId)
                    {
                        childInst.Add(CloneInstance(inst));
                    }
                }
            }
            return childInst;
        }

        /// <summary>
        /// Overwrites each instance's Id with sequential ids starting one above the current
        /// maximum. Both the list items and InstArray must be non-null.
        /// </summary>
        private void AddInstances(List<ServerSchema.BOMInst> instancesToAdd)
        {
            List<ServerSchema.BOMInst> currentInst = new List<ServerSchema.BOMInst>(m_serverState.InstArray);
            long nextInstId = GetNextInstanceId();
            foreach (ServerSchema.BOMInst instToAdd in instancesToAdd)
            {
                instToAdd.Id = nextInstId++;
                currentInst.Add(instToAdd);
            }
            m_serverState.InstArray = currentInst.ToArray();
        }

        /// <summary>
        /// Ids for instances, properties, components and attributes start at 0 in an empty array.
        /// Scheme and designator ids start at 1. All rise to one above the current maximum.
        /// </summary>
        private long GetNextInstanceId()
        {
            long nextId = 0;
            if (m_serverState.InstArray != null)
            {
                foreach (ServerSchema.BOMInst inst in m_serverState.InstArray )
                {
                    if ( inst.Id >= nextId)
                    {
                        nextId = inst.Id + 1;
                    }
                }
            }
            return nextId;
        }

        private long GetNextPropertyId()
        {
            long nextId = 0;
            foreach (ServerSchema.BOMProp prop in m_serverState.PropArray )
            {
                if ( prop.Id >= nextId)
                {
                    nextId = prop.Id + 1;
                }
            }
            return nextId;
        }

        private long GetNextComponentId()
        {
            long nextId = 0;
            foreach (ServerSchema.BOMComp comp in m_serverState.CompArray)
            {
                if ( comp.Id >= nextId)
                {
                    nextId = comp.Id + 1;
                }
            }
            return nextId;
        }

        private long GetNextComponentAttributeId()
        {
            long nextId = 0;
            foreach (ServerSchema.BOMCompAttr compAttr in m_serverState.CompAttrArray)
            {
                if ( compAttr.Id >= nextId)
                {
                    nextId = compAttr.Id + 1;
                }
            }
            return nextId;
        }

        private long GetNextSchemeId()
        {
            long nextId = 1;
            foreach (ServerSchema.BOMSchm scheme in m_serverState.SchmArray)
            {
                if (scheme.Id >= nextId)
                {
                    nextId = scheme.Id + 1;
                }
            }
            return nextId;
        }

        private long GetNextSchemeOccurrenceId()
        {
            long nextId = 1;
            foreach (ServerSchema.BOMSchmOccur schemeOccurrence in m_serverState.SchmOccArray)
            {
                if (schemeOccurrence.Id >= nextId)
                {
                    nextId = schemeOccurrence.Id + 1;
                }
            }
            return nextId;
        }

        private long GetNextReferenceDesignatorId()
        {
            long nextId = 1;
            foreach (ServerSchema.BOMRefDesig bomRefDesig in m_serverState.RefDsgArray)
            {
                if (bomRefDesig.Id >= nextId)
                {
                    nextId = bomRefDesig.Id + 1;
                }
            }
            return nextId;
        }

        private long GetNextReferenceDesignatorAttributeId()
        {
            long nextId = 1;
            foreach (ServerSchema.BOMRefDesigAttr bomRefDesigAttr in m_serverState.RefDsgAttrArray)
            {
                if (bomRefDesigAttr.Id >= nextId)
                {
                    nextId = bomRefDesigAttr.Id + 1;
                }
            }
            return nextId;
        }

        private long GetNextComponentReferenceDesignatorId()
        {
            long nextId = 1;
            foreach (ServerSchema.BOMCompRefDesig bomCompRefDesig in m_serverState.CompRefDsgArray)
            {
                if (bomCompRefDesig.Id >= nextId)
                {
                    nextId = bomCompRefDesig.Id + 1;
                }
            }
            return nextId;
        }

        /// <summary>
        /// A single instance whose child and parent are both the old id only has its child updated,
        /// because of the else.
        /// </summary>
        private void UpdateInstanceCompId(long oldCompId, long newCompId)
        {
            if (m_serverState.InstArray == null)
            {
                return;
            }

            foreach (ServerSchema.BOMInst inst in m_serverState.InstArray)
            {
                if (inst.CldId == oldCompId)
                {
                    inst.CldId = newCompId;
                }
                else if (inst.ParId == oldCompId)
                {
                    inst.ParId = newCompId;
                }
            }
        }
        /// <summary>
        /// Removes the part number and the EquivalenceValue properties of a component
        /// </summary>
        /// <param name="compId">The ID of the component to update the property value for</param>        
        public void RemovePartNumber(long compId)
        {
            if (m_serverState == null || m_serverState.PropArray == null)
            {
                return;
            }
            // find all possible definitions of part number. It's possible that 2 or more have different propIds
            bool found = false;
            bool equivalent = false;
            for (int propArrayIndex = 0; propArrayIndex < m_serverState.PropArray.Length; propArrayIndex++)
            {
                ServerSchema.BOMProp propDef = m_serverState.PropArray[propArrayIndex];
                //If the mpn of the imported file is different from the uprev version
                //The name won't change. In the case, the inventor property "Number" is being used to
               // keep track of the current name of the file.				
                if (String.Compare(propDef.PropSetId, "32853F0F-3444-11D1-9E93-0060B03C1CA6", true) == 0
                    && propDef.PropId == "5"
                    && propDef.Typ == ServerSchema.PropertyTypeEnum.Text
                )
                {
                    ClearProperty(propDef, compId);
                    found = true;
                }
                
                //If in some case, the "Number" property doesn't contain the mpn, we should still be able to use the equivalence value
                else if (String.Compare(propDef.PropSetId, "32853F0F-3444-11D1-9E93-0060B03C1CA6",true) == 0 
                    && String.Compare(propDef.PropId, "EquivalenceValue", true) == 0 
                    && propDef.Typ == ServerSchema.PropertyTypeEnum.Text
                )
                {
                    ClearProperty(propDef, compId);
                    equivalent = true;
                }

                if(found && equivalent)
                    break;
            }
        }


        /// <summary>
        /// Empties only the last matching attribute. Assumes CompAttrArray is non-null, which
        /// RemovePartNumber does not check.
        /// </summary>
        private void ClearProperty(ServerSchema.BOMProp bomProp, long compId)
        {
            for (int attrArrayIndex = m_serverState.CompAttrArray.Length - 1; attrArrayIndex >= 0; attrArrayIndex--)
            {
                ServerSchema.BOMCompAttr compAttr = m_serverState.CompAttrArray[attrArrayIndex];

                if (bomProp.Id == compAttr.PropId && compId == compAttr.CompId)
                {
                    // the expectation of the client is that the Value clear happens regardless of the
                    // current value
                    compAttr.Val = "";
                    break;
                }
            }
        }

        /// <summary>
        /// Updates the part number and the EquivalenceValue properties of a component
        /// </summary>
        /// <param name="compId">The ID of the component to update the property value for</param>
        /// <param name="newPartNumber">The new part number</param>        
        public void UpdatePartNumber(long compId, string newPartNumber)
        {
            if (m_serverState == null || m_serverState.PropArray == null || m_serverState.CompAttrArray == null)
            {
                return;
            }
            // find all possible definitions of part number. It's possible that 2 or more have different propIds
            bool found = false;
            bool equivalent = false;

            for (int propArrayIndex = 0; propArrayIndex < m_serverState.PropArray.Length; propArrayIndex++)
            {
                ServerSchema.BOMProp propDef = m_serverState.PropArray[propArrayIndex];
                //If the mpn of the imported file is different from the uprev version
                //The name won't change. In the case, the inventor property "Number" is being used to
               // keep track of the current name of the file.				
                if (propDef.PropSetId.ToUpper() == "32853F0F-3444-11D1-9E93-0060B03C1CA6"
                    && propDef.PropId == "5"
                    && propDef.Typ == ServerSchema.PropertyTypeEnum.Text
                )
                {
                    UpdatePropertyValue(propDef, compId, newPartNumber);

                    found = true;
                }
                
                //If in some case, the "Number" property doesn't contain the mpn, we should still be able to use the equivalence value
                else if (String.Compare(propDef.PropSetId, "32853F0F-3444-11D1-9E93-0060B03C1CA6",true) == 0 
                    && String.Compare(propDef.PropId, "EquivalenceValue", true) == 0 
                    && propDef.Typ == ServerSchema.PropertyTypeEnum.Text
                )
                {
                    UpdatePropertyValue(propDef, compId, newPartNumber);
                    equivalent = true;
                }

                if(found && equivalent)
                    break;
            }

        }

        /// <summary>
        /// Sets only the last matching attribute. A component with no attribute for the property
        /// gets no new one.
        /// </summary>
        private void UpdatePropertyValue(ServerSchema.BOMProp bomProp, long compId, string newValue)
        {
            for (int attrArrayIndex = m_serverState.CompAttrArray.Length - 1; attrArrayIndex >= 0; attrArrayIndex--)
            {
                ServerSchema.BOMCompAttr compAttr = m_serverState.CompAttrArray[attrArrayIndex];

                if (bomProp.Id == compAttr.PropId && compId == compAttr.CompId)
                {
                    m_serverState.CompAttrArray[attrArrayIndex].Val = newValue;
                    break;
                }
            }
        }

        // This function will add a property if it does not exist else update it.
        // <param name="compId">The ID of the component to update the property value for</param>
        // <param name="propSetId">The property set ID of the property set that the property is in</param>
        // <param name="propId">The property ID of the property</param>
        // <param name="propType">The type of the property to update</param>
        // <param name="propName">The actual name of the property</param>
        // <param name="propDisplayName">The localized display name of the property</param>        
        // <param name="propValue">The value of the property</param>
        public void UpdateProperty(long compId,
                string propSetId, string propId, ServerSchema.PropertyTypeEnum propType,
                string propName, string propDisplayName, object propValue)
        {
            if (m_serverState == null || m_serverState.PropArray == null || m_serverState.CompAttrArray == null)
            {
                return;
            }

            // Find property. If not found then create a new property. 
            ServerSchema.BOMProp foundProp = FindOrCreateProperty(propSetId, propId, propType, propName, propDisplayName);

            bool replaceValue = false;
            int compAttrIndex;
            // Search for existing property definition
            for (compAttrIndex = m_serverState.CompAttrArray.Length - 1; compAttrIndex >= 0; compAttrIndex--)
            {
                ServerSchema.BOMCompAttr compAttr = m_serverState.CompAttrArray[compAttrIndex];
                if (foundProp.Id == compAttr.PropId && compId == compAttr.CompId)
                {
                    m_serverState.CompAttrArray[compAttrIndex].Val = propValue.ToString();
                    replaceValue = true;
                    break;
                }
            }
            if (!replaceValue)
            {
                List<ServerSchema.BOMCompAttr> compAttrArray = new List<ServerSchema.BOMCompAttr>(m_serverState.CompAttrArray);
                ServerSchema.BOMCompAttr compAttr = new ServerSchema.BOMCompAttr();
                compAttr.CompId = compId;
                compAttr.Id = GetNextComponentAttributeId();
                compAttr.PropId = foundProp.Id;
                compAttr.Val = propValue.ToString();
                compAttrArray.Add(compAttr);
                m_serverState.CompAttrArray = compAttrArray.ToArray();
            }
        }

        /// <summary>
        /// Returns -1 when the root component id is not in CompArray; otherwise returns the new
        /// scheme id.
        /// </summary>
        private long AddScheme(ServerSchema.SchemeTypeEnum schemeType,
            long rootCompId, bool inseparableAsPart,
            bool inseparablePromotesPurchased, bool purchasedAsPart)
        {
            if (GetComponentFromId(rootCompId) == null)
            {
                return -1; // failure
            }

            long schemeId = GetNextSchemeId();
            ServerSchema.BOMSchm newScheme = new ServerSchema.BOMSchm();
            newScheme.Id = schemeId;
            newScheme.SchmTyp = schemeType;
            newScheme.RootCompId = rootCompId;
            newScheme.InsepAsPrt = inseparableAsPart;
            newScheme.InsepPrmtsPrch = inseparablePromotesPurchased;
            newScheme.PrchAsPrt = purchasedAsPart;

            List<ServerSchema.BOMSchm> newSchemeList =
                new List<ServerSchema.BOMSchm>(m_serverState.SchmArray);

            newSchemeList.Add(newScheme);
            m_serverState.SchmArray = newSchemeList.ToArray();

            return schemeId;
        }
        public long AddStructuredScheme(long rootCompId)
        {
            return AddScheme(ServerSchema.SchemeTypeEnum.Structured, rootCompId, false, false, false);
        }
        public long AddPartsOnlyScheme(long rootCompId, bool inseparableAsPart, bool inseparablePromotesPurchased, bool purchasedAsPart)
        {
            return AddScheme(ServerSchema.SchemeTypeEnum.PartsOnly, rootCompId, inseparableAsPart, inseparablePromotesPurchased, purchasedAsPart);
        }

        // NOTE - behaviors may change as new features are added
        // Individual schemes can be simplified to only have a single occurrence parent (the most common implementation)
        // BOM occurrences will only exist for the structured bom parts.
        // -- ParentOccurrenceId is not used for partsonly schemes. Associated BOM components
        // -- could be parent only or child only or both parent and child, depending on whether or not
        // -- they are terminating.
        // -- CompId is the root component for structured and for partsonly, "inseperate as part" has not been checked,
        // -- therefore, it could be a parent only, child only, or both.
        public long AddSchemeOccurrence(int schemeId, long parentOccurrenceId, long compId, int order, string detailId)
        {
            if (GetSchemeFromId(schemeId) == null)
            {
                return -1; // failed to add scheme occurrence, this is an invalid Scheme Id
            }
            if (GetComponentFromId(compId) == null)
            {
                return -1; // failed to add scheme occurrence, this is an invalid Component Id
            }

            // A parent of -1 marks a top-level occurrence at depth 1. Otherwise depth is the
            // parent's depth plus one, e.g. parent at 2 gives 3.
            int depth = 0;
            if (parentOccurrenceId == -1)
            {
                depth = 1;
            }
            else
            {
                ServerSchema.BOMSchmOccur schemeOccurrenceParent = GetSchemeOccurrenceFromId(parentOccurrenceId);
                if (schemeOccurrenceParent == null)
                {
                    return -1; // failed to add scheme occurrence, the parent Id is not valid.
                }
                depth = schemeOccurrenceParent.Depth + 1;
            }

            long schemeOccurrenceId = GetNextSchemeOccurrenceId();
            ServerSchema.BOMSchmOccur newSchemeOccurrence = new ServerSchema.BOMSchmOccur();
            newSchemeOccurrence.Id = schemeOccurrenceId;
            newSchemeOccurrence.SchmId = schemeId;
            newSchemeOccurrence.ParOccurId = parentOccurrenceId;
            newSchemeOccurrence.CompId = compId;
            newSchemeOccurrence.Order = order;
            newSchemeOccurrence.DtlId = detailId;
            newSchemeOccurrence.Depth = depth;

            List<ServerSchema.BOMSchmOccur> newSchemeOccurrenceArray =
                new List<ServerSchema.BOMSchmOccur>(m_serverState.SchmOccArray);

            newSchemeOccurrenceArray.Add(newSchemeOccurrence);
            m_serverState.SchmOccArray = newSchemeOccurrenceArray.ToArray();

            return schemeOccurrenceId; // this is the new occurrence id
        }

        // NOTE - behaviors may change as new features are added
        // -- InstallationID, Tag, and Location must be unique amongst reference designators.
        // -- When querying back out, Tag will be returned as a (comma?) delimited string and the
        // -- implemetation must perform its own parsing.
        public long AddReferenceDesignator(string tag, string location, string installation)
        {
            long nextRefDesigId = GetNextReferenceDesignatorId();
            ServerSchema.BOMRefDesig newBomRefDesig = new ServerSchema.BOMRefDesig();
            newBomRefDesig.Id = nextRefDesigId;
            newBomRefDesig.Tag = tag;
            newBomRefDesig.Loc = location;
            newBomRefDesig.Inst = installation;

            List<ServerSchema.BOMRefDesig> newBomRefDesigArray =
                new List<ServerSchema.BOMRefDesig>(m_serverState.RefDsgArray);

            newBomRefDesigArray.Add(newBomRefDesig);
            m_serverState.RefDsgArray = newBomRefDesigArray.ToArray();

            return nextRefDesigId;
        }

        // NOTE - behaviors may change as new features are added
        // -- PropId must exist.
        public long AddReferenceDesignatorAttribute(long referenceDesignatorId, string propSetId, string propId,
            string name, string displayName, ServerSchema.PropertyTypeEnum type, string value)
        {
            if (GetReferenceDesignatorFromId(referenceDesignatorId) == null)
            {
                return -1; // invalid id, failed to add
            }

            // find the property definition
            ServerSchema.BOMProp foundProp = FindOrCreateProperty(propSetId, propId, type, name, displayName);

            long nextRefDesigAttrId = GetNextReferenceDesignatorAttributeId();
            ServerSchema.BOMRefDesigAttr newBomRefDesigAttr = new ServerSchema.BOMRefDesigAttr();
            newBomRefDesigAttr.Id = nextRefDesigAttrId;
            newBomRefDesigAttr.RefId = referenceDesignatorId;
            newBomRefDesigAttr.PropId = foundProp.Id;
            newBomRefDesigAttr.Val = value;

            List<ServerSchema.BOMRefDesigAttr> newBomRefDesigAttrArray =
                new List<ServerSchema.BOMRefDesigAttr>(m_serverState.RefDsgAttrArray);

            newBomRefDesigAttrArray.Add(newBomRefDesigAttr);
            m_serverState.RefDsgAttrArray = newBomRefDesigAttrArray.ToArray();

            return nextRefDesigAttrId;
        }
        
        public long AddComponentReferenceDesignator(long compId, long referenceDesignatorId, int count)
        {
            if (GetComponentFromId(compId) == null)
            {
                return -1; // bad component
            }
            if (GetReferenceDesignatorFromId(referenceDesignatorId) == null)
            {
                return -1; // bad reference designator
            }

            long nextCompRefDesigId = GetNextComponentReferenceDesignatorId();
            ServerSchema.BOMCompRefDesig newBomCompRefDesig = new ServerSchema.BOMCompRefDesig();
            newBomCompRefDesig.Id = nextCompRefDesigId;
            newBomCompRefDesig.CompId = compId;
            newBomCompRefDesig.RefId = referenceDesignatorId;
            newBomCompRefDesig.Cnt = count;

            List<ServerSchema.BOMCompRefDesig> newBomCompRefDesigArray =
                new List<ServerSchema.BOMCompRefDesig>(m_serverState.CompRefDsgArray);

            newBomCompRefDesigArray.Add(newBomCompRefDesig);
            m_serverState.CompRefDsgArray = newBomCompRefDesigArray.ToArray();

            return nextCompRefDesigId;
        }

        // NOTE - behaviors may change as new features are added
        // Individual Inst records define each node in the BOM
        // This has nothing to do with schemes
        // CompIds must exist in the comp array and structure should not be circuluar
        public long AddInstance(
            long parentId, long childId,
            ServerSchema.BOMStructureOverrideEnum bomStructureOverride,
            int quantity)
        {
            if (GetComponentFromId(parentId) == null)
            {
                return -1; // failure;
            }

            if (GetComponentFromId(childId) == null)
            {
                return -1; // failure
            }

            long instId = GetNextInstanceId();
            ServerSchema.BOMInst newInst = new ServerSchema.BOMInst();
            newInst.Id = instId;
            newInst.ParId = parentId;
            newInst.CldId = childId;
            newInst.Quant = quantity;
            newInst.BOMStructOverde = bomStructureOverride;
            newInst.QuantOverde = -1;

            List<ServerSchema.BOMInst> newInstArray = new List<ServerSchema.BOMInst>(m_serverState.InstArray);

            newInstArray.Add(newInst);
            m_serverState.InstArray = newInstArray.ToArray();

            return instId;
        }

        public long AddInstance(
            long parentId, long childId,
            int quantity)
        {
            return AddInstance(parentId, childId, ServerSchema.BOMStructureOverrideEnum.Default, quantity);
        }

        /// <summary>
        /// Only the first instance with the id is changed. An unknown id does nothing.
        /// </summary>
        public void SetInstanceQuantityOverride(long instanceId, double quantityOverride)
        {
            foreach (ServerSchema.BOMInst instance in m_serverState.InstArray)
            {
                if (instance.Id == instanceId)
                {
                    instance.QuantOverde = quantityOverride;
                    break;
                }
            }
        }

        // NOTE - behaviors may change as new features are added
        // -- CompId must exist.
        // -- The property definition is looked up by property set id, property id and type
        //    and created if it doesn't exist.
        public long AddComponentAttribute(long compId, string propSetId, string propId,
            string name, string displayName, ServerSchema.PropertyTypeEnum type, string value)
        {
            if (GetComponentFromId(compId) == null)
            {
                return -1; // invalid id, failed to add
            }
            // find the property definition
            ServerSchema.BOMProp foundProp = FindOrCreateProperty(propSetId, propId, type, name, displayName);

            long compAttrId = GetNextComponentAttributeId();
            ServerSchema.BOMCompAttr newCompAttr = new ServerSchema.BOMCompAttr();
            newCompAttr.Id = compAttrId;
            newCompAttr.CompId = compId;
            newCompAttr.PropId = foundProp.Id;
            newCompAttr.Val = value;

            List<ServerSchema.BOMCompAttr> newCompAttrArray =
                 new List<ServerSchema.BOMCompAttr>(m_serverState.CompAttrArray);

            newCompAttrArray.Add(newCompAttr);
            m_serverState.CompAttrArray = newCompAttrArray.ToArray();

            return compAttrId;
        }

        public ServerSchema.BOM GetBom()
        {
            return m_serverState;
        }

        /// <summary>
        /// All arrays start empty, not null, so the Add and GetNext methods can enumerate them
        /// without null checks.
        /// </summary>
        public void ClearBom()
        {
            m_serverState = new ServerSchema.BOM();

            m_serverState.CompArray = new ServerSchema.BOMComp[0];
            m_serverState.InstArray = new ServerSchema.BOMInst[0];
            m_serverState.PropArray = new ServerSchema.BOMProp[0];
            m_serverState.CompAttrArray = new ServerSchema.BOMCompAttr[0];
            m_serverState.SchmArray = new ServerSchema.BOMSchm[0];
            m_serverState.SchmOccArray = new ServerSchema.BOMSchmOccur[0];
            m_serverState.RefDsgArray = new ServerSchema.BOMRefDesig[0];
            m_serverState.RefDsgAttrArray = new ServerSchema.BOMRefDesigAttr[0];
            m_serverState.CompRefDsgArray = new ServerSchema.BOMCompRefDesig[0];
        }

        // NOTE - behaviors may change as new features are added
        // Individual components that define how each node acts in the BOM
        // Child assembly is used to augment the component definition if it is an assembly
        private long AddComponent(
            string uniqueId,
            ServerSchema.XRefTypeEnum xrefType, long xrefId,
            string name,
            ServerSchema.ComponentTypeEnum componentType,
            string baseUofM, double baseQty,
            ServerSchema.BOMStructureEnum bomStructure)
        {
            long compId = GetNextComponentId();
            ServerSchema.BOMComp newComp = new ServerSchema.BOMComp();
            newComp.Id = compId;
            newComp.UniqueId = uniqueId;
            newComp.XRefTyp = xrefType;
            newComp.XRefId = xrefId;
            newComp.Name = name;
            newComp.CompTyp = componentType;
            newComp.BaseUOM = baseUofM;
            newComp.BaseQty = baseQty;
            newComp.BOMStruct = bomStructure;

            List<ServerSchema.BOMComp> newCompArray =
                new List<ServerSchema.BOMComp>(m_serverState.CompArray);

            newCompArray.Add(newComp);
            m_serverState.CompArray = newCompArray.ToArray();

            return compId;
        }

        // compid used within instances
        protected long AddExternalComponent(string uniqueId, long xrefId)
        {
            return AddComponent(
                uniqueId,
                ServerSchema.XRefTypeEnum.External,
                xrefId,
                "",
                ServerSchema.ComponentTypeEnum.Part,
                "",
                -1,
                ServerSchema.BOMStructureEnum.Normal
            );
        }

        /// <summary>
        /// Internal components always get xref -1, which RefreshPhantom relies on when matching
        /// phantoms.
        /// </summary>
        protected long AddInternalAssembly(string uniqueId, string name, string baseUom, double baseQty, ServerSchema.BOMStructureEnum bomStructure)
        {
            return AddComponent(
                uniqueId,
                ServerSchema.XRefTypeEnum.Internal,
                -1,
                name,
                ServerSchema.ComponentTypeEnum.Assembly,
                baseUom,
                baseQty,
                bomStructure
            );
        }
        
        protected long AddInternalPart(string uniqueId, string name, string baseUom, double baseQty, ServerSchema.BOMStructureEnum bomStructure)
        {
            return AddComponent(
                uniqueId,
                ServerSchema.XRefTypeEnum.Internal,
                -1,
                name,
                ServerSchema.ComponentTypeEnum.Part,
                baseUom,
                baseQty,
                bomStructure
            );
        }

        protected long AddInternalStandardPart(string uniqueId, string name, string baseUom, double baseQty, ServerSchema.BOMStructureEnum bomStructure)
        {
            return AddComponent(
                uniqueId,
                ServerSchema.XRefTypeEnum.Internal,
                -1,
                name,
                ServerSchema.ComponentTypeEnum.Standard,
                baseUom,
                baseQty,
                bomStructure
            );
        }
        
        protected long AddInternalVirtualComponent(string uniqueId, string name, string baseUom, double baseQty, ServerSchema.BOMStructureEnum bomStructure)
        {
            return AddComponent(
                uniqueId,
                ServerSchema.XRefTypeEnum.Internal,
                -1,
                name,
                ServerSchema.ComponentTypeEnum.Virtual,
                baseUom,
                baseQty,
                bomStructure
            );
        }
    }
}
