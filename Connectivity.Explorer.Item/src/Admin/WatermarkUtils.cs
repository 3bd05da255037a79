/*
 * Supplies the property choices for a property watermark. It fetches an entity class's property
 * definitions, wraps each one with a positive id together with the class id, and sorts them by
 * display name. It then turns them into image combo box items, leaving out date-time and glyph
 * properties. GetDefaultPropDefItem finds the item that matches a saved definition's first
 * property id. Extension methods map the watermark size and position enums to the localized
 * strings the setup controller also uses.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using System;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item.Admin
{
    /// <summary>
    /// Pairs a property definition with the entity class it was loaded for. ToString returns the
    /// display name, which is the text a list control shows for the object.
    /// </summary>
    public class WatermarkPropDef
    {
        private PropertyDefinition m_propDef;
        private string m_entityClassId = string.Empty;
		
        public WatermarkPropDef(PropertyDefinition propDef, string entityClassId)
        {
			m_propDef = propDef;
            m_entityClassId = entityClassId;
        }

        public PropertyDefinition VaultPropDef 
        {
            get 
			{
                return m_propDef;
            }
        }
				
        public string EntityClassId
        {
            get
            {
                return m_entityClassId;
            }
        }
		
        /// <summary>
        /// Requires a non-null definition; the constructor does not check for one.
        /// </summary>
        public override string ToString()
        {
            return m_propDef.DisplayName;
        }
    }

    public class WatermarkPropDefsSorter : IComparer<WatermarkPropDef>
    {
        /// <summary>
        /// Orders null wrappers first, then wrappers whose definition is null, then the rest by
        /// DisplayName. The names are compared with String.Compare, which is culture-aware and
        /// case-sensitive and sorts a null name before any string.
        /// </summary>
        public int Compare(WatermarkPropDef x, WatermarkPropDef y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null && y != null)
            {
                return -1;
            }

            if (x != null && y == null)
            {
                return 1;
            }

            PropertyDefinition xdef = x.VaultPropDef;
            PropertyDefinition ydef = y.VaultPropDef;

            if (xdef == null && ydef == null)
            {
                return 0;
            }

            if (xdef == null && ydef != null)
            {
                return -1;
            }

            if (xdef != null && ydef == null)
            {
                return 1;
            }

            return String.Compare(xdef.DisplayName, ydef.DisplayName);
        }
    }

    public class WatermarkUtils
    {
        public const string leftDash = "-- ";
        public const string rightDash = " --";

        public static List<WatermarkPropDef> GetWatermarkPropDefs(string entityClassId)
        {
			// get the system property definitions for this entity class
			PropertyDefinitionDictionary defaultSysDefs = FoundationRequestWrapper.GetPropertyDefinitions(entityClassId);
            List<PropertyDefinition> defaultSysDefList = new List<PropertyDefinition>(defaultSysDefs.Values);

            List<WatermarkPropDef> vaultPropDefs = new List<WatermarkPropDef>();

			// IDs of zero are excluded from the GUI.

            foreach (PropertyDefinition propDef in defaultSysDefList)
            {
                // Negative ids are dropped as well, not only zero.
                if (propDef.Id > 0)
                {
                    vaultPropDefs.Add(new WatermarkPropDef(propDef, entityClassId));
                }
            }

			vaultPropDefs.Sort(new WatermarkPropDefsSorter());

			return vaultPropDefs;
        }

        /// <summary>
        /// Requires at least two images: index 0 marks system properties and index 1 all others.
        /// With fewer images, or a null image list or definition list, nothing is added. The given
        /// definition list is sorted in place, and new items go after any entries already in items.
        /// </summary>
        public static void AddWatermarkPropDefsToComboBox(ref List<ImageComboBoxItem> items, List<WatermarkPropDef> wmPropDefs, ImageList imageList)
        {
			if (imageList == null || wmPropDefs == null || imageList.Images.Count < 2)
            {
                return;
            }
       
            wmPropDefs.Sort(new WatermarkPropDefsSorter());

            foreach (WatermarkPropDef def in wmPropDefs)
            {
                if (def == null || def.VaultPropDef == null)
                {
                    continue;
                }
                // Date-time properties and the four category and state glyph properties are not
                // offered. The glyph names are matched exactly and case-sensitively.
                if (def.VaultPropDef.DataType != PropertyDefinition.EDataType.DateTime
                    && def.VaultPropDef.SystemName != "CategoryGlyph"
                    && def.VaultPropDef.SystemName != "CategoryGlyph(Ver)"
                    && def.VaultPropDef.SystemName != "StateGlyph"
                    && def.VaultPropDef.SystemName != "StateGlyph(Ver)")
                {
					// The wrapper is stored as the item's value so that GetDefaultPropDefItem can
					// read its property id back later.
					ImageComboBoxItem item = new ImageComboBoxItem(def.VaultPropDef.DisplayName, def);

					if (def.VaultPropDef.IsSystem)
					{
						item.ImageIndex = 0;
					}
					else
					{
						item.ImageIndex = 1;
					}

					items.Add(item);
                }
            }
        }

        // search for a matching item within the list that matches
        // a given watermarking parameter's PropDefIds.  Currently only 
        // single prop def ID watermarks are supported
        public static ImageComboBoxItem GetDefaultPropDefItem(List<ImageComboBoxItem> items, Connectivity.Services.Item.WatermarkingParameter wmPara)
        {
            // Returns the first item whose wrapper's property id equals the parameter's first id.
            // For example, ids {42, 7} select the item whose definition Id is 42. Returns null
            // when no item matches, when the id array is null or empty, or when the items hold
            // other kinds of values.
            ImageComboBoxItem defaultItem = null;
            long[] paraPropDefIds = wmPara.PropertyDefId;
            foreach (ImageComboBoxItem item in items)
            {
                WatermarkPropDef wmPropDef = item.Value as WatermarkPropDef;
                if (defaultItem == null 
					&& wmPropDef != null 
					&& paraPropDefIds != null
                    && paraPropDefIds.Length != 0
                    && paraPropDefIds[0] == wmPropDef.VaultPropDef.Id)
                {
                    defaultItem = item;
                    break;
                }
            }
            return defaultItem;
        }
    }
	
    /// <summary>
    /// Maps enum values to the resource strings that also fill the controller's Sizes and Locations
    /// arrays. A value with no matching case yields null.
    /// </summary>
    public static class enumExtensions
    {
        public static string ToLocalizedString(this WaterMarkSize waterMarkSize)
        {
            string locString = null;
            switch (waterMarkSize)
            {
                case WaterMarkSize.Small:
                    locString = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL;
                    break;
                case WaterMarkSize.Medium:
                    locString = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM;
                    break;
                case WaterMarkSize.Large:
                    locString = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE;
                    break;
            }
            return locString;
        }

        public static string ToLocalizedString(this WaterMarkPosition waterMarkPosition)
        {
            string locString = null;
            switch (waterMarkPosition)
            {
                case WaterMarkPosition.Diagonal:
                    locString = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL;
                    break;
                case WaterMarkPosition.Horizontal:
                    locString = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_HORIZONTAL;
                    break;
                case WaterMarkPosition.Border:
                    locString = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER;
                    break;
            }
            return locString;
        }

    }
}
