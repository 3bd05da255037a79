// Stand-in for the third-party WPF editors (DevExpress.Xpf.Editors): a text editor.
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class TextEditBase : TextBox
    {
    }

    public class TextEdit : TextEditBase
    {
    }
}
