using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// The item administration settings, kept as vault options: what an assign carries to the
    /// item BOM, which files may be assigned, whether links to files may be broken, and the DWF
    /// watermark definitions.
    /// </summary>
    public partial class ItemServices
    {
        private const string AssignmentBehaviorOption = "ItemAssignmentBehavior";
        private const string AssignmentRestrictionsOption = "ItemAssignmentRestrictions";
        private const string AutounlinkOption = "ItemAutounlinkEnabled";
        private const string WatermarkDefinitionsOption = "ItemWatermarkDefinitions";

        private static readonly XmlSerializer s_watermarkSerializer = new XmlSerializer(typeof(List<WatermarkingParameter>));

        public ItemAssignBhv GetItemAssignmentBehavior(Connection connection)
        {
            int value;
            return int.TryParse(connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(AssignmentBehaviorOption), out value)
                ? (ItemAssignBhv)value : ItemAssignBhv.ExistingBomRowDetails;
        }

        public void SetItemAssignmentBehavior(Connection connection, ItemAssignBhv behavior)
        {
            connection.WebServiceManager.KnowledgeVaultService.SetVaultOption(AssignmentBehaviorOption, ((int)behavior).ToString());
        }

        public ItemAssignRestric GetItemAssignmentRestrictions(Connection connection)
        {
            int value;
            return int.TryParse(connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(AssignmentRestrictionsOption), out value)
                ? (ItemAssignRestric)value : ItemAssignRestric.eBaseState;
        }

        public void SetItemAssignmentRestrictions(Connection connection, ItemAssignRestric restrictions)
        {
            connection.WebServiceManager.KnowledgeVaultService.SetVaultOption(AssignmentRestrictionsOption, ((int)restrictions).ToString());
        }

        /// <summary> Whether an item's links to files may be broken (off until an administrator turns it on). </summary>
        public bool GetItemAutounlinkEnabled(Connection connection)
        {
            return GetSwitch(connection, AutounlinkOption, false);
        }

        public void SetItemAutounlinkEnabled(Connection connection, bool enabled)
        {
            SetSwitch(connection, AutounlinkOption, enabled);
        }

        /// <summary>
        /// The vault's watermark definitions; until they are first saved, the server's defaults:
        /// an inactive property and free-text watermark and one for each lifecycle state (its
        /// text blank, so the state's name is shown).
        /// </summary>
        public List<WatermarkingParameter> GetAllWatermarkDefinitions(Connection connection)
        {
            string text = connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(WatermarkDefinitionsOption);
            if (string.IsNullOrEmpty(text))
            {
                List<WatermarkingParameter> defaults = new List<WatermarkingParameter> { DefaultWatermark(WaterMarkType.Property, 0), DefaultWatermark(WaterMarkType.FreeText, 0) };
                defaults.AddRange(LifecycleStates(connection).Select(s => DefaultWatermark(WaterMarkType.CustomText, s.Id)));
                return defaults;
            }
            using (StringReader reader = new StringReader(text))
                return (List<WatermarkingParameter>)s_watermarkSerializer.Deserialize(reader);
        }

        private static WatermarkingParameter DefaultWatermark(WaterMarkType type, long stateId)
        {
            return new WatermarkingParameter { Type = type, StateId = stateId, Text = string.Empty, FontName = "Arial", Alpha = 255, Red = 128, Green = 128, Blue = 128,
                Size = WaterMarkSize.Medium, Position = WaterMarkPosition.Diagonal };
        }

        /// <summary> Saves the given definitions in place of those with the same kind and state, property or text. </summary>
        public void UpdateWatermarkDefinitions(Connection connection, List<WatermarkingParameter> definitions)
        {
            List<WatermarkingParameter> all = GetAllWatermarkDefinitions(connection);
            foreach (WatermarkingParameter definition in definitions)
            {
                all.RemoveAll(w => w.Type == definition.Type && (definition.Type == WaterMarkType.CustomText ? w.StateId == definition.StateId : true));
                all.Add(definition);
            }
            using (StringWriter writer = new StringWriter())
            {
                s_watermarkSerializer.Serialize(writer, all);
                connection.WebServiceManager.KnowledgeVaultService.SetVaultOption(WatermarkDefinitionsOption, writer.ToString());
            }
        }
    }
}
