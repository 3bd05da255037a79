namespace ReportTemplateAuthoringUtility
{
	/// <summary>
	/// A parameter of a report template; DataType is a report-definition data type.
	/// </summary>
	public class ReportParameter
	{
		/// <summary>Item-BOM reports get the BOM's parent item properties through these.</summary>
		public const string ITEM_BOM_PREFIX = "ItemBom_";
		/// <summary>Item-BOM reports get the BOM view settings through these.</summary>
		public const string BOM_VIEW_PREFIX = "BomView_";
		public const string STRING_DATA_TYPE = "String";
		public const string BOOL_DATA_TYPE = "Boolean";
		public const string FLOAT_DATA_TYPE = "Float";
		public const string DATETIME_DATA_TYPE = "DateTime";

		public ReportParameter(string name, string dataType)
		{
			Name = name;
			DataType = dataType;
		}

		public string Name { get; private set; }

		public string DataType { get; private set; }

		/// <summary>
		/// The parameter data type for a field's .NET type name.
		/// </summary>
		public static string FromFieldType(string typeName)
		{
			switch (typeName)
			{
				case ReportField.BOOL_DATA_TYPE:
					return BOOL_DATA_TYPE;
				case ReportField.DOUBLE_DATA_TYPE:
					return FLOAT_DATA_TYPE;
				case ReportField.DATETIME_DATA_TYPE:
					return DATETIME_DATA_TYPE;
				default:
					return STRING_DATA_TYPE;
			}
		}
	}
}
