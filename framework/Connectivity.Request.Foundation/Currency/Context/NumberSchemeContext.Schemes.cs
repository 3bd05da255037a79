using System;
using System.Collections.Generic;
using Connectivity.Services.Foundation;

namespace Connectivity.Request.Foundation.Currency.Context
{
    /// <summary> The editable schemes (INumberingScheme) of a context, and the numbers they generate. </summary>
    public partial class NumberSchemeContext
    {
        private readonly Dictionary<Connectivity.Services.Foundation.SchemeCategory, Func<List<INumberingScheme>>> m_schemeSources =
            new Dictionary<Connectivity.Services.Foundation.SchemeCategory, Func<List<INumberingScheme>>>();

        /// <summary> Names where the editable schemes of a category are read from. </summary>
        public void SetSchemeSource(Connectivity.Services.Foundation.SchemeCategory category, Func<List<INumberingScheme>> source)
        {
            m_schemeSources[category] = source;
        }

        /// <summary> The editable schemes of the category, read afresh; empty when no source gives them. </summary>
        public List<INumberingScheme> GetSchemes(Connectivity.Services.Foundation.SchemeCategory category)
        {
            Func<List<INumberingScheme>> source;
            return m_schemeSources.TryGetValue(category, out source) ? source() : new List<INumberingScheme>();
        }

        /// <summary> A number a request, from the scheme; none without a scheme. </summary>
        public List<NumberRecord> GenerateNumbers(INumberingScheme scheme, List<NumberRequest> requests)
        {
            return scheme == null ? new List<NumberRecord>() : scheme.GenerateNumbers(requests);
        }
    }
}
