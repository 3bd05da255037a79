/*
 * Shared helpers: one resource accessor over this assembly's BulkUpload.Properties.Resources
 * table, and integer formatting that follows the current culture.
 */
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Connectivity.Common;

namespace BulkUpload
{
    public class GeneralUtils
    {
        public static ResourceUtilEx ResourceUtil
        {
            get
            {
                return s_bottomBarDockControl;
            }
        }

        public static string FormatInt( int input )
        {
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            // N0 adds group separators and no decimals, for example 1234567 becomes "1,234,567"
            // under en-US.
            return input.ToString("N0", nfi);  
        }

        private static ResourceUtilEx s_bottomBarDockControl = new ResourceUtilEx("BulkUpload.Properties.Resources",Assembly.GetExecutingAssembly());
    }
}
