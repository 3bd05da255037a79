// Stand-in for DevExpress's spin and date editor settings for empty values: whether an editor
// takes an empty value, the text an empty value shows, and the typed text turned into a value.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemSpinEdit
    {
        /// <summary> Whether the editor takes an empty value (Default: as the grid column allows). </summary>
        public DevExpress.Utils.DefaultBoolean AllowNullInput { get; set; } = DevExpress.Utils.DefaultBoolean.Default;

        /// <summary> Raised with the typed text; a handler may set the value it stands for (and Handled). </summary>
        public event DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler ParseEditValue;

        /// <summary> The value the typed text stands for: what a ParseEditValue handler makes of it, else the number in it, else null. </summary>
        public object ParseText(string text)
        {
            DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs args = new DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs(text);
            ParseEditValue?.Invoke(this, args);
            if (args.Handled)
                return args.Value;
            decimal number;
            return decimal.TryParse(text, out number) ? (object)number : null;
        }
    }

    public partial class RepositoryItemDateEdit
    {
        /// <summary> The text an empty value shows. </summary>
        public string NullText { get; set; }

        /// <summary> The value that counts as empty (null: none but null itself). </summary>
        public object NullDate { get; set; }
    }
}
