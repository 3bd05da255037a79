/*
 * Fuzzy comparer for DpiValue that compares the raw DPI numbers. The shared Default instance
 * treats values within 0.1 DPI as equal.
 */
namespace Autodesk.Windows
{
    public sealed class DpiValueComparer : DoubleFuzzyComparer<DpiValue>
    {
        public DpiValueComparer( double tolerance ) : base( tolerance ) {
        }

        public bool IsStandard(DpiValue value) => Equals( value, DpiValue.Standard );

        protected override bool IsValid( DpiValue value ) => value.IsValid();
        protected override double ToDouble( DpiValue value ) => (double)value;

        public static DpiValueComparer Default { get; } = new DpiValueComparer( 0.1 );
    }
}
