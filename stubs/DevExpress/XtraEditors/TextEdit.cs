// Stand-in for DevExpress.XtraEditors.TextEdit: a Windows Forms text box; Properties.PasswordChar masks input.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
            // The editors take a transparent back colour, as the theme handlers set.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public partial class RepositoryItemTextEdit
        {
            private readonly TextEdit m_owner;

            internal RepositoryItemTextEdit(TextEdit owner)
            {
                m_owner = owner;
            }

            public char PasswordChar
            {
                get { return m_owner.PasswordChar; }
                set { m_owner.PasswordChar = value; }
            }
        }
    }
}
