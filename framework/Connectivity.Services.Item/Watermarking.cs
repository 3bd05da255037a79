namespace Connectivity.Services.Item
{
    /// <summary>
    /// The kind of a DWF watermark definition. The lifecycle-state watermarks carry CustomText;
    /// the property and free-text watermarks are the two that replace them when active. The
    /// admin page's names stand for the same kinds: WatermarkDisabled is None (the lifecycle
    /// watermarks apply), WatermarkFromProperty is Property, WatermarkFromCustom is FreeText.
    /// </summary>
    public enum WaterMarkType
    {
        None = 0,
        Property = 1,
        FreeText = 2,
        CustomText = 3,
        WatermarkDisabled = None,
        WatermarkFromProperty = Property,
        WatermarkFromCustom = FreeText,
        ePropertyText = Property,
        eFreeText = FreeText,
    }

    public enum WaterMarkSize
    {
        Small = 0,
        Medium = 1,
        Large = 2,
        eSmall = Small,
        eMedium = Medium,
        eLarge = Large,
    }

    public enum WaterMarkPosition
    {
        Diagonal = 0,
        Horizontal = 1,
        Border = 2,
        eDiagonal = Diagonal,
        eHorizontal = Horizontal,
        eBorder = Border,
    }

    /// <summary>
    /// One watermark definition of the vault: for a lifecycle state (StateId), for a property
    /// (PropertyDefId, with the entity class of each in EntClassIdArray) or a free text (FreeTextArray, ranked by FreeTextRankArray), with its font,
    /// colour, size, position and whether it is the active one.
    /// </summary>
    public class WatermarkingParameter
    {
        public long ID { get; set; }
        public WaterMarkType Type { get; set; }
        public long StateId { get; set; }
        public long[] PropertyDefId { get; set; }
        public string[] EntClassIdArray { get; set; }
        public string Text { get; set; }
        public string FontName { get; set; }
        public int Alpha { get; set; }
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
        public WaterMarkSize Size { get; set; }
        public WaterMarkPosition Position { get; set; }
        public bool Active { get; set; }
        public int[] FreeTextRankArray { get; set; }
        public string[] FreeTextArray { get; set; }
    }
}
