using System;
using System.Collections.Generic;
using Connectivity.Request.Foundation.Numbering;

namespace Connectivity.Request.Foundation.Currency.Context
{
    /// <summary> The numbering schemes a group of dialogs and requests shares, per scheme category. </summary>
    public partial class NumberSchemeContext
    {
        private readonly Dictionary<SchemeCategory, Func<List<NumberingScheme>>> m_sources = new Dictionary<SchemeCategory, Func<List<NumberingScheme>>>();

        /// <summary> Names where the schemes of a category are read from. </summary>
        public void SetSchemeSource(SchemeCategory category, Func<List<NumberingScheme>> source)
        {
            m_sources[category] = source;
        }

        /// <summary> The schemes of the category, read afresh; empty when no source gives them. </summary>
        public List<NumberingScheme> GetSchemes(SchemeCategory category)
        {
            Func<List<NumberingScheme>> source;
            return m_sources.TryGetValue(category, out source) ? source() : new List<NumberingScheme>();
        }
    }

    /// <summary> The registered numbering contexts, and the one each dialog or manager type uses by default. </summary>
    public class NumberSchemeContextManager
    {
        private static readonly NumberSchemeContextManager s_instance = new NumberSchemeContextManager();
        private readonly List<NumberSchemeContext> m_contexts = new List<NumberSchemeContext>();
        private readonly Dictionary<Type, NumberSchemeContext> m_defaults = new Dictionary<Type, NumberSchemeContext>();

        public static NumberSchemeContextManager Instance
        {
            get { return s_instance; }
        }

        public void RegisterNumberSchemeContext(NumberSchemeContext context)
        {
            if (!m_contexts.Contains(context))
                m_contexts.Add(context);
        }

        public void SetDefaultContext(Type type, NumberSchemeContext context)
        {
            m_defaults[type] = context;
        }

        /// <summary> The type's default context, or null. </summary>
        public NumberSchemeContext GetDefaultContext(Type type)
        {
            NumberSchemeContext context;
            return m_defaults.TryGetValue(type, out context) ? context : null;
        }
    }
}
