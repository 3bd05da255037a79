using System.Windows.Forms;

namespace Connectivity.Explorer.ConnectedDrive.Controls
{
	/// <summary>
	/// The "Look in" line above the drive tree: a caption and the read-only path being browsed.
	/// </summary>
	public class LookInControl : UserControl
	{
		private readonly Label m_label = new Label { Text = "Look in:", AutoSize = true, Dock = DockStyle.Left };
		private readonly TextBox m_textBox = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };

		public LookInControl()
		{
			Height = 24;
			Controls.Add(m_textBox);
			Controls.Add(m_label);
		}

		public string TextBoxText
		{
			get { return m_textBox.Text; }
			set { m_textBox.Text = value; }
		}
	}
}
