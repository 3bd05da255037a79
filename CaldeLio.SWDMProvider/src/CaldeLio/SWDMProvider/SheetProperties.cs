/*
 * Unpacks the eight-number sheet description array into typed properties.
 */
using System;

using CaldeLio.SWDMProvider.Enums;

namespace CaldeLio.SWDMProvider
{
    public class SheetProperties
    {
        const double epsilon = 0.00001;

        public DwgPaperSize SheetPaperSize { get; private set; }

        public double SheetWidth { get; private set; }

        public double SheetHeight { get; private set; }

        public double SheetScale1 { get; private set; }

        public double SheetScale2 { get; private set; }

        public bool FirstAngle { get; private set; }

        public DwgTemplateSize TemplateSize { get; private set; }
        public bool TemplateVisisble { get; private set; }

        /// <summary>
        /// Any other length returns false and changes nothing, while a null array throws; the sizes
        /// are rounded by Convert.ToInt32 and cast without range checks.
        /// </summary>
        internal bool ConvertToProperties(double[] props)
        {
            if (props.Length != 8)
            {
                return false;    
            }
            //props: (swSize, width, height, scale1, scale2, firstangle_projection, Template, TemplateVisible)
            SheetPaperSize = (DwgPaperSize)Convert.ToInt32(props[0]);
            SheetWidth = props[1];
            SheetHeight = props[2];
            SheetScale1 = props[3];
            SheetScale2 = props[4];
            // True when the absolute value is within epsilon of 1 or larger, so 1.0 and -1.0 give
            // true and 0.0 gives false.
            FirstAngle = (1 - Math.Abs(props[5])) < epsilon ? true : false;
            TemplateSize = (DwgTemplateSize)Convert.ToInt32(props[6]);
            // Any non-zero number counts as visible.
            TemplateVisisble = Convert.ToBoolean(props[7]);
            return true;
        }
    }
}
