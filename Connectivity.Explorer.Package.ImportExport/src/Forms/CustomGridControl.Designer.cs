namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    internal class CustomGridControl : DevExpress.XtraGrid.GridControl
    {
        public ExportSpecifyAttributsStep.ListJudge ListJudge { get; set; }

        public CustomGridControl() : base() { }
    }
}
