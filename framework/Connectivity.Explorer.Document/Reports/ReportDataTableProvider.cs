using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary> The steps of building a report's data, as progress reports them. </summary>
    public enum Steps
    {
        GetReportItemsbegin,
        FillTable,
        GetPropertyDefinitions,
        GetObjects,
        GetPropertyValues,
        FilesEnumerated
    }

    /// <summary> An explorer object whose contents a report lists (a folder). </summary>
    public interface IReportableContainerExplorerObject : IExplorerObject
    {
        /// <summary> The entity whose contents are reported. </summary>
        Connectivity.Request.Foundation.Currency.IEntity Entity { get; }
    }

    /// <summary>
    /// The data of a report: a table with a column for each field of the report template
    /// (&lt;Field&gt;&lt;DataField&gt;name&lt;/DataField&gt;) and a row for each object a subclass
    /// gathers; a cell holds the object's value of the field's property definition, which by
    /// default is its property provider's value of the field's name, else its entity's member of that name.
    /// </summary>
    public abstract class ReportDataTableProvider
    {
        private readonly XmlDocument m_template;
        private DataTable m_table;

        protected ReportDataTableProvider(XmlDocument rdlTemplate)
        {
            m_template = rdlTemplate;
        }

        /// <summary> Raised as the data is built (step, percent). </summary>
        public event System.Action<Steps, int> Progress;

        /// <summary> The report's data, built on first read. </summary>
        public DataTable Table
        {
            get { return m_table ?? (m_table = BuildTable()); }
        }

        /// <summary> The objects the report lists, one row each. </summary>
        protected abstract List<IExplorerObject> GetDataRows();

        /// <summary> Set when the report's building is to stop; a provider that reads it stops early. </summary>
        protected bool CancellationPending { get; set; }

        /// <summary> The definitions of the template's fields, by default one named by each field. </summary>
        protected virtual List<PropertyDefinition> GetReportPropertyDefinitions(List<string> propertyKeys)
        {
            return propertyKeys.Select(key => new PropertyDefinition(key)).ToList();
        }

        /// <summary>
        /// The objects' values of the definitions, by default those of the property provider of each
        /// object's type (its definitions of the same system names, as the transmittal report reads
        /// them), else their entities' members named by the definitions.
        /// </summary>
        protected virtual PropertyProvider.PropertyRetrievalValues GetReportPropertyValues(List<PropertyDefinition> propDefs, List<IExplorerObject> objects)
        {
            PropertyProvider.PropertyRetrievalValues values = new PropertyProvider.PropertyRetrievalValues();
            foreach (IGrouping<System.Type, IExplorerObject> group in objects.GroupBy(o => o.GetType()))
            {
                PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(group.Key);
                List<PropertyDefinition> defs = provider == null ? new List<PropertyDefinition>()
                    : provider.Definitions.Values.Where(d => propDefs.Any(p => p.SystemName == d.SystemName)).ToList();
                if (defs.Count > 0)
                    values.Merge(provider.GetPropertyValues(new PropertyProvider.PropertyRetrievalArguments(group, defs)));
            }
            foreach (IExplorerObject row in objects)
            {
                object entity = row.ContainedObject ?? row;
                foreach (PropertyDefinition propDef in propDefs)
                {
                    PropertyInfo property = entity.GetType().GetProperty(propDef.SystemName, BindingFlags.Public | BindingFlags.Instance);
                    if (property != null && !values.GetValueKeys(row).Contains(propDef.SystemName))
                        values.SetValue(row, propDef.SystemName, property.GetValue(entity, null));
                }
            }
            return values;
        }

        protected void ReportProgress(Steps step, int percent)
        {
            Progress?.Invoke(step, percent);
        }

        private DataTable BuildTable()
        {
            DataTable table = new DataTable("Report");
            List<string> fields = m_template == null ? new List<string>()
                : m_template.GetElementsByTagName("DataField").Cast<XmlNode>().Select(n => n.InnerText.Trim()).Where(f => f.Length > 0).Distinct().ToList();
            foreach (string field in fields)
                table.Columns.Add(field, typeof(string));
            List<PropertyDefinition> propDefs = GetReportPropertyDefinitions(fields);
            List<IExplorerObject> rows = GetDataRows();
            PropertyProvider.PropertyRetrievalValues values = GetReportPropertyValues(propDefs, rows);
            foreach (IExplorerObject row in rows)
            {
                DataRow dataRow = table.NewRow();
                foreach (string field in fields)
                {
                    object value = values.GetValue(row, field);
                    dataRow[field] = value == null ? (object)System.DBNull.Value : value.ToString();
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }
    }
}
