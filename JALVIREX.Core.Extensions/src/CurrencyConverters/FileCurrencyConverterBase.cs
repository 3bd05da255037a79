/*
 * A base converter with helpers for file converters: it turns a string dictionary into a MetaData
 * array and turns exceptions into text.
 */
using JALVIREX.Core.Extensions.CurrencyExtension;
using JALVIREX.Service.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Core.Extensions.CurrencyConverters
{
    public class FileCurrencyConverterBase
    {
        public MetaData[] Convert(IDictionary<string, string> metadata)
        {
            IEnumerable<MetaData> metaData = new List<MetaData>();
            // A null dictionary gives an empty array rather than null.
            if (metadata != null)
            {
                metaData = metadata.Select(item =>new MetaData(item.Key, item.Value));
            }
            return metaData.ToArray();
        }

        protected virtual string ConvertExceptionToString(Exception ex)
        {
            return ex.ToString(true);
        }
    }
}
