/*
 * Turns a FileReferenceExt into a four-line tooltip string. Each line pairs the node's _All and
 * _Direct totals, in turn for references, failures, common references and unique references. Any
 * other value, null included, yields an empty string, and converting back throws.
 */
using JALVIREX.Testing.TestPlugins.ReferencesTree.Models;
using System;
using System.Text;
using System.Windows.Data;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree.Converters
{
    class RowTooltipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type pattern also rejects null, so a null value falls through to the empty
            // string.
            if (value is FileReferenceExt ext)
            {
                var builder = new StringBuilder();
                builder.AppendFormat("All Refs     : {0};   Direct Refs     : {1}\n", ext.TotalRefs_All, ext.TotalRefs_Direct);
                builder.AppendFormat("All Failures : {0};   Direct Failures : {1}\n", ext.TotalFailures_All, ext.TotalFailures_Direct);
                builder.AppendFormat("All CommonRefs     : {0};   Direct CommonRefs     : {1}\n", ext.TotalCommonRefs_All, ext.TotalCommonRefs_Direct);
                // This line has no trailing newline, so the tooltip ends without a blank line.
                builder.AppendFormat("All UniqueRefs : {0};   Direct UniqueRefs : {1}", ext.TotalUniqueRefs_All, ext.TotalUniqueRefs_Direct);
                return builder.ToString();
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
