/*
 * Shows a small fixed-size modal dialog that offers every report object kind except None in a
 * drop-down list and exposes the chosen kind. OK and Cancel set the dialog result and are bound to
 * Enter and Escape.
 */
namespace ReportTemplateAuthoringUtility
{
	using System;
	using System.Linq;
	using System.Windows.Forms;

	/// <summary>
	/// Asks which kind of object an opened template reports on, when the template does not say.
	/// </summary>
	public class ReportTypeDialog : Form
	{
		private readonly ComboBox mTypeBox = new ComboBox();

		public ReportTypeDialog()
		{
			Text = Resource.SelectReportType;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(260, 80);
			mTypeBox.DropDownStyle = ComboBoxStyle.DropDownList;
			mTypeBox.SetBounds(12, 12, 236, 21);
			// None is left out and index 0 is preselected, so ReportType yields a real kind even
			// if the user just presses OK.
			mTypeBox.Items.AddRange(Enum.GetValues(typeof(RdlDocument.ReportObjectType)).Cast<object>()
				.Where(t => (RdlDocument.ReportObjectType)t != RdlDocument.ReportObjectType.None).ToArray());
			mTypeBox.SelectedIndex = 0;
			var ok = new Button { Text = Resource.OK, DialogResult = DialogResult.OK };
			ok.SetBounds(92, 45, 75, 23);
			var cancel = new Button { Text = Resource.Cancel, DialogResult = DialogResult.Cancel };
			cancel.SetBounds(173, 45, 75, 23);
			Controls.AddRange(new Control[] { mTypeBox, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public RdlDocument.ReportObjectType ReportType
		{
			// The items are boxed enum values, so the cast unboxes the chosen kind directly.
			get { return (RdlDocument.ReportObjectType)mTypeBox.SelectedItem; }
		}
	}
}
