/*
 * Builds a bill of materials from BOM row data and can write it out as XML. AddRoot registers the
 * top component definition and stores it in m_rootCompDef. AddComponent then registers each row's
 * component, its instances and its property attributes through the inherited builder calls. It
 * writes the new ids back onto the rows so that AddSchemeOccurrenceViews can link structured and
 * parts-only scheme occurrences to them. AddRoot must run first, because AddComponent,
 * GetInternalName and the parameterless XMLBOMData all read m_rootCompDef.
 */
namespace Connectivity.Services.BOM.Inventor
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using System.Globalization;
	using Connectivity.Services.Inventor;
	using DataManagement.Common.Logging.Manager;
	using Autodesk.Connectivity.WebServices;

	/// <summary>
	/// Derives from BOMBuilder, which supplies the registration calls used here
	/// (AddInternalAssembly, AddExternalComponent, AddInstance, AddComponentAttribute and others)
	/// and the m_components table keyed by component id.
	/// </summary>
	public class InventorBOMBuilder : BOMBuilder
	{
		/// <summary>
		/// When set, every converted date property is pinned to 10:00 UTC on its calendar day
		/// instead of being converted from local time.
		/// </summary>
		public bool isDateOnlyFile { get; set; }

		/// <summary>
		/// Enables the model-state naming rules in GetInternalName; when false, components always
		/// use their own InternalName.
		/// </summary>
		public bool supportModelState { get; set; }
		public bool processDelegateDocument { get; set; }

		/// <summary>
		/// Set by AddRoot. AddComponent compares virtual components' parents against it, and
		/// GetInternalName uses a reference comparison with it to treat the root specially.
		/// </summary>
		private BOMComponentDefinition m_rootCompDef;

		/// <summary>
		/// GUID strings for all property sets
		/// </summary>
		public static string[] PropSetGuid => new[] { "F29F85E0-4FF9-1068-AB91-08002B27B3D9", // Summary Information
			"D5CDD502-2E9C-101B-9397-08002B2CF9AE", // Document Summary Information
			"32853F0F-3444-11d1-9E93-0060B03C1CA6", // Design Tracking Properties
            "D5CDD505-2E9C-101B-9397-08002B2CF9AE", // Inventor User Defined Properties
            "B9600981-DEE8-4547-8D7C-E525B3A1727A",
            "D5CDD505-2E9C-101B-9397-08002B2CF9AE" }; // Inventor User Defined Properties

        /// <summary>
        /// Attribute helper methods log their exceptions here instead of passing them on to the
        /// caller.
        /// </summary>
        private readonly ILogger _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public InventorBOMBuilder()
		{
			
		}

		/// <summary>
		/// Turns one property into a (name, value-as-string, type code) triple for the attribute
		/// calls. Dates are normalized through ConvertLocalToUTCCultureInvariant, other values are
		/// formatted culture-invariantly, and the name depends on the property set.
		/// </summary>
		private (string, string, int) GetPropInfoFromComponentDefinitionInfo(ComponentDefinitionInfo compDefInfo)
		{
            var propValue = string.Empty;
			var propDisplayName = string.Empty;
			var valueTypeId = -1;
			if (compDefInfo.PropertyValue is DateTime)
			{
				// The flag is false only for the design tracking property whose id name is "4". It
				// is passed as the dateOnly argument, so that one property keeps its time of day,
				// while every other date has its time zeroed before conversion.
				var bUseLocalTimeFormat = compDefInfo.PropertySetId != PropertySetIdEnum.enumDesignTrackingProperties ||
					compDefInfo.PropertyIdName != "4";
				// The date is formatted with the current culture because
				// ConvertLocalToUTCCultureInvariant parses it back with DateTime.Parse, which also
				// uses the current culture.
				var dateString = (string)Convert.ChangeType(compDefInfo.PropertyValue,typeof(String), System.Threading.Thread.CurrentThread.CurrentCulture);
				propValue = ConvertLocalToUTCCultureInvariant(dateString, bUseLocalTimeFormat);
			}
			else
			{
				// Invariant formatting keeps, for example, 1.5 as "1.5" rather than "1,5" on
				// comma-decimal systems. A null PropertyValue makes the GetType call below throw,
				// and the callers' catch blocks log that exception.
				propValue = (string)Convert.ChangeType(compDefInfo.PropertyValue, typeof(string), CultureInfo.InvariantCulture);
			}

			// Type codes sent with the attribute: 0 for numeric, 1 for DateTime, 2 for Boolean and
			// 3 for String.
			switch (compDefInfo.PropertyValue.GetType().ToString())
			{
				case "System.Int16":
				case "System.Int32":
				case "System.Int64":
				case "System.Double":
				case "System.Decimal":
					valueTypeId = 0;
					break;
				case "System.String":
					valueTypeId = 3;
					break;
				case "System.DateTime":
					valueTypeId = 1;
					break;
				case "System.Boolean":
					valueTypeId = 2;
					break;
				// Any other runtime type, such as Single or Byte, keeps the code -1.
				default:
					break;
			}

		    propDisplayName = compDefInfo.PropertyDisplayName;
			// For user-defined and document summary properties, the id name is used as the
			// attribute name instead of the display name.
			if (compDefInfo.PropertySetId == PropertySetIdEnum.enumUserDefinedProperties ||
			    compDefInfo.PropertySetId == PropertySetIdEnum.enumDocumentSummaryInformation)
			{
				propDisplayName = compDefInfo.PropertyIdName;
			}

			return (propDisplayName, propValue, valueTypeId);
		}

		/// <summary>
		/// Registers one definition-level property as a component attribute. Any failure, including
		/// an out-of-range property set index, is logged and swallowed, so one bad property does
		/// not stop the rest of the definition's properties.
		/// </summary>
		public void AddCompDefAttr2WebService(long compDefId, ComponentDefinitionInfo compDefInfo)
		{
			try
			{
				var propInfo = GetPropInfoFromComponentDefinitionInfo(compDefInfo);

				// The property set enum value is used as an index into PropSetGuid, so enum order
				// must match the array order. The display name is passed for both of the following
				// name arguments.
				AddComponentAttribute(compDefId, PropSetGuid[(int)compDefInfo.PropertySetId],
					propInfo.Item1, compDefInfo.PropertyDisplayName, compDefInfo.PropertyDisplayName,
					propInfo.Item3, propInfo.Item2);
			}
			catch (Exception exception)
			{
				_log.Error("Failed to add componentDefinition to BOM", exception);
			}
		}

		/// <summary>
		/// Adds every instance property for one instance. The whole loop shares one try, so an
		/// exception on one property skips all the properties after it.
		/// </summary>
		public void AddInstancePropDefAttr2WebService(long instId, List<ComponentDefinitionInfo> compDefInfos)
		{
			try
			{
				foreach (var compDefInfo in compDefInfos)
				{
					var propInfo = GetPropInfoFromComponentDefinitionInfo(compDefInfo);
					// Uses the same name, value and type triple as the component path, but
					// attaches it to the instance id.
					AddInstanceAtttribute(instId, PropSetGuid[(int)compDefInfo.PropertySetId],
						propInfo.Item1, compDefInfo.PropertyDisplayName, compDefInfo.PropertyDisplayName,
						propInfo.Item3, propInfo.Item2);
				}
			}
			catch (Exception exception)
			{
				_log.Error("Failed to add instance attr to BOM", exception);
			}
		}

		/// <summary>
		/// Sets the attribute on the element, replacing any existing attribute with the same name.
		/// </summary>
		private void AddAttribute(XmlDocument xmlDocument, XmlNode elementNode, string name, string attributeValue)
		{
			var xmlNode = xmlDocument.CreateNode(XmlNodeType.Attribute, name, string.Empty);
			xmlNode.InnerText = attributeValue;
			elementNode.Attributes.SetNamedItem(xmlNode);
		}

		private void AddAttributeBool(XmlDocument xmlDocument, XmlNode elementNode, string name, bool boolVaule)
		{
			if (boolVaule)
			{
				AddAttribute(xmlDocument, elementNode, name, "true");
			}
			else
			{
				AddAttribute(xmlDocument, elementNode, name, "false");
			}
		}

		/// <summary>
		/// Appends a "Components" element carrying a Count attribute under the document root, then
		/// one "Component" child per entry, in array order.
		/// </summary>
		private void MakeXMLComponents(XmlDocument xmlDocument, BOMComp[] components)
		{
			XmlElement xmlElement = xmlDocument.DocumentElement;
			int length = components.Length;
			XmlNode xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Components", string.Empty);

			AddAttribute(xmlDocument, xmlNode, "Count", length.ToString());
			xmlElement.AppendChild(xmlNode);

			xmlElement = xmlNode as XmlElement;
			if (xmlElement == null)
				return;

			for (int i = 0; i < length; i++)
			{
				BOMComp bomComp = components[i];
				xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Component", string.Empty);
				AddAttribute(xmlDocument, xmlNode, "ComponentID", bomComp.Id.ToString());
				AddAttribute(xmlDocument, xmlNode, "UniqueID", bomComp.UniqueId);
				// Internal components are marked "internal". Any other XRef type is written as
				// "external" and gets only the id attributes; name, type, quantity and structure
				// are added only in the internal branch.
				if (bomComp.XRefTyp == XRefTypeEnum.kInternalXRefType)
					AddAttribute(xmlDocument, xmlNode, "XRefType", "internal");
				else
					AddAttribute(xmlDocument, xmlNode, "XRefType", "external");
				AddAttribute(xmlDocument, xmlNode, "XRefID", bomComp.XRefId.ToString());

				if (bomComp.XRefTyp == XRefTypeEnum.kInternalXRefType)
				{
					AddAttribute(xmlDocument, xmlNode, "Name", bomComp.Name);

					// A component type not listed here gets no ComponentType attribute. The same
					// applies to the BOMStructure switch below.
					switch (bomComp.CompTyp)
					{
						case ComponentTypeEnum.kAssemblyType:
							AddAttribute(xmlDocument, xmlNode, "ComponentType", "assembly");
							break;
						case ComponentTypeEnum.kPart:
							AddAttribute(xmlDocument, xmlNode, "ComponentType", "part");
							break;
						case ComponentTypeEnum.kVirtualXRefType:
							AddAttribute(xmlDocument, xmlNode, "ComponentType", "Virtual");
							break;
					}

					AddAttribute(xmlDocument, xmlNode, "BaseUOM", bomComp.BaseUOM);
					AddAttribute(xmlDocument, xmlNode, "BaseQty", bomComp.BaseQty.ToString());
					switch (bomComp.BOMStruct)
					{
						case BOMStructureEnum.kNormalBOMStructure:
							AddAttribute(xmlDocument, xmlNode, "BOMStructure", "Normal");
							break;
						case BOMStructureEnum.kPurchasedBOMStructure:
							AddAttribute(xmlDocument, xmlNode, "BOMStructure", "Purchased");
							break;
						case BOMStructureEnum.kPhantomBOMStructure:
							AddAttribute(xmlDocument, xmlNode, "BOMStructure", "Phantom");
							break;
						case BOMStructureEnum.kReferenceBOMStructure:
							AddAttribute(xmlDocument, xmlNode, "BOMStructure", "Reference");
							break;
						case BOMStructureEnum.kInseparableBOMStructure:
							AddAttribute(xmlDocument, xmlNode, "BOMStructure", "Inseperable");
							break;
					}
				}
				xmlElement.AppendChild(xmlNode);
			}
		}

		/// <summary>
		/// Appends an "Instances" section that links parent and child component ids, with the
		/// quantity for each link.
		/// </summary>
		private void MakeXMLInstances(XmlDocument xmlDocument, BOMInst[] instances)
		{
			XmlElement xmlElement = xmlDocument.DocumentElement;
			XmlNode xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Instances", string.Empty);

			AddAttribute(xmlDocument, xmlNode, "Count", instances.Length.ToString());
			xmlElement.AppendChild(xmlNode);

			xmlElement = xmlNode as XmlElement;
			if (xmlElement == null)
				return;

			for (int i = 0; i < instances.Length; i++)
			{
				BOMInst bomInst = instances[i];
				xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Instance", string.Empty);
				AddAttribute(xmlDocument, xmlNode, "InstanceID", bomInst.Id.ToString());
				AddAttribute(xmlDocument, xmlNode, "ParentID", bomInst.ParId.ToString());
				AddAttribute(xmlDocument, xmlNode, "ChildID", bomInst.CldId.ToString());
				AddAttribute(xmlDocument, xmlNode, "Quantity", bomInst.Quant.ToString());

				// The override is written only when it is positive, and the cast to int drops any
				// fraction, so 2.7 is written as 2.
				if (bomInst.QuantOverde > 0)
				{
					AddAttribute(xmlDocument, xmlNode, "QuantityOverride", ((int)bomInst.QuantOverde).ToString());
				}
					
				// The enum member name is written only when an override was actually set.
				if (bomInst.BOMStructOverde != BOMStructureOverrideEnum.kNotSetBOMStructureOverride)
				{
					AddAttribute(xmlDocument, xmlNode, "BOMStructureOverride", bomInst.BOMStructOverde.ToString());
				}
					
				xmlElement.AppendChild(xmlNode);
			}
		}

		/// <summary>
		/// Appends a "Properties" section with one "Property" element per entry, holding its ids,
		/// names and type.
		/// </summary>
		private void MakeXMLProperties(XmlDocument xmlDocument, BOMProp[] properties)
		{
			XmlElement xmlElement = xmlDocument.DocumentElement;
			int length = properties.Length;
			XmlNode xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Properties", string.Empty);

			AddAttribute(xmlDocument, xmlNode, "Count", length.ToString());
			xmlElement.AppendChild(xmlNode);

			xmlElement = xmlNode as XmlElement;
			if (xmlElement == null)
				return;

			for (int i = 0; i < length; ++i)
			{
				BOMProp bomProperty = properties[i];
				xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Property", string.Empty);
				AddAttribute(xmlDocument, xmlNode, "PropertyID", bomProperty.Id.ToString());
				AddAttribute(xmlDocument, xmlNode, "PropertySetID", bomProperty.PropSetId.ToString());
				AddAttribute(xmlDocument, xmlNode, "PropID", bomProperty.PropId.ToString());
				AddAttribute(xmlDocument, xmlNode, "Name", bomProperty.Name);
				AddAttribute(xmlDocument, xmlNode, "DisplayName", bomProperty.DispName);
				AddAttribute(xmlDocument, xmlNode, "Type", bomProperty.Typ.ToString());

				xmlElement.AppendChild(xmlNode);
			}
		}

		/// <summary>
		/// Appends a "Schemes" container with Count, and inside it one element per scheme that
		/// carries the scheme's id, type and three boolean flags.
		/// </summary>
		private void MakeXMLSchemes(XmlDocument xmlDocument, BOMSchm[] schemes)
		{
			XmlElement xmlElement = xmlDocument.DocumentElement;
			int length = schemes.Length;
			XmlNode xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Schemes", string.Empty);

			AddAttribute(xmlDocument, xmlNode, "Count", length.ToString());
			xmlElement.AppendChild(xmlNode);

			xmlElement = xmlNode as XmlElement;
			if (xmlElement == null)
				return;

			for (int i = 0; i < length; ++i)
			{
				BOMSchm scheme = schemes[i];
				xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Schemes", string.Empty);
				AddAttribute(xmlDocument, xmlNode, "SchemeID", scheme.Id.ToString());
				// Only the two listed scheme types get a SchemeType attribute.
				switch (scheme.SchmTyp)
				{
					case SchemeTypeEnum.scmPartsList:
						AddAttribute(xmlDocument, xmlNode, "SchemeType", "Structured");
						break;
					case SchemeTypeEnum.scmPartsOnly:
						AddAttribute(xmlDocument, xmlNode, "SchemeType", "Parts Only");
						break;
				}

				AddAttributeBool(xmlDocument, xmlNode, "InsepearableAsPart", scheme.InsepAsPrt);
				AddAttributeBool(xmlDocument, xmlNode, "InserablePromotesPurchased", scheme.InsepPrmtsPrch);
				AddAttributeBool(xmlDocument, xmlNode, "PurchasedAsPart", scheme.PrchAsPrt);

				xmlElement.AppendChild(xmlNode);
			}
		}

		/// <summary>
		/// Appends the component-to-property value links; each Value is written through ToString on
		/// the stored value.
		/// </summary>
		private void MakeXMLComponentAttributes(XmlDocument xmlDocument, BOMCompAttr[] componentAttributes)
		{
			XmlElement xmlElement = xmlDocument.DocumentElement;
			int length = componentAttributes.Length;
			XmlNode xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "ComponentAttributes", string.Empty);

			AddAttribute(xmlDocument, xmlNode, "Count", length.ToString());
			xmlElement.AppendChild(xmlNode);

			xmlElement = xmlNode as XmlElement;
			if (xmlElement == null)
				return;

			for (int i = 0; i < length; ++i)
			{
				BOMCompAttr componentAttribute = componentAttributes[i];
				xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "ComponentAttribute", string.Empty);
				AddAttribute(xmlDocument, xmlNode, "ComponentAttributeID", componentAttribute.Id.ToString());
				AddAttribute(xmlDocument, xmlNode, "ComponentID", componentAttribute.CompId.ToString());
				AddAttribute(xmlDocument, xmlNode, "PropertyID", componentAttribute.PropId.ToString());
				AddAttribute(xmlDocument, xmlNode, "Value", componentAttribute.Val.ToString());

				xmlElement.AppendChild(xmlNode);
			}
		}

		private void MakeXMLSchemeOccurrence(XmlDocument xmlDocument, BOMSchmOccur[] schemeOccurrence)
		{
			XmlElement xmlElement = xmlDocument.DocumentElement;
			int length = schemeOccurrence.Length;
			XmlNode xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "SchemeOccurrences", string.Empty);

			AddAttribute(xmlDocument, xmlNode, "Count", length.ToString());
			xmlElement.AppendChild(xmlNode);

			xmlElement = xmlNode as XmlElement;
			if (xmlElement == null)
				return;
			
			//Add the parts list first before parts only, otherwise it doesn't workout
			List<int> partsOnlyElements = new List<int>();

			// Pass one writes occurrences whose scheme id is 1, in array order, and collects the
			// indexes of all others. For scheme ids [2,1,2,1], the output order is index 1, 3, 0,
			// 2.
			for (int i = 0; i < length; ++i)
			{
				BOMSchmOccur schOcc = schemeOccurrence[i];
				if (schOcc.SchmId == 1)
				{
					xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "SchemeOccurrence", string.Empty);
					AddAttribute(xmlDocument, xmlNode, "SchemeOccurrenceID", schOcc.Id.ToString());
					AddAttribute(xmlDocument, xmlNode, "SchemeID", schOcc.SchmId.ToString());
					AddAttribute(xmlDocument, xmlNode, "ParentOccurrenceID", schOcc.ParOccurId.ToString());
					AddAttribute(xmlDocument, xmlNode, "CompID", schOcc.CompId.ToString());
					AddAttribute(xmlDocument, xmlNode, "Order", schOcc.Order.ToString());
					AddAttribute(xmlDocument, xmlNode, "DetailID", schOcc.DtlId);
					AddAttribute(xmlDocument, xmlNode, "Depth", schOcc.Depth.ToString());
					xmlElement.AppendChild(xmlNode);
				}
				else
				{
					partsOnlyElements.Add(i);
				}
			}

			//Repeat again for PartsOnly scheme view
			foreach(int index in partsOnlyElements)
			{
				// Pass two writes the deferred occurrences in their original relative order, with
				// the same attributes as pass one.
				BOMSchmOccur schOcc = schemeOccurrence[index];
				xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "SchemeOccurrence", string.Empty);
				AddAttribute(xmlDocument, xmlNode, "SchemeOccurrenceID", schOcc.Id.ToString());
				AddAttribute(xmlDocument, xmlNode, "SchemeID", schOcc.SchmId.ToString());
				AddAttribute(xmlDocument, xmlNode, "ParentOccurrenceID", schOcc.ParOccurId.ToString());
				AddAttribute(xmlDocument, xmlNode, "CompID", schOcc.CompId.ToString());
				AddAttribute(xmlDocument, xmlNode, "Order", schOcc.Order.ToString());
				AddAttribute(xmlDocument, xmlNode, "DetailID", schOcc.DtlId);
				AddAttribute(xmlDocument, xmlNode, "Depth", schOcc.Depth.ToString());
				xmlElement.AppendChild(xmlNode);
			}
		}

		/// <summary>
		/// Appends the instance-to-property value links, one "InstanceAttribute" element per entry.
		/// </summary>
		private void MakeXMLInstanceAttributes(XmlDocument xmlDocument, BOMInstAttr[] instAttributes)
		{
			XmlElement xmlElement = xmlDocument.DocumentElement;
			int length = instAttributes.Length;
			XmlNode xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "InstanceAttributes", string.Empty);

			AddAttribute(xmlDocument, xmlNode, "Count", length.ToString());
			xmlElement.AppendChild(xmlNode);

			xmlElement = xmlNode as XmlElement;
			if (xmlElement == null)
				return;
			
			for (int i = 0; i < length; i++)
			{
				BOMInstAttr instAttr = instAttributes[i];
				xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "InstanceAttribute", string.Empty);
				AddAttribute(xmlDocument, xmlNode, "AttributeId", instAttr.Id.ToString());
				AddAttribute(xmlDocument, xmlNode, "InstanceId", instAttr.InstId.ToString());
				AddAttribute(xmlDocument, xmlNode, "PropertyId", instAttr.PropId.ToString());
				AddAttribute(xmlDocument, xmlNode, "Value", instAttr.Val);

				xmlElement.AppendChild(xmlNode);
			}
		}

		/// <summary>
		/// Maps an Inventor BOM structure onto the web-service enum member with the same name. It
		/// returns false and -1 for any structure not listed; the callers here ignore the return
		/// value.
		/// </summary>
		private bool ConvertBOMStructure(global::Inventor.BOMStructureEnum invBomStructureEnum, out int vaultBomStructure)
		{
			bool retVal = true;
			switch (invBomStructureEnum)
			{
				case global::Inventor.BOMStructureEnum.kNormalBOMStructure:
				{
					vaultBomStructure = (int)BOMStructureEnum.kNormalBOMStructure;
					break;
				}
				case global::Inventor.BOMStructureEnum.kPurchasedBOMStructure:
				{
					vaultBomStructure = (int)BOMStructureEnum.kPurchasedBOMStructure;
					break;
				}
				case global::Inventor.BOMStructureEnum.kInseparableBOMStructure:
				{
					vaultBomStructure = (int)BOMStructureEnum.kInseparableBOMStructure;
					break;
				}
				case global::Inventor.BOMStructureEnum.kPhantomBOMStructure:
				{
					vaultBomStructure = (int)BOMStructureEnum.kPhantomBOMStructure;
					break;
				}
				case global::Inventor.BOMStructureEnum.kReferenceBOMStructure:
				{
					vaultBomStructure = (int)BOMStructureEnum.kReferenceBOMStructure;
					break;
				}
				default:
				{
					vaultBomStructure = -1;
					retVal = false;
					break;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Registers the top-level definition as an internal assembly or part, attaches its
		/// properties, records it in the model-state root cache and stores it as m_rootCompDef. A
		/// null or unsupported definition leaves everything unchanged.
		/// </summary>
		public void AddRoot(BOMData bomData, string modelStateName = null)
		{
			var cd = bomData.GetComponentDefinition();
			if (cd == null) return;
			if (!(cd.IsAssembly || cd.IsPart || cd.IsVirtualComponent)) return;

			// An unmapped structure passes -1 through to the add calls below.
			ConvertBOMStructure(cd.BOMStructure, out int bomStructure);
			long nRootId = 0;
			// With a model-state name, later lookups in m_RootComponentCache use that name as the
			// key.
			if (!string.IsNullOrEmpty(modelStateName))
				ProcessingComponentName = modelStateName;

			String strInternalName = cd.InternalName;
			String strDisplayname = cd.DisplayName;
			String strUOM = cd.BaseUOM;
			// A virtual root matches neither branch, so nRootId stays 0 and its properties are
			// attached to id 0.
			if (cd.IsAssembly)
			{
				nRootId = AddInternalAssembly(strInternalName, strDisplayname, strUOM, cd.BaseQuantity, bomStructure);
			}
			else if (cd.IsPart)
			{
				nRootId = AddInternalPart(strInternalName, strDisplayname, strUOM, cd.BaseQuantity, bomStructure);
			}
			AddBOMInfo2WebService(nRootId, cd);

			// ProcessingComponentName may also be set from elsewhere; when it is non-empty, a
			// cache entry for it must already exist, or the indexer throws.
			if (!string.IsNullOrEmpty(ProcessingComponentName))
				m_RootComponentCache[ProcessingComponentName].Root = m_components[nRootId];

			// Storing the id on the definition lets AddStructuredViewOccurrence and
			// AddPartsOnlyViewOccurrence use it as the scheme's root component.
			cd.Id = nRootId;
			m_rootCompDef = cd;
		}

		private void AddBOMInfo2WebService(long compDefId, BOMComponentDefinition compDef)
		{
			foreach (var compDefInfo in compDef.VecCompDefInfo)
			{
				AddCompDefAttr2WebService(compDefId, compDefInfo);
			}
		}

		/// <summary>
		/// Registers one row's component, unless the row already carries a non-negative id. It then
		/// adds instances under iParentId when the row has a quantity, and writes the resulting id
		/// back to the row and its definition.
		/// </summary>
		public void AddComponent(BOMRowData bomRowData, long iParentId, BOMComponentDefinition parentCompDef)
		{
			BOMComponentDefinition cd = bomRowData.ComponentDefinition;
			if (cd == null) return;
			if (!(cd.IsAssembly || cd.IsPart || cd.IsVirtualComponent)
			    || !bomRowData.IsReady2Vault)
				return;

			int bomStructure = 0;
			// A conversion exception is swallowed, and bomStructure then stays 0.
			try
			{
				ConvertBOMStructure(cd.BOMStructure, out bomStructure);
			}
			catch (Exception)
			{
			}
		
			// A negative id means the component is not registered yet; a non-negative id is
			// reused, so a repeated definition only gets new instances.
			long iId = bomRowData.Id;

			String strInternalName = GetInternalName(cd);
			String strDisplayName = cd.DisplayName;
			String strUOM = cd.BaseUOM;
			long lFileIterId = cd.FileIterationId;
			// A row with no internal name is skipped entirely, and no instance is added for it.
			if (string.IsNullOrEmpty(strInternalName)) return;
			if (iId < 0)
			{
				if (cd.IsVirtualComponent)
				{
					// m_rootCompDef is read here, so AddRoot must have run before any virtual
					// component is added.
					var parentId = parentCompDef == null ? string.Empty : parentCompDef.InternalName;
					var rootId = m_rootCompDef.InternalName;

					var isEmbeddedDocument = GenericInventorBOMUtil.IsEmbeddedDocument(cd.Key) || bomRowData.HasChild;
					// A virtual component that is not embedded and whose parent is not the root
					// (same internal name and key) is registered as an external reference.
					// Otherwise it is added inline as an internal virtual component.
					if (!isEmbeddedDocument &&
					    (parentCompDef == null || parentId != rootId || m_rootCompDef.Key != parentCompDef.Key))
					{
						iId = AddExternalComponent(strInternalName,
							lFileIterId, cd.IsVirtualAssembly ? ComponentTypeEnum.kAssemblyType : ComponentTypeEnum.kPart);
					}
					else
					{
						// A virtual assembly is typed as an assembly, and any other virtual
						// component is typed as a virtual XRef.
						iId = AddInternalVirtualComponent(strInternalName, strDisplayName, strUOM, cd.BaseQuantity, bomStructure,
							cd.IsVirtualAssembly ? ComponentTypeEnum.kAssemblyType : ComponentTypeEnum.kVirtualXRefType);
						AddBOMInfo2WebService(iId, cd);
						if (isEmbeddedDocument)
						{
							// Children of an embedded document are added recursively, with this
							// virtual component as their parent.
							foreach (var child in bomRowData.Children.Values)
								AddComponent(child, iId, cd);
						}
					}
				}
				else
				{
					// A file iteration id of -1 registers nothing, so iId stays negative and that
					// negative id is still used for the instance below.
					if (lFileIterId != -1)
					{
						// When the parent is already registered and the model state is non-master
						// with a non-empty name, the model state's internal name replaces the
						// component's own name.
						if (cd.ModelState != null && m_components.TryGetValue(iParentId, out BOMComp parentComp)) //subcomp of aModelstate
						{
							var ParentIternalName = cd.ModelState.InternalName;
							if (ParentIternalName.Length > 0 && !cd.ModelState.IsMaster)
								strInternalName = ParentIternalName;
						}

						iId = AddExternalComponent(strInternalName, lFileIterId,
							cd.IsVirtualAssembly ? ComponentTypeEnum.kAssemblyType : ComponentTypeEnum.kPart);
					}
				}
			}

			long iInstId = -1;
			// Rows with neither an item quantity nor a quantity above zero get no instance.
			if (bomRowData.ItemQuantity > 0 || bomRowData.Quantity > 0)
			{
				// Referenced components always get the reference structure override.
				if (bomRowData.IsReferencedComponent)
				{
					iInstId = AddInstance(iParentId, iId, BOMStructureOverrideEnum.kReferenceBOMStructureOverride,
						bomRowData.ItemQuantity);
				}
				//Support instance properties
				else if (bomRowData.HasInstanceProperty)
				{
					// One instance is created per instance-data entry, each with its own
					// properties. iInstId ends up holding the last one, so the quantity override
					// below applies only to that instance.
					foreach (BOMRowInstanceData instData in bomRowData.InstanceData)
					{
						iInstId = AddInstance(iParentId, iId, instData.Quantity);
						AddInstancePropDefAttr2WebService(iInstId, instData.InstanceProperties);
					}
				}
				else
				{
					iInstId = AddInstance(iParentId, iId, bomRowData.ItemQuantity);
				}

                // The override uses Quantity, while the instance itself was created with
                // ItemQuantity.
                if (bomRowData.IsQuantityOverriden)
				{
					SetInstanceQuantityOverride(iInstId, bomRowData.Quantity);
				}
			}

			// Scheme building later reads these ids through ComponentDefinition.Id and
			// LinkModeView.Id.
			bomRowData.Id = iId;
			cd.Id = iId;
		}

		#region Parts List Scheme

		/// <summary>
		/// Must run after AddRoot and AddComponent have written component ids onto the definitions.
		/// Each view that is present becomes its own scheme.
		/// </summary>
		public void AddSchemeOccurrenceViews(BOMData bomData)
		{
			if (bomData.StructureView != null)
			{
				AddStructuredViewOccurrence(bomData.StructureView);
			}
			if (bomData.PartsOnlyView != null)
			{
				AddPartsOnlyViewOccurrence(bomData.PartsOnlyView);
			}
		}

		private void AddStructuredViewOccurrence(BOMRowData bomRowData)
		{
			// The scheme is rooted at the view's component id. Each top-level row starts a
			// depth-first walk with parent -1.
			int iSchemeIndex = AddStructuredScheme(bomRowData.ComponentDefinition.Id);
			foreach (BOMRowData bomRow in bomRowData.Children.Values)
			{
				AddOccurrence(bomRow, -1, iSchemeIndex);
			}
		}
		private void AddPartsOnlyViewOccurrence(BOMRowData bomRowData)
		{
			// Same walk as the structured view, but it creates a parts-only scheme with all three
			// flags off.
			int iSchemeIndex = AddPartsOnlyScheme(bomRowData.ComponentDefinition.Id
				, false, false, false);
			foreach (BOMRowData bomRow in bomRowData.Children.Values)
			{
				AddOccurrence(bomRow, -1, iSchemeIndex);
			}
		}

		/// <summary>
		/// Adds one occurrence for the row under parentId, then recurses into its children using
		/// the new occurrence id as their parent.
		/// </summary>
		private void AddOccurrence(BOMRowData bomRowData, long parentId, int schemeIndex)
		{
			// A row without a linked view is skipped together with its whole subtree.
			if (bomRowData.LinkModeView == null) return;
			long compId = bomRowData.LinkModeView.Id;
			string nameOverride = bomRowData.SchemeItemNumber; //item number or special numbering
			long occurrenceId = AddSchemeOccurrence(
				schemeIndex, parentId,
				compId,
				bomRowData.SchemeOrder, nameOverride);
			// The row's Id now holds the occurrence id, replacing the component id written by
			// AddComponent.
			bomRowData.Id = occurrenceId;

			foreach (BOMRowData bomRow in bomRowData.Children.Values)
			{
				AddOccurrence(bomRow, occurrenceId, schemeIndex);
			}
		}
		#endregion Parts List Scheme 

		#region XML
		/// <summary>
		/// Writes the built BOM to a file named after the root's display name, so AddRoot must have
		/// run first.
		/// </summary>
		public void XMLBOMData()
		{
			XMLBOMData(GetBom(), @"c:\temp\" + m_rootCompDef.DisplayName + ".2022.xmlBOMData.xml");
		}

		/// <summary>
		/// Serializes each BOM array into its own counted section under a &lt;BOM&gt; root, then
		/// saves the document, replacing any file at the path.
		/// </summary>
		public void XMLBOMData(BOM bomData, String fileFullPathName)
		{
			var components = bomData.CompArray;
			var instances = bomData.InstArray;
			var properties = bomData.PropArray;
			var componentAttributes = bomData.CompAttrArray;
			var scheme = bomData.SchmArray;
			var schemeOccurrence = bomData.SchmOccArray;
			var instanceAttribute = bomData.InstPropArray;

			XmlDocument xmlDocument = new XmlDocument();

			// The empty root element gives the MakeXML methods a DocumentElement to append their
			// sections to.
			xmlDocument.LoadXml("<BOM></BOM>");

			MakeXMLComponents(xmlDocument, components);
			MakeXMLInstances(xmlDocument, instances);
			MakeXMLSchemes(xmlDocument, scheme);
			MakeXMLSchemeOccurrence(xmlDocument, schemeOccurrence);
			// Only the component attribute array is checked for null; when it is null, its section
			// is left out.
			if (componentAttributes != null)
				MakeXMLComponentAttributes(xmlDocument, componentAttributes);
			MakeXMLProperties(xmlDocument, properties);
			MakeXMLInstanceAttributes(xmlDocument, instanceAttribute);

			xmlDocument.Save(fileFullPathName);
		}
		#endregion

		/// <summary>
		/// Parses a date string and returns it in invariant format, either converted to UTC or
		/// pinned to a fixed UTC time of day. An unparsable string returns an empty value.
		/// </summary>
		private String ConvertLocalToUTCCultureInvariant(String fromTime, bool dateOnly)
		{
			try
			{
				// The parse uses the current culture, matching how the caller formatted the value.
				var dt = System.DateTime.Parse(fromTime);

				// In a normal file with dateOnly set, 14:35 becomes 00:00 local before conversion.
				// ToUniversalTime treats the unspecified kind as local time.
				if(!isDateOnlyFile)
				{
					// This is to zero out the time on the definition/component date properties....
					if(dateOnly)
					{
						dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
					}
					dt = dt.ToUniversalTime();
				}
				else // this is for the .iam file, time will be just set to utc, which will match the value in excel isDateOnlyFile
				{
					// In a date-only file, any parsed time such as 14:35 is replaced by 10:00 UTC
					// on the same calendar day, with no time zone shift.
					dt = new DateTime(dt.Year, dt.Month, dt.Day, 10, 0, 0, DateTimeKind.Utc);
				}

				return dt.ToString(CultureInfo.InvariantCulture);
			}
			catch (System.FormatException)
			{
				// Only a FormatException is caught here; the empty result is still sent as the
				// attribute value.
				return "";
			}
		}

		/// <summary>
		/// Chooses the name used to register a component. When model states are supported and a
		/// non-master model state is active, the model state's internal name is used.
		/// </summary>
		private string GetInternalName(BOMComponentDefinition cd)
		{
			if (!supportModelState) return cd.InternalName;
			if (cd.ModelState != null)
			{
				// For the root, the master check is read from the model state itself; other
				// definitions use their own IsMasterModelState flag.
				if (ReferenceEquals(m_rootCompDef, cd))
				{
					if (!cd.ModelState.IsMaster) return cd.ModelState.InternalName;
				}
				else
				{
					if (!cd.IsMasterModelState) return cd.ModelState.InternalName;
				}
			}

			return cd.InternalName;
		}
	}
}
