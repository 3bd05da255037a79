using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Lets a BOM spin editor take an empty value: cleared text stands for no value where the
    /// editor allows empty input, and for zero where it does not.
    /// </summary>
    public class SpinEditNullAdapter
    {
        private readonly RepositoryItemSpinEdit m_edit;

        public SpinEditNullAdapter(RepositoryItemSpinEdit edit)
        {
            m_edit = edit;
            m_edit.ParseEditValue += OnParseEditValue;
        }

        private void OnParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            string text = e.Value as string;
            if (e.Value != null && (text == null || text.Trim().Length > 0))
                return;
            e.Value = m_edit.AllowNullInput == DevExpress.Utils.DefaultBoolean.False ? (object)0m : null;
            e.Handled = true;
        }
    }
}
