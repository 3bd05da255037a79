namespace Connectivity.Explorer.Item
{
    public partial class ItemRevBomControl
    {
        /// <summary> Focuses the difference at the 1-based position in the view shown (tree or grid); 0 selects none. </summary>
        public void ShowDiff(int position)
        {
            if (IsTreeDisplayed)
                SetTreeDiffIndex(position);
            else
                SetGridDiffIndex(position);
        }
    }
}
