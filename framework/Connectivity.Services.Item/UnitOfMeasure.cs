namespace Connectivity.Services.Item
{
    /// <summary>A unit of measure; a base unit is its own base.</summary>
    public class UnitOfMeasure
    {
        public long Id { get; set; }
        public string Name { get; set; }
        /// <summary>The same text as Name.</summary>
        public string UnitName
        {
            get { return Name; }
            set { Name = value; }
        }

        public string Abbreviation { get; set; }
        public long BaseUnitOfMeasureId { get; set; }
        public double ConversionFactor { get; set; } = 1;
        public bool SystemName { get; set; }

        public bool IsBase
        {
            get { return BaseUnitOfMeasureId == Id; }
        }
    }
}
