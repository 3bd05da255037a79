/*
 * Same conversions as its base, except that every exception field at every level becomes
 * ex.ToString(false) through this override.
 */
using System;
using JALVIREX.Core.FileProperties;
using JALVIREX.Core.Extensions.CurrencyExtension;

namespace JALVIREX.Core.Extensions.CurrencyConverters
{
    public class FilePropsCurrencyExceptionConverter : FilePropsCurrencyConverter
    {
        protected override string ConvertExceptionToString(Exception ex)
        {
            return ex.ToString(false);
        }
    }
}
