/*
 * Holds the change order email template being edited: its subject, body, and the ids of the change
 * order, item and file properties chosen for it. The constructor loads the stored template from
 * the change order web service. AddRemovePropertyDefinition edits the id lists as properties are
 * added or removed, and SaveEmailTemplate writes all five values back. Property definitions for
 * each entity class are fetched lazily and cached. GetSelectedPropertyDefinitionNames uses them to
 * drop stale ids and to build a readable summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Application.VaultBase;
using PropertyDefinition = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition;

namespace Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs
{
    public class ChangeOrderEmailCustomizationDialogViewModel
    {
        private const String EMAIL_TEMPLATE_OPT_NAME = "Autodesk.ChangeOrder.EmailTemplate";
        private PropertyDefinitionDictionary m_coPropDefs;
        private PropertyDefinitionDictionary m_itemPropDefs;
        private PropertyDefinitionDictionary m_filePropDefs;

        public string Subject { get; set; }
        public string Body { get; set; }
        public List<long> CoPropDefIds { get; set; }
        public List<long> ItemPropDefIds { get; set; }
        public List<long> FilePropDefIds { get; set; }
        /// <summary>
        /// Fetched from the server on first read and kept for the life of this instance; later
        /// reads return the cached dictionary.
        /// </summary>
        public PropertyDefinitionDictionary CoPropDefs
        {
            get
            {
                if (m_coPropDefs == null)
                {
                    m_coPropDefs = GetPropertyDefinitionsByEntityClass("CO");
                }
                return m_coPropDefs;
            }
        }
        public PropertyDefinitionDictionary ItemPropDefs
        {
            get
            {
                if (m_itemPropDefs == null)
                {
                    m_itemPropDefs = GetPropertyDefinitionsByEntityClass("ITEM");
                }
                return m_itemPropDefs;
            }
        }
        public PropertyDefinitionDictionary FilePropDefs
        {
            get
            {
                if (m_filePropDefs == null)
                {
                    m_filePropDefs = GetPropertyDefinitionsByEntityClass("FILE");
                }
                return m_filePropDefs;
            }
        }

        public ChangeOrderEmailCustomizationDialogViewModel()
        {
            // Every value uses null-conditional access, so when the service returns no template,
            // the subject, body and all three id lists stay null rather than empty.
            var emailTemplate = ConnectionManager.Instance.Connection.WebServiceManager
                .ChangeOrderService.GetEmailTemplate();
            Subject = emailTemplate?.Subject;
            Body = emailTemplate?.Body;
            CoPropDefIds = emailTemplate?.COPropDefIdArray?.ToList();
            ItemPropDefIds = emailTemplate?.ItemPropDefIdArray?.ToList();
            FilePropDefIds = emailTemplate?.FilePropDefIdArray?.ToList();
        }

        public void SaveEmailTemplate()
        {
            // Null lists go to the server as null arrays. Lists are saved as they stand, so stale
            // ids are dropped only if GetSelectedPropertyDefinitionNames ran first.
            ConnectionManager.Instance.Connection.WebServiceManager
                .ChangeOrderService.SaveEmailTemplate(Subject, Body, CoPropDefIds?.ToArray(),
                ItemPropDefIds?.ToArray(), FilePropDefIds?.ToArray());
        }

        /// <summary>
        /// Reads the server's default template without touching Subject or Body; both out values
        /// are null if the service returns none.
        /// </summary>
        public void GetDefaultEmailSubjectAndBodyTemplates(out string subject, out string body)
        {
            ChangeOrderEmailTemplate temp = ConnectionManager.Instance.Connection.WebServiceManager
                .ChangeOrderService.GetDefaultEmailTemplate();
            subject = temp?.Subject;
            body = temp?.Body;
        }

        public void AddRemovePropertyDefinition(object propDefObj, string entityClass, bool add)
        {
            // An object that is not a PropertyDefinition is ignored, and so is any entity class
            // other than CO, ITEM or FILE.
            if (!(propDefObj is PropertyDefinition propDef))
            {
                return;
            }
            List<long> propDefIds;
            switch (entityClass)
            {
                case "CO":
                    // The list is created on first use, so a template loaded without ids can still
                    // gain them.
                    if (CoPropDefIds == null)
                    {
                        CoPropDefIds = new List<long>();
                    }
                    propDefIds = CoPropDefIds;
                    break;
                case "ITEM":
                    if (ItemPropDefIds == null)
                    {
                        ItemPropDefIds = new List<long>();
                    }
                    propDefIds = ItemPropDefIds;
                    break;
                case "FILE":
                    if (FilePropDefIds == null)
                    {
                        FilePropDefIds = new List<long>();
                    }
                    propDefIds = FilePropDefIds;
                    break;
                default:
                    return;
            }
            // Adding an id that is already present, or removing one that is absent, does nothing;
            // adding id 12 twice leaves a single 12.
            if (add && !propDefIds.Contains(propDef.Id))
            {
                propDefIds.Add(propDef.Id);
            }
            else if (!add && propDefIds.Contains(propDef.Id))
            {
                propDefIds.Remove(propDef.Id);
            }
        }

        public string GetSelectedPropertyDefinitionNames()
        {
            string szSeparator = Resource.SemicolonSeparator;
            string szValuSeparator = Connectivity.Explorer.Foundation.Resource.CheckedComboBox_ItemSeparator;
            string noneSelected = Connectivity.Explorer.Foundation.Resource.NoneSelected;

            StringBuilder builder = new StringBuilder();
            builder.Append(Resource.ChangeOrderProperties);
            builder.Append(szSeparator);
            // The pruned list is assigned back, so ids missing from the current definitions leave
            // the view model itself, and Intersect also drops duplicates. With ids [5, 9, 5] and
            // only 5 defined, the list becomes [5].
            CoPropDefIds = CoPropDefIds?.Intersect(CoPropDefs.Select(x => x.Value.Id))?.ToList();
            // Each line is the label, the separator, then the display names joined by the item
            // separator. The none-selected text is used when the list is null or empty.
            // CoPropDefs[x] looks each definition up by its id.
            builder.AppendLine(CoPropDefIds?.Any() == true ? string.Join(szValuSeparator,
                CoPropDefIds.Select(x => CoPropDefs[x].DisplayName)) : noneSelected);

            builder.Append(Resource.ItemProperties);
            builder.Append(szSeparator);
            ItemPropDefIds = ItemPropDefIds?.Intersect(ItemPropDefs.Select(x => x.Value.Id))?.ToList();
            builder.AppendLine(ItemPropDefIds?.Any() == true ? string.Join(szValuSeparator,
                ItemPropDefIds.Select(x => ItemPropDefs[x].DisplayName)) : noneSelected);

            builder.Append(Resource.FileProperties);
            builder.Append(szSeparator);
            FilePropDefIds = FilePropDefIds?.Intersect(FilePropDefs.Select(x => x.Value.Id))?.ToList();
            builder.AppendLine(FilePropDefIds?.Any() == true ? string.Join(szValuSeparator,
                FilePropDefIds.Select(x => FilePropDefs[x].DisplayName)) : noneSelected);

            return builder.ToString();
        }

        private PropertyDefinitionDictionary GetPropertyDefinitionsByEntityClass(string entityClass)
        {
            // Both system and user property definitions are requested; no entity category is
            // passed, only the entity class.
            PropertyDefinitionFilter filter = PropertyDefinitionFilter.IncludeSystem |
                PropertyDefinitionFilter.IncludeUser;
            return ConnectionManager.Instance.Connection.PropertyManager.GetPropertyDefinitions(entityClass,
                (EntityCategory)null, filter);
        }
    }
}
