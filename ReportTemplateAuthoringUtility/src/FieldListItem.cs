namespace ReportTemplateAuthoringUtility
{
	/// <summary>
	/// An entry of the field list: its label and whether it starts checked.
	/// </summary>
	public class FieldListItem
	{
		public FieldListItem(string label, bool isChecked)
		{
			Label = label;
			IsChecked = isChecked;
		}

		public string Label { get; private set; }

		public bool IsChecked { get; private set; }
	}
}
