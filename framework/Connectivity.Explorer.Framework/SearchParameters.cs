using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The conditions and locations of one search (quick find, server column filters, the
    /// location of a master grid), as the search providers read them.
    /// </summary>
    public class SearchParameters : SearchParametersBase
    {
        private readonly List<SearchCondition> m_conditions = new List<SearchCondition>();

        public SearchParameters()
        {
            Locations = new List<LocationContext>();
            LatestOnly = true;
        }

        /// <summary> A copy: later changes to either do not reach the other. </summary>
        public SearchParameters(SearchParameters other)
            : this()
        {
            m_conditions.AddRange(other.m_conditions);
            Locations.AddRange(other.Locations);
            PropertyProvider = other.PropertyProvider;
            SearchSubfolders = other.SearchSubfolders;
            IgnoreObsolete = other.IgnoreObsolete;
            LatestOnly = other.LatestOnly;
        }

        /// <summary> The locations searched (a master node, a folder, the vault). </summary>
        public List<LocationContext> Locations { get; private set; }

        /// <summary> The provider whose properties the conditions name. </summary>
        public PropertyProvider PropertyProvider { get; set; }

        public bool SearchSubfolders { get; set; }

        public bool IgnoreObsolete { get; set; }

        public bool LatestOnly { get; set; }

        public void AddCondition(SearchCondition condition)
        {
            m_conditions.Add(condition);
        }

        /// <summary> Adds the conditions; with replace, the conditions held so far are dropped first. </summary>
        public void AddConditions(IEnumerable<SearchCondition> conditions, bool replace)
        {
            if (replace)
                m_conditions.Clear();
            m_conditions.AddRange(conditions);
        }

        /// <summary> The conditions the server evaluates, as a new list. </summary>
        public List<SearchCondition> GetServerConditions()
        {
            return new List<SearchCondition>(m_conditions);
        }

        /// <summary> Whether every condition of the other parameters stands here too. </summary>
        public bool ContainAllSearchConditions(SearchParameters other)
        {
            if (other == null)
                return true;
            return other.m_conditions.All(c => m_conditions.Any(m => m.PropertyKey == c.PropertyKey && m.Type == c.Type && m.Value == c.Value));
        }

        /// <summary> The conditions as text ("key type value; ..."); empty when there are none. </summary>
        public string ToSearchConditionString()
        {
            StringBuilder text = new StringBuilder();
            foreach (SearchCondition condition in m_conditions)
            {
                if (text.Length > 0)
                    text.Append("; ");
                text.Append(condition.PropertyKey).Append(' ').Append(condition.Type).Append(' ').Append(condition.Value);
            }
            return text.ToString();
        }
    }
}
