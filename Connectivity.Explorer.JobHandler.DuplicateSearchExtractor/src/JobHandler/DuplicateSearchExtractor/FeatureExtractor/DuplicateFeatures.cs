/*
 * Holds the geometric measures extracted from one part and produces two forms with the same seven
 * name/value pairs: a dictionary used for logging and the DupSearchMetaData sent to the server.
 * Both getters build a new object on each read and format numbers with the invariant culture.
 */
using Autodesk.Connectivity.WebServices;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.JobHandler.DuplicateSearchExtractor.FeatureExtractor
{
    public class DuplicateFeatures
    {
        // Part internal name
        public string InternalName { get; set; }
        // Surface area of the body 
        public double Area { get; set; }
        // Volume of the body
        public double Volume { get; set; }
        // Principal MoI 1
        public double PrinMoI1 { get; set; }
        // Principal MoI 2
        public double PrinMoI2 { get; set; }
        // Principal MoI 3
        public double PrinMoI3 { get; set; }
        // Body count
        public int BodyCount { get; set; }

        /// <summary>
        /// Invariant formatting keeps the decimal point independent of the machine's locale, so an
        /// area of 12.5 is always "12.5" and never "12,5". These names must stay in step with the
        /// items in DupSearchMetaData, because the log shows this dictionary while the server
        /// receives the other form.
        /// </summary>
        public Dictionary<string, string> EntityData => new Dictionary<string, string>() {
            { "InternalName", InternalName},
            { "Area", Area.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) },
            { "Volume", Volume.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) },
            { "PrinMoI1", PrinMoI1.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)},
            { "PrinMoI2", PrinMoI2.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)},
            { "PrinMoI3", PrinMoI3.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)},
            { "BodyCount", BodyCount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)}
            };

        /// <summary>
        /// Builds a new metadata object on every read, with items in a fixed order; InternalName is
        /// passed through unchanged, so a null name gives an item with a null value.
        /// </summary>
        public DupSearchMetaData DupSearchMetaData
        {
            get
            {
                DupSearchMetaData dupSearchMetaData = new DupSearchMetaData();
                List<DupSearchMetaDataItem> items = new List<DupSearchMetaDataItem>();
                items.Add(new DupSearchMetaDataItem { Name = "InternalName", Val = InternalName });
                items.Add(new DupSearchMetaDataItem { Name = "Area", Val = Area.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) });
                items.Add(new DupSearchMetaDataItem { Name = "Volume", Val = Volume.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) });
                items.Add(new DupSearchMetaDataItem { Name = "PrinMoI1", Val = PrinMoI1.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) });
                items.Add(new DupSearchMetaDataItem { Name = "PrinMoI2", Val = PrinMoI2.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) });
                items.Add(new DupSearchMetaDataItem { Name = "PrinMoI3", Val = PrinMoI3.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) });
                items.Add(new DupSearchMetaDataItem { Name = "BodyCount", Val = BodyCount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) });
                dupSearchMetaData.MetaData = items.ToArray();
                return dupSearchMetaData;
            }
        }
    }
}
