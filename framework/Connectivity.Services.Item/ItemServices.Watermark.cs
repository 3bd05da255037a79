/*
 * Works out the one watermark for an item in a fixed order. The first active property watermark
 * wins, filled with the item's stored value of its first property. Otherwise the first active
 * free-text watermark is used, with its texts joined in rank order. Otherwise the state watermark
 * for the item's historical lifecycle state is used, when its text is not empty.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary>
        /// The watermark a file of the item is drawn with: the active property watermark (the
        /// item's value of the property), else the active free-text one, else the one of the
        /// item's lifecycle state; null when none applies.
        /// </summary>
        public WS.Wmark GetWatermarkByItemAndFileId(Connection connection, long itemIterationId, long fileIterationId)
        {
            // An unknown iteration id gives null, and no watermark definitions are read.
            ItemRevision item = GetItemRevisionByItemIterationId(connection, itemIterationId);
            if (item == null)
                return null;
            List<WatermarkingParameter> definitions = GetAllWatermarkDefinitions(connection);
            // A property watermark needs at least one property id; only the first id's value is
            // read below.
            WatermarkingParameter property = definitions.FirstOrDefault(d => d.Active && d.Type == WaterMarkType.Property && d.PropertyDefId != null && d.PropertyDefId.Length > 0);
            if (property != null)
            {
                // A missing or null value still gives a property watermark, with empty text.
                PropertyItem value = GetPropertyItems(connection, new List<long> { itemIterationId }, new List<long> { property.PropertyDefId[0] }).FirstOrDefault();
                return new WS.Wmark
                {
                    Typ = WS.WmarkType.Prop,
                    Text = value == null || value.Value == null ? string.Empty : value.Value.ToString(),
                    EntClassIdArray = property.EntClassIdArray,
                    PropDefIdArray = property.PropertyDefId,
                };
            }
            WatermarkingParameter freeText = definitions.FirstOrDefault(d => d.Active && d.Type == WaterMarkType.FreeText);
            if (freeText != null)
            {
                string[] texts = freeText.FreeTextArray ?? new string[0];
                // Without a rank array, each text's index serves as its rank.
                int[] ranks = freeText.FreeTextRankArray ?? Enumerable.Range(0, texts.Length).ToArray();
                // A text beyond the end of the rank array uses its index as its rank, and OrderBy
                // keeps equal ranks in array order. Texts A, B, C with ranks 2, 0 get ranks 2, 0,
                // 2 and join as "B A C".
                string text = string.Join(" ", texts.Select((t, i) => new { t, r = i < ranks.Length ? ranks[i] : i }).OrderBy(x => x.r).Select(x => x.t));
                return new WS.Wmark { Typ = WS.WmarkType.Text, Text = text };
            }
            // State watermarks are not checked for Active; the match is on the item's historical
            // lifecycle state id.
            WatermarkingParameter state = definitions.FirstOrDefault(d => d.Type == WaterMarkType.CustomText && d.StateId == item.HistoricalLifecycleStateId);
            return state == null || string.IsNullOrEmpty(state.Text) ? null : new WS.Wmark { Typ = WS.WmarkType.Text, Text = state.Text };
        }
    }
}
