/*
 * Turns restriction reasons into one plain Exception whose message lists each reason followed by a
 * newline; two reasons give two lines.
 */
using System;
using System.Text;
using Connectivity.Request.Common.Currency;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Vault
{
    public static class RestrictionReasonPairsExtensions
    {
        public static Exception AsException(this RestrictionReasonPairs restrictions) 
        {
            var message = new StringBuilder();
            foreach(var restriction in restrictions)
            {
                message.AppendFormat("{0}{1}", restriction.Reason, Environment.NewLine);
            }
            return new Exception(message.ToString());
        }
    }
}
