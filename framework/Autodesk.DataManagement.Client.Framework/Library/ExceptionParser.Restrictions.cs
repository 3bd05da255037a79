using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.Framework.Library
{
    public static partial class ExceptionParser
    {
        /// <summary>
        /// The restrictions a service fault reports: each restriction element of its detail, with
        /// its code attribute and its param children in order. Empty for any other exception.
        /// </summary>
        public static List<ExceptionRestriction> GetRestrictions(Exception exception)
        {
            List<ExceptionRestriction> restrictions = new List<ExceptionRestriction>();
            SoapException fault = exception as SoapException;
            if (fault == null || fault.Detail == null)
                return restrictions;
            foreach (XmlElement restriction in fault.Detail.SelectNodes("//restriction").OfType<XmlElement>())
            {
                long code;
                if (!long.TryParse(restriction.GetAttribute("code"), out code))
                    continue;
                List<string> parameters = restriction.SelectNodes("param").OfType<XmlNode>().Select(p => p.InnerText).ToList();
                restrictions.Add(new ExceptionRestriction(code, parameters));
            }
            return restrictions;
        }
    }
}
