namespace ReportTemplateAuthoringUtility
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Linq;

	/// <summary>
	/// A report template (.rdlc, report definition 2008 schema). Its fields are the fields of the
	/// template's data set; the object kind and template version are report custom properties
	/// named ReportType and ReportVersion.
	/// </summary>
	public class RdlDocument
	{
		public enum ReportObjectType
		{
			None,
			Folder,
			File,
			Item,
			ItemBOM,
			ECO,
			CustomEntity
		}

		private static readonly XNamespace Rdl = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
		private static readonly XNamespace Rd = "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";
		private const string DataSourceName = "VaultDataSource";
		private const string DataSetName = "VaultDataSet";
		private const string ReportTypeProperty = "ReportType";
		private const string ReportVersionProperty = "ReportVersion";

		private readonly XDocument mDoc;

		/// <summary>
		/// A new, empty template for one object kind.
		/// </summary>
		public RdlDocument(ReportObjectType reportType)
		{
			mDoc = new XDocument(
				new XElement(Rdl + "Report",
					new XAttribute(XNamespace.Xmlns + "rd", Rd.NamespaceName),
					new XElement(Rdl + "DataSources",
						new XElement(Rdl + "DataSource", new XAttribute("Name", DataSourceName),
							new XElement(Rdl + "ConnectionProperties",
								new XElement(Rdl + "DataProvider", "System.Data.DataSet"),
								new XElement(Rdl + "ConnectString", "/* Local Connection */")))),
					new XElement(Rdl + "DataSets",
						new XElement(Rdl + "DataSet", new XAttribute("Name", DataSetName),
							new XElement(Rdl + "Query",
								new XElement(Rdl + "DataSourceName", DataSourceName),
								new XElement(Rdl + "CommandText", "/* Local Query */")),
							new XElement(Rdl + "Fields"))),
					new XElement(Rdl + "Body",
						new XElement(Rdl + "Height", "2in")),
					new XElement(Rdl + "Width", "6.5in"),
					new XElement(Rdl + "Page")));
			ReportType = reportType;
			ReportVersion = "3.0";
		}

		/// <summary>
		/// Reads a template file. A template that names no version is a hand-written one of
		/// version "1.0".
		/// </summary>
		public RdlDocument(string fileName)
		{
			mDoc = XDocument.Load(fileName);
			if (mDoc.Root == null || mDoc.Root.Name.LocalName != "Report")
				throw new FormatException(fileName + " is no report definition.");
		}

		private XNamespace Ns
		{
			get { return mDoc.Root.Name.Namespace; }
		}

		public string ReportVersion
		{
			get { return GetCustomProperty(ReportVersionProperty) ?? "1.0"; }
			set { SetCustomProperty(ReportVersionProperty, value); }
		}

		/// <summary>
		/// None when the template does not name a known kind.
		/// </summary>
		public ReportObjectType ReportType
		{
			get
			{
				ReportObjectType type;
				return Enum.TryParse(GetCustomProperty(ReportTypeProperty), out type) ? type : ReportObjectType.None;
			}
			set { SetCustomProperty(ReportTypeProperty, value.ToString()); }
		}

		/// <summary>
		/// The data set's fields that come from a data column.
		/// </summary>
		public List<ReportField> GetReportFields()
		{
			return FieldsElement(false).Elements(Ns + "Field")
				.Where(f => f.Element(Ns + "DataField") != null)
				.Select(f => new ReportField(
					(string)f.Attribute("Name"),
					(string)f.Attribute("Name"),
					(string)f.Element(Ns + "DataField"),
					(string)f.Element(Rd + "TypeName") ?? ReportField.STRING_DATA_TYPE))
				.ToList();
		}

		/// <summary>
		/// Replaces the data set's fields.
		/// </summary>
		public void SetReportFields(List<ReportField> fields)
		{
			XElement fieldsElement = FieldsElement(true);
			fieldsElement.RemoveNodes();
			foreach (ReportField field in fields)
			{
				fieldsElement.Add(new XElement(Ns + "Field", new XAttribute("Name", field.DisplayName),
					new XElement(Ns + "DataField", field.Key),
					new XElement(Rd + "TypeName", field.TypeName)));
			}
		}

		public List<ReportParameter> GetReportParams()
		{
			XElement parameters = mDoc.Root.Element(Ns + "ReportParameters");
			if (parameters == null)
				return new List<ReportParameter>();
			return parameters.Elements(Ns + "ReportParameter")
				.Select(p => new ReportParameter((string)p.Attribute("Name"), (string)p.Element(Ns + "DataType")))
				.ToList();
		}

		/// <summary>
		/// Adds a parameter named prefix + field name for each field that has none, and removes
		/// the other parameters with the prefix unless their name is in existingParamNames (the
		/// parameters the opened template already had stay).
		/// </summary>
		public void SetReportPararms(List<ReportField> fields, string prefix, HashSet<string> existingParamNames)
		{
			var wanted = new HashSet<string>(fields.Select(f => prefix + f.DisplayName));
			foreach (ReportParameter param in GetReportParams())
			{
				if (param.Name.StartsWith(prefix, StringComparison.Ordinal) && !wanted.Contains(param.Name) && !existingParamNames.Contains(param.Name))
					RemoveParam(param.Name);
			}
			var present = new HashSet<string>(GetReportParams().Select(p => p.Name));
			foreach (ReportField field in fields)
			{
				string name = prefix + field.DisplayName;
				if (present.Add(name))
					AddParam(new ReportParameter(name, ReportParameter.FromFieldType(field.TypeName)));
			}
		}

		/// <summary>
		/// Removes every parameter whose name starts with prefix.
		/// </summary>
		public void ClearReportParams(string prefix)
		{
			foreach (ReportParameter param in GetReportParams().Where(p => p.Name.StartsWith(prefix, StringComparison.Ordinal)))
				RemoveParam(param.Name);
		}

		public void AddParam(ReportParameter param)
		{
			XElement parameters = mDoc.Root.Element(Ns + "ReportParameters");
			if (parameters == null)
			{
				parameters = new XElement(Ns + "ReportParameters");
				mDoc.Root.Element(Ns + "DataSets").AddAfterSelf(parameters);
			}
			parameters.Add(new XElement(Ns + "ReportParameter", new XAttribute("Name", param.Name),
				new XElement(Ns + "DataType", param.DataType),
				new XElement(Ns + "Nullable", "true"),
				new XElement(Ns + "Prompt", param.Name)));
		}

		public void Save(string fileName)
		{
			mDoc.Save(fileName);
		}

		private void RemoveParam(string name)
		{
			XElement parameters = mDoc.Root.Element(Ns + "ReportParameters");
			parameters.Elements(Ns + "ReportParameter").Where(p => (string)p.Attribute("Name") == name).Remove();
			if (!parameters.HasElements)
				parameters.Remove();
		}

		/// <summary>
		/// The Fields element of the first data set; with create set, a missing one is added.
		/// </summary>
		private XElement FieldsElement(bool create)
		{
			XElement dataSet = mDoc.Root.Elements(Ns + "DataSets").Elements(Ns + "DataSet").FirstOrDefault();
			if (dataSet == null)
			{
				if (!create)
					return new XElement(Ns + "Fields");
				throw new FormatException("The template has no data set.");
			}
			XElement fields = dataSet.Element(Ns + "Fields");
			if (fields == null && create)
			{
				fields = new XElement(Ns + "Fields");
				dataSet.Add(fields);
			}
			return fields ?? new XElement(Ns + "Fields");
		}

		private string GetCustomProperty(string name)
		{
			XElement properties = mDoc.Root.Element(Ns + "CustomProperties");
			if (properties == null)
				return null;
			return properties.Elements(Ns + "CustomProperty")
				.Where(p => (string)p.Element(Ns + "Name") == name)
				.Select(p => (string)p.Element(Ns + "Value"))
				.FirstOrDefault();
		}

		private void SetCustomProperty(string name, string value)
		{
			XElement properties = mDoc.Root.Element(Ns + "CustomProperties");
			if (properties == null)
			{
				properties = new XElement(Ns + "CustomProperties");
				mDoc.Root.AddFirst(properties);
			}
			XElement property = properties.Elements(Ns + "CustomProperty").FirstOrDefault(p => (string)p.Element(Ns + "Name") == name);
			if (property == null)
				properties.Add(new XElement(Ns + "CustomProperty", new XElement(Ns + "Name", name), new XElement(Ns + "Value", value)));
			else
				property.SetElementValue(Ns + "Value", value);
		}
	}
}
