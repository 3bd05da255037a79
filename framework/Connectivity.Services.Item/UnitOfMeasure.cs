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
        /// <summary>The abbreviation of the base unit, as the unit admin pages show it (filled in by them).</summary>
        public string BaseUofMSymbol { get; set; }
        public bool SystemName { get; set; }

        /// <summary>The system unit is the one new items take.</summary>
        public bool IsDefault
        {
            get { return SystemName; }
        }

        public bool IsBase
        {
            get { return BaseUnitOfMeasureId == Id; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
