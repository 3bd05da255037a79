/*
 * Reference converter whose exception fields, at every level of the result tree, are rendered with
 * ex.ToString(false).
 */
using System;
using JALVIREX.Core.Extensions.CurrencyExtension;

namespace JALVIREX.Core.Extensions.CurrencyConverters
{
    public class FileRefsCurrencyExceptionConverter : FileRefsCurrencyConverter
    {
        protected override string ConvertExceptionToString(Exception ex)
        {
            return ex.ToString(false);
        }
    }
}
