/*
 * Holds a page's plot scale as two XML attributes, where the percentage counts only when
 * SetupScale is ScalePercentage. Equals and ToString ignore the percentage for every other setup
 * scale, and GetHashCode uses SetupScale alone, so scales that compare equal also hash alike.
 */
using System.Xml.Serialization;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> The plot scale of a page: one of the setup scales, or for SetupScale.ScalePercentage the fraction ScalePercentage (0.75 is 75%). </summary>
    public class Scale
    {
        public Scale() : this(PageSetup.SetupScale.Fit) { }

        public Scale(PageSetup.SetupScale scale)
        {
            SetupScale = scale;
            // Starting at 1 (100%) means a scale switched to ScalePercentage without a percentage
            // set plots at full size.
            ScalePercentage = 1;
        }

        [XmlAttribute] public PageSetup.SetupScale SetupScale { get; set; }

        [XmlAttribute] public double ScalePercentage { get; set; }

        public override bool Equals(object obj)
        {
            Scale other = obj as Scale;
            // Percentages are compared as exact doubles, so two Fit scales with different
            // percentages still count as equal.
            return other != null && other.SetupScale == SetupScale
                && (SetupScale != PageSetup.SetupScale.ScalePercentage || other.ScalePercentage == ScalePercentage);
        }

        public override int GetHashCode()
        {
            return SetupScale.GetHashCode();
        }

        public override string ToString()
        {
            // For example, 0.75 prints as "75%".
            return SetupScale == PageSetup.SetupScale.ScalePercentage ? (ScalePercentage * 100) + "%" : SetupScale.ToString();
        }
    }
}
