namespace ReportTemplateAuthoringUtility
{
	/// <summary>
	/// A field of a report template's data set. DisplayName is the field's name in the template,
	/// Key the data column it reads (a property's system name; a triplicate name in "1.0"
	/// templates) and TypeName its .NET type. Name is the CLS-compliant name of the property it
	/// was made from.
	/// </summary>
	public class ReportField
	{
		public const string STRING_DATA_TYPE = "System.String";
		public const string BOOL_DATA_TYPE = "System.Boolean";
		public const string DOUBLE_DATA_TYPE = "System.Double";
		public const string DATETIME_DATA_TYPE = "System.DateTime";

		public ReportField(string displayName, string name, string key, string typeName)
		{
			DisplayName = displayName;
			Name = name;
			Key = key;
			TypeName = typeName;
		}

		public string DisplayName { get; private set; }

		public string Name { get; private set; }

		public string Key { get; private set; }

		public string TypeName { get; private set; }
	}
}
